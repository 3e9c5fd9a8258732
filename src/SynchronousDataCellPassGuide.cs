/*
 * Guide-progress payload cell: parses guideType, guideStep and refillTime from three parts in that
 * order and saves them as "type|step|refillTime", so a saved string reads back to the same fields.
 */
using UnityEngine;


/// <summary>
/// 云端存储的 - 通关引导
/// </summary>
public class SynchronousDataCellPassGuide : SynchronousDataCell
{	
	public int guideType;
	public int guideStep;

	
	public SynchronousDataCellPassGuide()
	{
	}
	
	//根据字符串数组读取具体的值
	public override void ReadDataFormValues(string[] values)
	{
		SynchronousDataCountI = 0;
		
		// 服务器给过来的数据
		// 服务器会把时间计算好的
		guideType = int.Parse(values[SynchronousDataCountI++]);
		guideStep = int.Parse(values[SynchronousDataCountI++]);
        refillTime = values[SynchronousDataCountI++];
	}
	
	public override string GetSaveString()
	{
        return string.Empty + guideType + "|" + guideStep + "|" + refillTime;
    }
}
