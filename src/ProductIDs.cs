/// <summary>
/// Store product IDs at indexes 0 to 7: six named coin_500 through coin_7500, then shinden and
/// mosquito.
/// </summary>
public static class ProductIDs
{
	public const string mProductID_0 = "coin_500";

	public const string mProductID_1 = "coin_1000";

	public const string mProductID_2 = "coin_1500";

	public const string mProductID_3 = "coin_2500";

	public const string mProductID_4 = "coin_5000";

	public const string mProductID_5 = "coin_7500";

	public const string mProductID_6 = "shinden";

	public const string mProductID_7 = "mosquito";
}
