/*
 * Lazily created single store of VIP level rows and monthly-card rows. Both are parsed from
 * semicolon-separated CSV text when the instance is first built. It also holds the player's owned
 * monthly cards and current VIP experience. Setting CurExValue can raise CurLv by reading the next
 * level's threshold, so level-ups only happen once VipList is loaded. Monthly lookups are linear
 * scans by ID, while VIP levels are indexed by position.
 */
using WelroTro.Data.PlayerData;
using System;
using System.Collections.Generic;
public class VipDataList
{
	public List<VipData> VipList;

	public List<MonthlyData> MonthlyConfigList;
	
	public List<MyMonthlyData> MyMonthlyDataList;

	/// <summary>
	/// Set true on every CurExValue assignment; nothing in this class clears it.
	/// </summary>
	public bool CurExValueIsChange = true;
	
	private string CSVName = "Vip_data.csv";

	public int NormalMonlythReceiveReward;
	public int SeniorMonlythReceiveReward;

	private float _curExValue;
	/// <summary>
	/// Raises CurLv by at most one per assignment. With thresholds 100 and 300 for levels 1 and 2
	/// and CurLv 0, setting 350 only reaches level 1; a later assignment is needed to reach level
	/// 2.
	/// </summary>
	public float CurExValue{
		get{return _curExValue;}
		set
		{
			_curExValue = value;
			CurExValueIsChange = true;
			if(GetVipDataByLevel(CurLv + 1) != null && _curExValue >= GetVipDataByLevel(CurLv + 1).ExMaxValue && CurLv < VipList.Count)
			{
				CurLv ++;
			}
		}
	}
	public int CurLv;
	public bool isReceive;
	
	public int[] ReceiveReward;
	
	
	/// <summary>
	/// Private, so GetInstance is the only way to create it, and both CSV files are loaded right
	/// here.
	/// </summary>
	private VipDataList()
	{
		VipList = new List<VipData>();     
		MonthlyConfigList = new List<MonthlyData>();
		MyMonthlyDataList = new List<MyMonthlyData>();
		InitLocalData();
	}
	
	private static VipDataList _instance = null;
	
	public static VipDataList GetInstance()
	{
		if (_instance == null)
		{
			_instance = new VipDataList();
		}
		return _instance;
	}
	
	public void InitLocalData()
	{
		InitData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile(CSVName));
		InitMonthlyData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile("Monthly_data.csv"));
	}
	
	public void InitData(string data)
	{
		if (data.Equals(string.Empty))
		{
			UnityEngine.Debug.Log("Vip_data InitData : Data initialization failed!");
			return;
		}
		
		// A non-empty list makes the call a no-op, so rows are never loaded twice.
		if (VipList.Count > 0)
			return;
		
		UnityEngine.Debug.Log("Vip_data =======" + data);
		
		data = data.Replace("\r\n", "\r");
		data = data.Replace("\n", "\r");
		
		string[] lines = data.Split(new char[] {'\r'});
		VipData data_one;
		for (int i = 2; i < lines.Length; i++)
		{
			if (lines[i] == string.Empty)  
			{
				continue;
			}
			var source = lines[i].Split(new char[] {';'});
			data_one = new VipData();
			data_one.Lv = System.Int32.Parse(source[0]);
			
			//******************解析Welfare
			string[] temps = source[2].Split(new char[]{'|'});
			data_one.Welfare = new string[temps.Length];
			for (int j = 0; j < temps.Length; j++)
			{
				data_one.Welfare[j] = temps[j] ;
			}
			
						//******************解析RewardID
			temps = source[3].Split(new char[]{'|'});
			data_one.RewardID = new int[temps.Length];
			for (int j = 0; j < temps.Length; j++)
			{
				data_one.RewardID[j] = System.Int32.Parse(temps[j]);
			}
			
			// ************解析RewardCount
			temps = source[4].Split(new char[]{'|'});
			data_one.RewardCount = new int[temps.Length];
			for (int j = 0; j < temps.Length; j++)
			{
				data_one.RewardCount[j] = System.Int32.Parse(temps[j]);
			}
			
			int diamond = int.Parse(source[5]);
			int gold = int.Parse(source[6]);
			int money = int.Parse(source[7]);
			data_one.SpendData = new WelroTro.Data.Shop.SpendData();
			// The first positive cost wins, in diamond, gold, money order. Costs 0;50;6 give
			// Type_Gold with Value 50, and all zeros leave SpendData at its defaults.
			if(diamond > 0)
			{
				data_one.SpendData.Types = WelroTro.Data.Shop.SpendType.Type_Diamond;
				data_one.SpendData.Value = diamond;
			}
			else if(gold > 0)
			{
				data_one.SpendData.Types = WelroTro.Data.Shop.SpendType.Type_Gold;
				data_one.SpendData.Value = gold;
			}
			else if(money > 0)
			{
				data_one.SpendData.Types = WelroTro.Data.Shop.SpendType.Type_Money;
				data_one.SpendData.Value = money;
			}
			
			data_one.ExMaxValue = int.Parse(source[8]);
			
			VipList.Add(data_one);
		}
	}
	
	
		
		/// <summary>
		/// Same header and line rules as InitData. Columns 3 and 4 are '|' pairs whose second part
		/// is the amount, so "a|60" gives 60. Column 2 is not read.
		/// </summary>
		public void InitMonthlyData(string data)
		{
			if (data.Equals(string.Empty))
			{
				UnityEngine.Debug.Log("Monthly_data InitData : Data initialization failed!");
				return;
			}
			
			if (MonthlyConfigList.Count > 0)
				return;
			
			UnityEngine.Debug.Log("Monthly_data =======" + data);
			
			data = data.Replace("\r\n", "\r");
			data = data.Replace("\n", "\r");
			
			string[] lines = data.Split(new char[] {'\r'});
			MonthlyData data_one;
			for (int i = 2; i < lines.Length; i++)
			{
				if (lines[i] == string.Empty)  
				{
					continue;
				}
				var source = lines[i].Split(new char[] {';'});
				data_one = new MonthlyData();
				
				data_one.Item_ID = System.Int32.Parse(source[0]);
				data_one.Item_Name = source[1];
				
				string[] gifts = source[3].Split(new char[]{'|'});
				data_one.Item_WelfareEveryDay = System.Int32.Parse(gifts[1]);
				gifts = source[4].Split(new char[]{'|'});
				data_one.Item_WelfareBuy = System.Int32.Parse(gifts[1]);
				data_one.Item_DurationDay = System.Int32.Parse(source[5]);
				data_one.Item_Price = System.Int32.Parse(source[6]);
				data_one.Item_AppleID = source[7];

				MonthlyConfigList.Add(data_one);
			}
		}

	
	/// <summary>
	/// Levels are 1-based: level 1 is VipList[0], and 0, negatives and levels past the list return
	/// null.
	/// </summary>
	public VipData GetVipDataByLevel(int lv)
	{
		if(lv <= VipList.Count && lv > 0)
		{
			return VipList[lv - 1];
		}
		return null;
	}
	
	public MonthlyData GetMonthlyConfigByID(int id)
	{
		for (int i = 0; i < MonthlyConfigList.Count; i++)
		{
			if(MonthlyConfigList[i].Item_ID == id)
				return MonthlyConfigList[i];
		}
		return null;
	}

	
	/// <summary>
	/// Upserts: an existing card with this ID only gets its RemainTime replaced, so entries added
	/// here stay one per ID.
	/// </summary>
	public MyMonthlyData AddMyMonthlyDataByID(int id,int remainTime)
	{
		MyMonthlyData mmd = GetMyMonthlyDataByID(id);
		if(mmd == null)
		{
			mmd = new MyMonthlyData();
			mmd.Item_ID = id;
			mmd.RemainTime = remainTime;
			MyMonthlyDataList.Add(mmd);
		}
		else
		{
			mmd.RemainTime = remainTime;
		}
		
		return mmd;
	}
	
	public MyMonthlyData GetMyMonthlyDataByID(int id)
	{
		for (int i = 0; i < MyMonthlyDataList.Count; i++)
		{
			if(MyMonthlyDataList[i].Item_ID == id)
				return MyMonthlyDataList[i];
		}
		return null;
	}
}
