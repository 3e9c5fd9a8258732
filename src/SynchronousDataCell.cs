/*
 * Base payload cell for sync records. InitWithString splits a '|'-joined string and, like
 * InitWithValues, hands the parts to the virtual ReadDataFormValues that subclasses override.
 * GetSaveString returns the matching text.
 */
using System;
using UnityEngine;
public class SynchronousDataCell
{
    public string refillTime;
    public SynchronousDataCell()
	{
	}
	public static int SynchronousDataCountI = 0;
	//根据变量 初始化数据
	public void InitWithValues(params string[] values)
	{
		ReadDataFormValues(values);
	}
	
	//根据字符串 初始化数据
	public void InitWithString(string stringData)
	{
		string[] values = stringData.Split(new char[]{'|'});
		ReadDataFormValues(values);
	}
	
	//根据字符串数组读取具体的值
	public virtual void ReadDataFormValues(string[] values)
	{
		SynchronousDataCountI = 0;
	}
	
	public virtual string GetSaveString()
	{
		return string.Empty;
	}
}
