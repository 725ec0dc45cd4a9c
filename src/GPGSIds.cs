/// <summary>
/// Play Games achievement and leaderboard IDs. They must match the console entries exactly.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Thirty-two achievement IDs, unsorted: six names (lightning, shinden, mosquito, fockewulf,
	/// flying_pancakes, hayate) each have _lv_15, _lv_30 and _lv_45 entries, and all but lightning
	/// also have an _open entry.
	/// </summary>
	public const string achievement_lightning_lv_15 = "CgkIv-iw27IEEAIQCw";

	public const string achievement_shinden_lv_15 = "CgkIv-iw27IEEAIQDw";

	public const string achievement_padawan = "CgkIv-iw27IEEAIQHg";

	public const string achievement_master = "CgkIv-iw27IEEAIQIA";

	public const string achievement_mosquito_lv_15 = "CgkIv-iw27IEEAIQEA";

	public const string achievement_fockewulf_lv_45 = "CgkIv-iw27IEEAIQGg";

	public const string achievement_flying_pancakes_lv_30 = "CgkIv-iw27IEEAIQEg";

	public const string achievement_hayate_lv_30 = "CgkIv-iw27IEEAIQEw";

	public const string achievement_flying_pancakes_lv_45 = "CgkIv-iw27IEEAIQGA";

	public const string achievement_flying_pancakes_open = "CgkIv-iw27IEEAIQBg";

	public const string achievement_fockewulf_lv_15 = "CgkIv-iw27IEEAIQDg";

	public const string achievement_mosquito_open = "CgkIv-iw27IEEAIQCg";

	public const string achievement_flying_pancakes_lv_15 = "CgkIv-iw27IEEAIQDA";

	/// <summary>
	/// Youngling, padawan, knight and master are four named achievements outside the per-name and
	/// shoot-down groups.
	/// </summary>
	public const string achievement_youngling = "CgkIv-iw27IEEAIQHQ";

	/// <summary>
	/// Shoot-down achievements cover first_shoot_down plus counts of 25, 50, 100 and 250.
	/// </summary>
	public const string achievement_shoot_down__100 = "CgkIv-iw27IEEAIQBA";

	public const string achievement_hayate_lv_45 = "CgkIv-iw27IEEAIQGQ";

	public const string achievement_shoot_down__25 = "CgkIv-iw27IEEAIQAg";

	public const string achievement_lightning_lv_30 = "CgkIv-iw27IEEAIQEQ";

	public const string achievement_shinden_lv_30 = "CgkIv-iw27IEEAIQFQ";

	public const string achievement_mosquito_lv_30 = "CgkIv-iw27IEEAIQFg";

	public const string achievement_hayate_lv_15 = "CgkIv-iw27IEEAIQDQ";

	public const string achievement_fockewulf_open = "CgkIv-iw27IEEAIQCA";

	public const string achievement_shoot_down__250 = "CgkIv-iw27IEEAIQBQ";

	public const string achievement_knight = "CgkIv-iw27IEEAIQHw";

	public const string achievement_shoot_down__50 = "CgkIv-iw27IEEAIQAw";

	public const string achievement_hayate_open = "CgkIv-iw27IEEAIQBw";

	public const string achievement_fockewulf_lv_30 = "CgkIv-iw27IEEAIQFA";

	public const string achievement_lightning_lv_45 = "CgkIv-iw27IEEAIQFw";

	public const string achievement_shinden_lv_45 = "CgkIv-iw27IEEAIQGw";

	public const string achievement_first_shoot_down = "CgkIv-iw27IEEAIQAQ";

	public const string achievement_shinden_open = "CgkIv-iw27IEEAIQCQ";

	public const string achievement_mosquito_lv_45 = "CgkIv-iw27IEEAIQHA";

	/// <summary>
	/// Leaderboard ID used by UIWindowResult when a signed-in player sets a new best score; the
	/// value sent is mUser_BestScore.
	/// </summary>
	public const string leaderboard_best_score = "CgkIv-iw27IEEAIQIQ";
}
