namespace WelroTro.Data.PlayerData
{
	/// <summary>
	/// One monthly card of Monthly_data.csv.
	/// </summary>
	public class MonthlyData
	{
		public int Item_ID;
		public string Item_Name;
		public int Item_WelfareEveryDay;
		public int Item_WelfareBuy;
		public int Item_DurationDay;
		public int Item_Price;
		public string Item_AppleID;
	}
}
