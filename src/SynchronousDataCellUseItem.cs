/*
 * Item-use payload cell: reads itemID, itemNumber and refillTime from three parts in that order
 * and writes them back as "itemID|itemNumber|refillTime", so a saved string round-trips through
 * InitWithString.
 */
using UnityEngine;

/// <summary>
/// 云端存储的 - 使用道具
/// </summary>
public class SynchronousDataCellUseItem : SynchronousDataCell
{	
	public int itemID;
	public int itemNumber;
	
	public SynchronousDataCellUseItem()
	{
	}
	
	//根据字符串数组读取具体的值
	public override void ReadDataFormValues(string[] values)
	{
		SynchronousDataCountI = 0;
		
		// 服务器给过来的数据
		// 服务器会把时间计算好的
		itemID = int.Parse(values[SynchronousDataCountI++]);
		itemNumber = int.Parse(values[SynchronousDataCountI++]);
        refillTime = values[SynchronousDataCountI++];
	}

	public override string GetSaveString()
	{
        return string.Empty + itemID + "|" + itemNumber + "|" + refillTime;
    }
}
