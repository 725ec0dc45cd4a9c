/*
 * Coin shop window. Opening shows the user's coin balance and six price labels, and closing
 * restarts the continue countdown when a continue prompt is active. Each Btn_PurchaseCoin method
 * starts a purchase for one product id. Each Purchase_Reward_Coin method adds its amount of coins,
 * plays the coin sound and logs an analytics event under Retry or Menu, depending on whether the
 * continue prompt is active. The pairs run from the first product id to the sixth, with amounts
 * 500, 1100, 1725, 3000, 6500 and 11250.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIWindowCoinShop : UIWindow
{
    public TextMeshProUGUI mCoinShop_UserCoinText;
    /// <summary>
    /// Open reads entries 0 to 5, so both this array and the price table need at least six entries.
    /// </summary>
    public TextMeshProUGUI[] mCoinShop_PriceText = new TextMeshProUGUI[6];

    public static UIWindowCoinShop instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowCoinShop>();
        }
    }

    public override void OnBeforeOpen()
    {
        base.OnBeforeOpen();
        // The balance label is set only here, once per open.
        mCoinShop_UserCoinText.SetText(GameManager.GetUser_Coin().ToString());
    }

    public override void Open(bool tForce = false)
    {
        base.Open(tForce);
        // A forced open skips the price labels, so they keep whatever they last showed.
        if (!tForce)
        {
            for (int i = 0; i < 6; i++)
            {
                mCoinShop_PriceText[i].SetText(LanguageScript.mCoinShopPrice[i]);
            } 
        }
    }

    public override void OnAfterOpen()
    {
        base.OnAfterOpen();
        SoundManager.instance.Effect_MenuWindow_Pop();
    }

    public override void OnAfterClose()
    {
        base.OnAfterClose();
        // The continue window stops its countdown when it opens this shop. This call resumes that
        // countdown.
        if(GameManager.mIsActive_Continue)
        {
            UIWindowContinueMsg.instance.ReStartTimer();
        }
    }

    //import : order
    //purchase string id
    //ex) purchase : Btn Name + ID
    //reward : Btn Name CoinAdd Amount

    //Buy Coin 500
    public void Btn_PurchaseCoin_500()
    {
        // Only starts the purchase for the first product id; this method credits no coins itself.
        PurchaseManager.instance.Purchase(ProductIDs.mProductID_0);
    }
    public void Purchase_Reward_Coin_500()
    {
        DebugManager.Log("PurchaseCoin_500");
        
        // A positive amount adds coins; the continue window passes a negative amount to spend
        // them.
        GameManager.SetChangeUser_Coin(500);
        SoundManager.instance.Effect_Coin_Buy();

        if (GameManager.mIsActive_Continue)
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_CoinBuy, 500);
        }
        else
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_CoinBuy, 500);
        }
    }

    //Buy Coin 1,100
    public void Btn_PurchaseCoin_1100()
    {
        // Only starts the purchase for the second product id, with no coins credited here.
        PurchaseManager.instance.Purchase(ProductIDs.mProductID_1);
    }
    public void Purchase_Reward_Coin_1100()
    {
        DebugManager.Log("PurchaseCoin_1100");
        
        GameManager.SetChangeUser_Coin(1100);
        SoundManager.instance.Effect_Coin_Buy();

        if (GameManager.mIsActive_Continue)
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_CoinBuy, 1100);
        }
        else
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_CoinBuy, 1100);
        }
    }

    //Buy Coin 1,725
    public void Btn_PurchaseCoin_1725()
    {
        PurchaseManager.instance.Purchase(ProductIDs.mProductID_2);
    }
    public void Purchase_Reward_Coin_1725()
    {
        DebugManager.Log("PurchaseCoin_1725");
        
        GameManager.SetChangeUser_Coin(1725);
        SoundManager.instance.Effect_Coin_Buy();


        if (GameManager.mIsActive_Continue)
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_CoinBuy, 1725);
        }
        else
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_CoinBuy, 1725);
        }
    }

    //Buy Coin 3,000
    public void Btn_PurchaseCoin_3000()
    {
        PurchaseManager.instance.Purchase(ProductIDs.mProductID_3);
    }
    public void Purchase_Reward_Coin_3000()
    {
        DebugManager.Log("PurchaseCoin_3000");
        
        GameManager.SetChangeUser_Coin(3000);
        SoundManager.instance.Effect_Coin_Buy();

        if (GameManager.mIsActive_Continue)
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_CoinBuy, 3000);
        }
        else
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_CoinBuy, 3000);
        }
    }

    //Buy Coin 6,500
    public void Btn_PurchaseCoin_6500()
    {
        PurchaseManager.instance.Purchase(ProductIDs.mProductID_4);
    }
    public void Purchase_Reward_Coin_6500()
    {
        DebugManager.Log("PurchaseCoin_6500");
        
        GameManager.SetChangeUser_Coin(6500);
        SoundManager.instance.Effect_Coin_Buy();


        if (GameManager.mIsActive_Continue)
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_CoinBuy, 6500);
        }
        else
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_CoinBuy, 6500);
        }
    }

    //Buy Coin 11,250
    public void Btn_PurchaseCoin_11250()
    {
        PurchaseManager.instance.Purchase(ProductIDs.mProductID_5);
    }
    public void Purchase_Reward_Coin_11250()
    {
        DebugManager.Log("PurchaseCoin_11250");
        
        GameManager.SetChangeUser_Coin(11250);
        SoundManager.instance.Effect_Coin_Buy();


        if (GameManager.mIsActive_Continue)
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Retry, AnalyticsCode.Retry_CoinBuy, 11250);
        }
        else
        {
            AnalyticsManager.instance.CustomEvent(AnalyticsCode.Menu, AnalyticsCode.Menu_CoinBuy, 11250);
        }
    }
}
