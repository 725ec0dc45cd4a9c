/*
 * Shows the end-of-run results. A normal Open stops the play timer and joystick, fills score,
 * kill, level and coin texts from GameManager.mPlayerData, sends each as a GameOver analytics
 * event, and saves any new best score or kill count, sending a new best score to the leaderboard.
 * OnAfterOpen plays a sound and asks for an interstitial ad; GetCoinReward grants a 50-coin bonus,
 * and GoToMainScene returns to the main scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class UIWindowResult : UIWindow
{
	public TextMeshProUGUI mResult_UserCoinText;

	public Image mFlight_Img;

	public Image mFlightSkill_Img;

	public TextMeshProUGUI mFlightSkill_Text;

	public RectTransform mResult_ExitBtn_Trans;

	public GameObject mCoinAd_Btn;

	public Image mUser_BestScore_Img;

	public Image mUser_BestKill_Img;

	/// <summary>
	/// Its enabled flag marks the ad bonus as taken: Open clears it, GetCoinReward sets it, and
	/// GoToMainScene reads it.
	/// </summary>
	public Image mUser_Bonus_Img;

	public static UIWindowResult instance
	{
		get
		{
			return UIWindowManager.GetInstance<UIWindowResult>();
		}
	}

	public override void Open(bool tForce = false)
	{
		base.Open(tForce);
		// A forced open skips all setup below, leaving earlier texts and images in place.
		if (!tForce)
		{
			GameManager.mUse_Joystick = false;
			Singleton<GameManager>.instance.StopUserGamePlayTimer();
			mResult_UserCoinText.SetText(GameManager.GetUser_Coin().ToString());
			if (Singleton<CachedManager>.instance.mUserKilledByAI != null)
			{
				Singleton<CachedManager>.instance.mResult_KiledByName_Text.SetText(Singleton<CachedManager>.instance.mUserKilledByNickName_String);
			}
			else
			{
				Singleton<CachedManager>.instance.mResult_KiledByName_Text.SetText(Singleton<CachedManager>.instance.mUserKilledByNickName_String);
			}
			// mFlightType_Num and mActor_FlightType must be valid indexes into CachedManager's
			// sprite and name arrays.
			mFlight_Img.sprite = Singleton<CachedManager>.instance.mUserFlight_Sprite[GameManager.mPlayerData.mFlightType_Num];
			mFlightSkill_Img.sprite = Singleton<CachedManager>.instance.mUserSkill_Sprite[GameManager.mActor_FlightType];
			mFlightSkill_Text.SetText(Singleton<CachedManager>.instance.mMainSkillName[GameManager.mActor_FlightType]);
			Singleton<CachedManager>.instance.mResult_Score_Text.SetText(GameManager.mPlayerData.mGetTotalExp.ToString());
			Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_Score, GameManager.mPlayerData.mGetTotalExp);
			Singleton<CachedManager>.instance.mResult_Kill_Text.SetText(GameManager.mPlayerData.mKillCount.ToString());
			Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_Kill, GameManager.mPlayerData.mKillCount);
			Singleton<CachedManager>.instance.mResult_Level_Text.SetText(GameManager.mPlayerData.mFlight_Level.ToString());
			Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_Level, GameManager.mPlayerData.mFlight_Level);
			Singleton<CachedManager>.instance.mResult_Coin_Text.SetText(GameManager.mPlayerData.mGetTotalCoin.ToString());
			Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_Coin, GameManager.mPlayerData.mGetTotalCoin);
			Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_Special, GameManager.mActor_UseSpecialCount);
			mCoinAd_Btn.SetActive(true);
			// The exit button sits left of the coin-ad button; GetCoinReward moves it to x 0 when
			// that button hides.
			mResult_ExitBtn_Trans.localPosition = new Vector2(-183f, -253f);
			mUser_Bonus_Img.enabled = false;
			// A tie is not a new best: with a stored best of 1200, a 1200 run leaves the badge
			// off, while a 1300 run shows it and saves 1300.
			if (GameManager.mUser_BestScore >= GameManager.mPlayerData.mGetTotalExp)
			{
				mUser_BestScore_Img.enabled = false;
			}
			else
			{
				mUser_BestScore_Img.enabled = true;
				GameManager.mUser_BestScore = GameManager.mPlayerData.mGetTotalExp;
				GameManager.SaveData_BestScore();
				// The score is submitted only for a signed-in Google player.
				if (GameManager.mIsGoogleLogin)
				{
					Singleton<GoogleManager>.instance.Input_LeaderboardData(GPGSIds.leaderboard_best_score, GameManager.mUser_BestScore);
				}
			}
			if (GameManager.mUser_BestKill >= GameManager.mPlayerData.mKillCount)
			{
				mUser_BestKill_Img.enabled = false;
			}
			else
			{
				mUser_BestKill_Img.enabled = true;
				GameManager.mUser_BestKill = GameManager.mPlayerData.mKillCount;
				GameManager.SaveData_BestKill();
			}
			if (GameManager.mIsActive_GiveUpPopUp)
			{
				UIWindowGiveUp.instance.Close(false);
			}
			// The review prompt opens only if no review was done, total kills are at least 50, and
			// it has not popped this time; UIWindowReview sets mThisTimeReviewPop to 1 when it
			// opens.
			if (GameManager.mReviewClear == 0 && GameManager.mUser_TotalKill >= 50 && GameManager.mThisTimeReviewPop == 0)
			{
				UIWindowReview.instance.Open(false);
			}
		}
	}

	public override void OnAfterOpen()
	{
		base.OnAfterOpen();
		Singleton<SoundManager>.instance.Effect_MenuWindow_Pop();
		Singleton<AdvertiseManager>.instance.Show_InterstitialAd(true);
	}

	public void Btn_OpenCoinShop()
	{
		UIWindowCoinShop.instance.Open(false);
	}

	public void GoToMainScene()
	{
		// Exit is reported only for a showing without the ad bonus; a showing with the bonus has
		// already sent GameOver_Ad_Bonus.
		if (!this.mUser_Bonus_Img.enabled)
		{
			Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_Exit, 0);
		}
		// In-game user data is deleted and this window closed before the scene change;
		// UIWindowInGame is closed in the callback handed to ChangeScene.
		Singleton<GameManager>.instance.DeleteUser_InGame();
		base.Close(false);
		GameSceneManager.ChangeScene(GameSceneManager.SceneType.Main, delegate
		{
			UIWindowInGame.instance.Close(false);
		});
	}

	public void Btn_CoinBonusAd()
	{
		Singleton<AdvertiseManager>.instance.Show_RewardAd(1);
	}

	public void GetCoinReward()
	{
		mCoinAd_Btn.SetActive(false);
		// Shows the run's coins plus 50 (120 earned shows 170), while SetChangeUser_Coin adds the
		// 50 to the balance; mGetTotalCoin itself is not changed.
		Singleton<CachedManager>.instance.mResult_Coin_Text.SetText((GameManager.mPlayerData.mGetTotalCoin + 50).ToString());
		GameManager.SetChangeUser_Coin(50);
		mResult_ExitBtn_Trans.localPosition = new Vector2(0f, -253f);
		mUser_Bonus_Img.enabled = true;
		Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.GameOver, AnalyticsCode.GameOver_Ad_Bonus, 0);
	}
}
