/*
 * Holds one task from the server's list, with its claim state in CurStart.
 */
namespace WelroTro.Data
{
	public class MyTaskData
	{
		public int taskID;
		public int CurStart;//2 可领取, 3 已领取
		public int rewardID;
		public int rewardNum;
	}
}
