/*
 * Level payload cell: reads eight integers and a refill-time string, in fixed order, from the
 * split parts, and writes them back '|'-joined in that same order.
 */
using UnityEngine;

/// <summary>
/// 云端存储的 - 关卡网络数据
/// </summary>
public class SynchronousDataCellLevel :  SynchronousDataCell
{	
	
	public int levelID;
	public int levelScore;
	public int levelStar;
	public int winStatus;
    public int energyNum;
	public int rewardGold;
	public int rewardGerms;
	public int rewardVirus;
	
	public SynchronousDataCellLevel()
	{
	}
	
	//根据字符串数组读取具体的值
	public override void ReadDataFormValues(string[] values)
	{
		// The static counter is shared by every cell class, so it is reset here before walking the
		// array. Nine parts are required or IndexOutOfRangeException is thrown, and a non-integer
		// among the first eight throws FormatException from int.Parse.
		SynchronousDataCountI = 0;
		
		// 服务器给过来的数据
		// 服务器会把时间计算好的
		levelID = int.Parse(values[SynchronousDataCountI++]);
        levelScore = int.Parse(values[SynchronousDataCountI++]);
        levelStar = int.Parse(values[SynchronousDataCountI++]);
        winStatus = int.Parse(values[SynchronousDataCountI++]);
        energyNum = int.Parse(values[SynchronousDataCountI++]);
        rewardGold = int.Parse(values[SynchronousDataCountI++]);
        rewardGerms = int.Parse(values[SynchronousDataCountI++]);
        rewardVirus = int.Parse(values[SynchronousDataCountI++]);
        refillTime = values[SynchronousDataCountI++];

	}
	
	public override string GetSaveString()
	{
        return string.Empty + levelID + "|" + levelScore + "|" + levelStar + "|" + winStatus + "|" + energyNum + "|" + rewardGold + "|" + rewardGerms + "|" + rewardVirus
            + "|" + refillTime;
    }
}
