namespace WelroTro.Data.Shop
{
	// The type column of Shop_Data.csv.
	public enum ShopType
	{
		Type_Diamond = 1,
		Type_Activity = 2,
	}

	public enum SpendType
	{
		Type_Diamond,
		Type_Gold,
		Type_Money,
	}
}
