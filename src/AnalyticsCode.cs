/// <summary>
/// Event names and parameter keys for AnalyticsManager.CustomEvent.
/// </summary>
public static class AnalyticsCode
{
	/// <summary>
	/// Names without an underscore are event names, and the constants prefixed with that name are
	/// the keys sent under it, as UIWindowResult does with GameOver and GameOver_Score.
	/// </summary>
	public const string Menu = "menu";

	public const string Menu_GameStart = "start";

	public const string Menu_Ad_Start = "ad_start";

	public const string Menu_Get_Plane = "get_plane";

	public const string Menu_MoreGame = "moregame";

	public const string Menu_Share = "share";

	public const string Menu_LeaderBoard = "leaderboard";

	public const string Menu_Achievements = "Achievements";

	public const string Menu_Shop_Open = "shop_open";

	public const string Menu_CoinBuy = "buy";

	public const string Menu_Nick_Random = "nick_random";

	public const string Menu_Nick_Write = "nick_write";

	/// <summary>
	/// Keys repeat across events, such as "ok" here and under Exit, so only the event name tells
	/// the screens apart.
	/// </summary>
	public const string Review = "review";

	public const string Review_OK = "ok";

	public const string Review_Cancle = "cancle";

	public const string Exit = "exit";

	public const string Exit_OK = "ok";

	public const string Exit_Cancle = "cancle";

	public const string Exit_MoreGame = "moregame";

	public const string FreeCoin = "free_coin";

	public const string FreeCoin_Get = "get";

	public const string FreeCoin_Ad_Get = "ad_get";

	public const string InGame = "Ingame";

	public const string InGame_GameOver_AI = "gameover_ai";

	public const string InGame_GameOver_Object = "gameover_obj";

	/// <summary>
	/// Retry_Shop_Open and Retry_CoinBuy reuse the menu's "shop_open" and "buy" strings, so these
	/// keys match the menu keys except for the event name.
	/// </summary>
	public const string Retry = "retry";

	public const string Retry_Level = "level";

	public const string Retry_OK = "retry_ok";

	public const string Retry_Cancle = "retry_cancle";

	public const string Retry_Shop_Open = "shop_open";

	public const string Retry_CoinBuy = "buy";

	/// <summary>
	/// Sent as written, space included; UIWindowResult sends one event per key below, with 0 as the
	/// value for GameOver_Ad_Bonus and GameOver_Exit.
	/// </summary>
	public const string GameOver = "game over";

	public const string GameOver_Score = "score";

	public const string GameOver_Level = "level";

	public const string GameOver_Kill = "kill";

	public const string GameOver_Coin = "coin";

	public const string GameOver_Special = "special";

	public const string GameOver_Ad_Bonus = "ad_bonus";

	public const string GameOver_PlayTime = "playtime";

	public const string GameOver_Exit = "exit";
}
