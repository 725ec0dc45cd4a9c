/*
 * In-game HUD window. Opening resets the kill animation, experience gauge, level labels and skill
 * point text through the cached manager. The back action opens the give-up prompt only while this
 * window is open, the main window is not open and the intro is hidden. Btn_RankClose toggles the
 * rank panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWindowInGame : UIWindow
{
    

    public GameObject mRankObject;

    public GameObject mUIIntro;

    public static UIWindowInGame instance
    {
        get
        {
            return UIWindowManager.GetInstance<UIWindowInGame>();
        }
    }

    public override void OnBeforeOpen()
    {
        base.OnBeforeOpen();

        Singleton<CachedManager>.instance.mKilledAniObject.SetActive(false);
        Singleton<CachedManager>.instance.mUserExp_Gauge.fillAmount = 0;
        Singleton<CachedManager>.instance.mUserLevel_Text.SetText("Lv. 1");
        Singleton<CachedManager>.instance.mUserLevel_ShadowText.SetText("Lv. 1");
        Singleton<CachedManager>.instance.mUserSkillPoint_Text.SetText("SKILL POINT : 0");

        
    }

    public void Btn_Skill()
    {
        // Ignored when no player data exists yet.
        if (GameManager.mPlayerData != null)
        {
            GameManager.mPlayerData.Btn_UseSkill();
        }
    }

    public override void NonCloseBack()
    {
        if ((mIsOpen ?? false) == true)
        {
            // A null mIsOpen on the main window counts as not open.
            if ((UIWindowMain.instance.mIsOpen ?? false) != true && !mUIIntro.activeSelf)
            {
                UIWindowGiveUp.instance.Open();
            }
        }
    }

    public void Btn_RankClose()
    {
        if (!mRankObject.activeSelf)
        {
            mRankObject.SetActive(true);
        }
        else
        {
            mRankObject.SetActive(false);
        }
    }
}
