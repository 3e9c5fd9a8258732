/*
 * Plain record for one store.csv row, filled by StoreDataList.InitData.
 */
namespace WelroTro.Data.PlayerData
{
	public class StoreData
	{
		public int ID;
		public string AppKey;
		public string Discount;
		public int Rmb;//红币的总金额，或者网游币的总金额
		public int SaleValue;//优惠额
		public int Diamond;//充值钻石
	}
}
