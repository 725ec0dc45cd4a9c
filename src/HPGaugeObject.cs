/*
 * Displays a flight's HP as a fill bar, with a red trailing bar that eases toward the real value
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPGaugeObject : ObjectBase
{
    public BaseGameObject mObject;
    public Image mHPGaugeImage;
    public Image mHPLerpGaugeImage;

    private void Start()
    {
        mHPLerpGaugeImage.color = Color.red;
    }

    public void InitHPGauge()
    {
        mHPGaugeImage.fillAmount = 1;
        mHPLerpGaugeImage.fillAmount = 1;
    }

    public void RefreshGauge()
    {
        if(mObject == null)
        {
            return;
        }

        // Guards against division by zero; 30 of 120 HP gives a fill of 0.25.
        if (mObject.mMaxHP != 0)
            mHPGaugeImage.fillAmount = (float)mObject.mCurrentHP / mObject.mMaxHP;
    }

    private void Update()
    {
        if (mObject == null)
            return;

        // Each frame while the bars differ, the red bar closes 4 * delta of the gap and HP is
        // re-read.
        if (mHPLerpGaugeImage.fillAmount != mHPGaugeImage.fillAmount)
        {
            RefreshGauge();
            mHPLerpGaugeImage.fillAmount = Mathf.Lerp(mHPLerpGaugeImage.fillAmount, mHPGaugeImage.fillAmount,
                GameManager.mGameDeltaTime * 4f);
        }
    }
}
