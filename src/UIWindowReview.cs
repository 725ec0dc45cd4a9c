/*
 * A review prompt with two panels. Opening sets both texts from LanguageScript.mDialog, shows the
 * first panel and marks the prompt as shown. Going to review records and saves mReviewClear = 1
 * and opens the store page. When the app resumes after that, the second panel replaces the first.
 */
using TMPro;
using UnityEngine;

public class UIWindowReview : UIWindow
{
	public GameObject mReview_Window_0;

	public TextMeshProUGUI mReviewText_0;

	public GameObject mReview_Window_1;

	public TextMeshProUGUI mReviewText_1;

	public static UIWindowReview instance
	{
		get
		{
			return UIWindowManager.GetInstance<UIWindowReview>();
		}
	}

	public override void OnBeforeOpen()
	{
		base.OnBeforeOpen();
		mReviewText_0.SetText(LanguageScript.mDialog[1]);
		mReviewText_1.SetText(LanguageScript.mDialog[2]);
		mReview_Window_0.SetActive(true);
		mReview_Window_1.SetActive(false);
		// UIWindowResult checks this flag, so the prompt does not open again from there while it
		// stays 1.
		GameManager.mThisTimeReviewPop = 1;
	}

	public void Cancle_Review()
	{
		Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Review, AnalyticsCode.Review_Cancle, 0);
	}

	public void Btn_GoToReview()
	{
		Singleton<AnalyticsManager>.instance.CustomEvent(AnalyticsCode.Review, AnalyticsCode.Review_OK, 0);
		GameManager.mReviewClear = 1;
		GameManager.SaveData_UserReview();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.garnemex.s1945.io");
	}

	public void OnApplicationPause(bool pause)
	{
		if (!pause && GameManager.mReviewClear == 1)
		{
			mReview_Window_0.SetActive(false);
			mReview_Window_1.SetActive(true);
		}
	}
}
