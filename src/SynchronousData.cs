/*
 * Wraps one sync record: a serial number, a command ID from SynchronousDataType, and a payload
 * cell that GetDataWithType picks by that ID. A record is built either from raw values or from a
 * saved string of the form "commandID&payload". GetSaveString writes that same form back, so both
 * constructors and the save method must agree on the '&' separator.
 */
using System;

public class SynchronousData
{
	public enum SynchronousDataType
	{
		SynchronousDataTypeCopyLevel = 10004,//副本
		SynchronousDataTypeLevel = 10003,
		SynchronousDataTypeUseItem = 10000,
		SynchronousDataTypePassGuide = 10001,//经过新手引导
		SynchronousDataTypeMax = 10002,
	};
	public int serialNum;
	public int CommandID;
    public SynchronousDataCell data;

	
	/// <summary>
	/// The values go straight to the cell, so their order must match that cell's
	/// ReadDataFormValues.
	/// </summary>
	public SynchronousData(int dataIndex, SynchronousDataType dataType, params string[] values)
	{
		serialNum = dataIndex;
		CommandID = (int)dataType;
		data = GetDataWithType(dataType);
		data.InitWithValues(values);
	}
	
	public SynchronousData(int dataIndex, string stringData)
	{
		serialNum = dataIndex;
		// components[0] must parse as an integer command ID, and components[1] is the cell's
		// '|'-joined payload. A string without '&' has no components[1] and throws
		// IndexOutOfRangeException.
		string[] components = stringData.Split(new char[]{'&'});
		CommandID = int.Parse(components[0]);
		data = GetDataWithType((SynchronousDataType)CommandID);
		data.InitWithString(components[1]);
	}

	public string GetSaveString()
	{
		return string.Empty + CommandID + "&" + data.GetSaveString();
	}
	
	/// <summary>
	/// Each branch is tested in turn. SynchronousDataTypeCopyLevel yields a
	/// SynchronousDataCellPassGuide. A type with no branch, such as SynchronousDataTypeMax, returns
	/// null, and the constructors then throw NullReferenceException on the init call.
	/// </summary>
	public static SynchronousDataCell GetDataWithType(SynchronousDataType dataType)
	{
		SynchronousDataCell temp = null;
		if (dataType == SynchronousDataType.SynchronousDataTypeLevel)
		{
			//关卡
			temp = new SynchronousDataCellLevel();
		}
		if (dataType == SynchronousDataType.SynchronousDataTypeUseItem)
		{
			//使用道具
			temp = new SynchronousDataCellUseItem();
		}
		if (dataType == SynchronousDataType.SynchronousDataTypePassGuide)
		{
			//新手引导进度
			temp = new SynchronousDataCellPassGuide();
		}
		if (dataType == SynchronousDataType.SynchronousDataTypeCopyLevel)
		{
			//副本
			temp = new SynchronousDataCellPassGuide();
		}
		return temp;
	}
	
	
	/// <summary>
	/// 获取转换成php可阅读的时间
	/// </summary>
	/// <returns>
	/// The date string for php.
	/// </returns>
	/// <param name='_time'>
	/// _time 传入的datetime对象.
	/// </param>
	public static string GetDateStringForPhp(DateTime _time)
	{
		// Gives a four-digit year, two-digit month and day, and a 24-hour clock (HH), with '-'
		// between the date parts and ':' between the time parts.
		return _time.ToString("yyyy-MM-dd HH:mm:ss");
	}
}
