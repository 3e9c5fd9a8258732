using WelroTro.Data.Shop;
public class VipData     
{
	public int Lv;  //VIP的级别
	
	public int[] RewardID;   //奖励的类型
	
	public int[] RewardCount; //数量

	public string[] Welfare;//福利

	public WelroTro.Data.Shop.SpendData SpendData;// 升级需要的金额

	/// <summary>
	/// CurExValue is compared with this to decide promotion to this level.
	/// </summary>
	public int ExMaxValue; // 需要的经验值
	public VipData()
	{
		
	}
}
