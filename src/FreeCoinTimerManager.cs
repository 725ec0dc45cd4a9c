/*
 * Switches between a free-coin claim button and a countdown label, using GameManager statics as
 * shared state: mIsReadyFreeCoin (1 ready, 0 counting), mFreeCoinTimer (seconds left) and
 * mExitDataTime (start point). When counting starts, time elapsed since mExitDataTime is
 * subtracted once. After that, each frame's deltaTime is subtracted until the timer reaches zero,
 * which marks the coin ready and refills the timer.
 */
using System;
using UnityEngine;
using TMPro;

public class FreeCoinTimerManager : Singleton<FreeCoinTimerManager>
{
	public float mFreeCoinCoolTime;

	public bool mIsRunTimer;

	public GameObject mFreeCoinBtn_Object;
	public GameObject mFreeCoinTimer_Object;

	public TextMeshProUGUI mFreeCoinTimer_Txt;

	void Start()
	{
        if (GameManager.mIsReadyFreeCoin == 1)
        {
            mFreeCoinTimer_Object.SetActive(false);
            mFreeCoinBtn_Object.SetActive(true);
        }
        else
        {
            GameManager.mIsReadyFreeCoin = 0;

            mFreeCoinTimer_Object.SetActive(true);
            mFreeCoinBtn_Object.SetActive(false);
        }
    }
	
	void Update()
	{
        // Runs once per countdown and starts per-frame ticking only if the elapsed-time catch-up
        // left time remaining.
        if (false == mIsRunTimer &&
            0 == GameManager.mIsReadyFreeCoin) { if (true == CheckUnReady_FreeCoinCoolTime()) mIsRunTimer = true; }    // Firstly, For preliminary preparation of main logic, This code should be here.

        if (mIsRunTimer) CalculateTimer(Time.deltaTime);


        if (0 == GameManager.mIsReadyFreeCoin)
		{
			// Example: 125 seconds left gives 2 minutes and 5 seconds, shown as "02:05".
			int tMinutes = Mathf.FloorToInt(GameManager.mFreeCoinTimer / 60.0f);
			int tSeconds = Mathf.FloorToInt(GameManager.mFreeCoinTimer - tMinutes * 60);
			mFreeCoinTimer_Txt.SetText(string.Format("{0:00}:{1:00}", tMinutes, tSeconds));
        }                                                                        
        else
        {
            mIsRunTimer = false;
        }		
	}

	private bool CheckUnReady_FreeCoinCoolTime()
	{
        // A default DateTime string means no start time is recorded, so now is used and the
        // elapsed time is zero.
        if (GameManager.mExitDataTime == new DateTime().ToString())
            GameManager.mExitDataTime = DateTime.Now.ToString();

        DateTime tCoinReadyTime = DateTime.Parse(GameManager.mExitDataTime);

        if (DateTime.Now.Subtract(tCoinReadyTime).TotalSeconds > mFreeCoinCoolTime)
        {
            GameManager.mIsReadyFreeCoin = 1;

            GameManager.mFreeCoinTimer = mFreeCoinCoolTime;

            mFreeCoinTimer_Object.SetActive(false);
            mFreeCoinBtn_Object.SetActive(true);

            mIsRunTimer = false;

            return false;
        }
        else
        {
            CalculateTimer((float)DateTime.Now.Subtract(tCoinReadyTime).TotalSeconds);

            return true; 
        }
    }

	private void CalculateTimer(float tDuration)
    {
        // Example: 3 seconds left with a 5-second step ends the countdown and refills the timer
        // for the next one.
        if (GameManager.mFreeCoinTimer <= tDuration)
        {
            GameManager.mIsReadyFreeCoin = 1;

            GameManager.mFreeCoinTimer = mFreeCoinCoolTime;

            mFreeCoinTimer_Object.SetActive(false);
            mFreeCoinBtn_Object.SetActive(true);

            mIsRunTimer = false;
        }
        else
            GameManager.mFreeCoinTimer -= tDuration;
    }
}
