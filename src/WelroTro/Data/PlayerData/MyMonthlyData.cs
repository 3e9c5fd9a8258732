namespace WelroTro.Data.PlayerData
{
	/// <summary>
	/// A monthly card the player holds.
	/// </summary>
	public class MyMonthlyData
	{
		public int Item_ID;
		public int RemainTime;
	}
}
