/*
 * Loads store.csv into StoreData rows through a lazily created instance and finds rows by ID with
 * a linear scan.
 */
using System;
using System.Collections;

namespace WelroTro.Data.PlayerData
{
	public class StoreDataList
	{
		private static StoreDataList _instance = null;
		private string CSVName = "store.csv";
		
		public ArrayList StoreList;
		
		/// <summary>
		/// Public, so extra instances can be built beside GetInstance, and each one reads and
		/// parses the file again.
		/// </summary>
		public StoreDataList()
		{
			InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
		}
		
		public static StoreDataList GetInstance()
		{
			if ( _instance == null )
				_instance = new StoreDataList();
			return _instance;
		}
		
		
		public void InitData( string data )
		{
			if (data.Equals(string.Empty))
			{
				WelrotroLog.Debug("StoreDataList InitData : Data initialization failed!");
				return;
			}
			
			// A new list replaces any earlier one, so calling InitData again reloads rather than
			// appends. On empty data StoreList stays null, and GetStoreData then throws
			// NullReferenceException.
			StoreList = new ArrayList();
			
			// 数据文件解析后的分行
			data = data.Replace( "\r\n", "\r" );
			data = data.Replace( "\n", "\r" );
			
			string[] lines = data.Split( new char[]{'\r'} );
			
			
			for ( int i = 1; i < lines.Length; i++ )
			{
				if ( lines[i] == string.Empty )
					continue;
				
				StoreData tempInfo = new StoreData();
				
				var source = lines[i].Split( new char[]{';'} );
				
				tempInfo.ID = int.Parse( source[0] );
				tempInfo.AppKey = source[1];
				tempInfo.Discount = source[2];
				tempInfo.Rmb = int.Parse( source[3] );
				tempInfo.SaleValue = int.Parse( source[4] );
				tempInfo.Diamond = int.Parse( source[5] );
				
				StoreList.Add( tempInfo );
			}
			WelrotroLog.Debug("StoreDataList InitData Sucess");
		}
		
		public StoreData GetStoreData( int itemsID )
		{
			for ( int i = 0; i < StoreList.Count; i++ )
			{
				StoreData tempData = (StoreData)StoreList[i];
				if ( tempData.ID == itemsID )
					return tempData;
			}
			return null;
		}
	}
}
