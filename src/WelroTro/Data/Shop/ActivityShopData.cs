namespace WelroTro.Data.Shop
{
	/// <summary>
	/// An activity pack: several props, and the art of its activity page.
	/// </summary>
	public class ActivityShopData : ShopData
	{
		public string Item_ImageFileName;
		public string Item_LineFileName;
		public new int[] Item_PropID;
		public new int[] Item_PropCount;
	}
}
