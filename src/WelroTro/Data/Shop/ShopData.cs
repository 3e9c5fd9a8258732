/*
 * Describes one shop item: its type, its price as SpendData, the one prop and count it gives, the
 * purchases left (-1 means unlimited) and whether it is shown (1) or hidden (2).
 */
namespace WelroTro.Data.Shop
{
	/// <summary>
	/// One row of Shop_Data.csv.
	/// </summary>
	public class ShopData
	{
		public int Item_Id;
		public ShopType Item_Type;
		public string Item_Name;
		public string Item_Description;
		public SpendData Item_SpendData;
		public string Item_AppleID;
		public string Item_IconFileName;
		public int Item_PropID;
		public int Item_PropCount;
		public int Item_Purchase;//剩余购买次数, -1 不限
		public int Item_IsShow;//1 显示, 2 隐藏
		public int Item_Discount;
		public int Item_DiscountPrice;
		public int Item_NextShopID;
		public int ItemSort;
		public int ItemGiveDiamond;
	}
}
