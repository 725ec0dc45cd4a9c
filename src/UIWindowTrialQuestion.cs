/// <summary>
/// A window whose button shows a reward ad with argument 2; UIWindowResult uses 1.
/// </summary>
public class UIWindowTrialQuestion : UIWindow
{
	public static UIWindowTrialQuestion instance
	{
		get
		{
			return UIWindowManager.GetInstance<UIWindowTrialQuestion>();
		}
	}

	public void Btn_WatchAd()
	{
		Singleton<AdvertiseManager>.instance.Show_RewardAd(2);
	}
}
