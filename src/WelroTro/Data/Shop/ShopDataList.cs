/*
 * Holds the shop catalogue parsed from Shop_Data.csv in a lazily created single instance and runs
 * purchases. BuyCallBack picks a route by item and payment type: dedicated server calls in cheat
 * builds, native SDK payment (optionally through a pay-choice panel loaded by coroutine) for money
 * items, or a local balance check then a server purchase for diamond and gold. Every success path
 * ends in BuyShopSuccess. That method charges the currency or adds VIP experience, grants props,
 * updates purchase limits and shop visibility, then raises successEventCallBack.
 */
using System;
using System.Collections;
using WelroTro.Data.PlayerData;
using UnityEngine;
using WelroTro.HttpCommand;
using WelroTro.Data.Shop;
using LitJson;

namespace WelroTro.Data.Shop
{
	public class ShopDataList
	{
		/// <summary>
		/// Subscribers hear about each completed purchase; ClearBuyDelegate removes them all.
		/// </summary>
		public delegate void SuccessEventCallBack(ShopData data);
		public event SuccessEventCallBack successEventCallBack;
		public ArrayList Shoplist;
		private string CSVName = "Shop_Data.csv";
		
		private static ShopDataList _instance = null;
		
		private ShopDataList()
		{
			Shoplist = new ArrayList();
			InitLocalData();
		}
		
		public static ShopDataList GetInstance()
		{
			if (_instance == null)
			{
				_instance = new ShopDataList();
			}
			return _instance;
		}
		
		public void InitLocalData()
		{
			InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
		}
		
		public void InitData(string data)
		{
			if (data.Equals(string.Empty))
			{
				UnityEngine.Debug.Log("ShopDataList InitData : Data initialization failed!");
				return;
			}
			// Loading is one-shot: a non-empty list makes later calls no-ops.
			if (Shoplist.Count > 0)
			{
				return;
			}
			UnityEngine.Debug.Log("ShopDataList =======" + data);
			data = data.Replace("\r\n", "\r");
			data = data.Replace("\n", "\r");
			string[] lines = data.Split(new char[] {'\r'});
			ShopData sd;
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i] == string.Empty)
				{
					continue;
				}
				string[] words = lines[i].Split(new char[] {';'});
				ShopType type = (ShopType)int.Parse(words[1]);
				if(type == ShopType.Type_Activity)
				{
					sd = new ActivityShopData();
				}
				else
				{
					sd = new ShopData();
				}
	            sd.Item_Id = int.Parse(words[0]);
	            sd.Item_Type = type;
	            sd.Item_Name = words[2];
	            sd.Item_Description = words[3];
				
				int diamond = int.Parse(words[4]);
				int gold = int.Parse(words[5]);
				int money = int.Parse(words[6]);
				sd.Item_SpendData = new SpendData();
				// The first positive cost wins, diamond before gold before money, so 0;0;6 gives
				// Type_Money with Value 6.
				if(diamond > 0)
				{
					sd.Item_SpendData.Types = SpendType.Type_Diamond;
					sd.Item_SpendData.Value = diamond;
				}
				else if(gold > 0)
				{
					sd.Item_SpendData.Types = SpendType.Type_Gold;
					sd.Item_SpendData.Value = gold;
				}
				else if(money > 0)
				{
					sd.Item_SpendData.Types = SpendType.Type_Money;
					sd.Item_SpendData.Value = money;
				}
				
	            sd.Item_AppleID = words[7];
	            if (sd.Item_Type == ShopType.Type_Activity)
	            {
					string[] items = words[8].Split(new char[]{'|'});
				    ActivityShopData asd = (ActivityShopData)sd;
                    asd.Item_ImageFileName = items[0];
                    asd.Item_LineFileName = items[1];
					asd.Item_IconFileName = items[2];
					
					items = words[9].Split(new char[]{'|'});
					// Columns 9 and 10 need the same number of entries, because the cheat award
					// path pairs them by index.
					asd.Item_PropID = Array.ConvertAll<string, int>(items, s => int.Parse(s));
					
					items = words[10].Split(new char[]{'|'});
					asd.Item_PropCount = Array.ConvertAll<string, int>(items, s => int.Parse(s));
	            }
	            else
	            {
	                sd.Item_IconFileName = words[8];
	                sd.Item_PropID = int.Parse(words[9]);
	                sd.Item_PropCount = int.Parse(words[10]);
	            }
	            sd.Item_Purchase = int.Parse(words[11]);
	            sd.Item_IsShow = int.Parse(words[12]);
	            sd.Item_Discount = int.Parse(words[13]);
	            sd.Item_DiscountPrice = int.Parse(words[14]);
	            sd.Item_NextShopID = int.Parse(words[15]);
	            sd.ItemSort = int.Parse(words[16]);
	            sd.ItemGiveDiamond = int.Parse(words[17]);
				
				Shoplist.Add(sd);
			}
		}
		
        /// <summary>
        /// Linear scan returning the first row with this ID, or null.
        /// </summary>
        public ShopData GetShopdata(int itemID)
        {
            for (int i = 0; i < Shoplist.Count; i++)
            {
                ShopData item = (ShopData)Shoplist[i];
                if (item.Item_Id == itemID)
                    return item;
            }
            return null;
        }
		
        public ShopData GetShopdataByTypeAndPropID(ShopType type,int propID)
        {
			for (int i = 0; i < Shoplist.Count; i++)
			{
				ShopData item = (ShopData)Shoplist[i];
				if (item.Item_Type == type && item.Item_PropID == propID)
				{
					return item;
				}
			}
			return null;
		}
		
        public ShopData GetShopdataByPropID(int propID)
        {
			for (int i = 0; i < Shoplist.Count; i++)
			{
				ShopData item = (ShopData)Shoplist[i];
				if (item.Item_PropID == propID)
				{
					return item;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns a new list in catalogue order; it is empty, not null, when nothing matches.
		/// </summary>
		public System.Collections.Generic.List<ShopData> GetShopdataByType(ShopType type)
		{
			System.Collections.Generic.List<ShopData> datas = new System.Collections.Generic.List<ShopData>();
			for (int i = 0; i < Shoplist.Count; i++)
			{
				ShopData item = (ShopData)Shoplist[i];
				if (item.Item_Type == type)
				{
					datas.Add(item);
				}
			}
			return datas;
		}
		
		/// <summary>
		/// Cheat builds route four item groups to their own server calls and return before any
		/// balance check: ID 30, prop ID 12, IDs 1001/1002, and IDs 20/21/29. Otherwise money items
		/// go to native payment and return at once. Diamond and gold items are checked against the
		/// player's balance using price, not the row's Value. isTips is passed through to
		/// BuyShopSuccess to control the success prompt.
		/// </summary>
		public void BuyCallBack(ShopData data, int count, float price,bool isTips = true)
		{ 
			if (LinesDefine.IsCheatVersion)
			{
				if (data.Item_Id == 30)
				{
					LinesGameHttpByPhp.GetInstance().openAllRoleByPHP(delegate(bool b)
					{
						if (b)
						{
							// Passing price 0 means BuyShopSuccess changes no balance and adds no
							// VIP experience.
							BuyShopSuccess(data,count, 0,isTips);
						}
					}, data.Item_Id, count);
					
					return;
				}
				
				if (data.Item_PropID == 12)
				{
					LinesGameHttpByPhp.GetInstance().CheatShopByPHP(delegate(bool b)
				    {
						if (b)
						{
							BuyShopSuccess(data,count,price,isTips);
						}
					}, data.Item_Id, count);
					return;
				}
				
				if (data.Item_Id == 1001 || data.Item_Id == 1002)
				{
					// Item 1001 maps to card type 1 and 1002 to type 2 for the server call.
					int type = 0;
					if (data.Item_Id == 1001)
						type = 1;
					else if (data.Item_Id == 1002)
						type = 2;
			        LinesGameHttpByPhp.GetInstance().BuyCardByPHP(delegate(bool b)
                    {
						if (b)
						{
							BuyShopSuccess(data,count,price,isTips);
						}
					}, type);
					return;
				}
				
				if (data.Item_Id == 20 || data.Item_Id == 21 || data.Item_Id == 29)
				{
					NetLoading.GetInstance().ShowLoading();
					LinesGameHttpByPhp.GetInstance().CheatShopByPHP(delegate(bool b)
					{
						if (b)
						{
							BuyShopSuccess(data,count, 0,isTips);
							
							// The as-cast gives null for a non-activity row, so these IDs must be
							// activity rows in Shop_Data.csv. Each award pairs a prop ID with the
							// count at the same index.
							ActivityShopData item = data as ActivityShopData;
							System.Collections.Generic.List<AwardData> list = new System.Collections.Generic.List<AwardData>();
							for (int i = 0; i < item.Item_PropID.Length; i++)
							{
								list.Add(new AwardData(item.Item_PropID[i],item.Item_PropCount[i]));
							}
							NetLoading.GetInstance().EndLoading();
							AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform , 4);
						}
					}, data.Item_Id, count);
					
					return;
				}
			}
			
			bool isEnough = false;
			if (data.Item_SpendData.Types == SpendType.Type_Diamond)
			{
				isEnough = Data.PlayerData.PlayerInfo.instance.playerData.CheckPlayerDiamonds(price);
			}
			else if (data.Item_SpendData.Types == SpendType.Type_Gold)
			{
				isEnough = Data.PlayerData.PlayerInfo.instance.playerData.CheckPlayerGolds(price);
			}
			else
			{
				// Money items: IsPayChoose 2 shows a panel where the player picks the payment
				// type, while 0 and 1 pay directly with that value passed as the type. Any other
				// value starts no payment but still logs the click.
				if (LinesDefine.IsPayChoose == 2)
				{
                    WelrotroEngineOld.instancer.StartCoroutine(LoadSmallPanelPrefabAndShow(data, count, price,isTips));
				}
				else if (LinesDefine.IsPayChoose == 0)
				{
					// debugText is playerID|count|environment|itemID. The amount is price*100
					// truncated to long: price 6 gives 600, and 0.995 gives 99.
					string debugText = PlayerInfo.instance.playerData.playerID.ToString() + "|" + count.ToString() + "|" + LinesDefine.PayEnvironment + "|" + data.Item_Id.ToString();
					GameProduct pro = new GameProduct(data.Item_Id.ToString(), data.Item_Id.ToString(), data.Item_Name, data.Item_Description, (long)(price* 100), debugText, data.Item_AppleID);
					NativeManager.Instance.Pay(PlayerInfo.instance.playerData.SDKGameUser, pro, delegate(bool b)
					{
						if(b)
						{
							
							BuyShopSuccess(data, count, price,isTips);
						}
					}, 0);
				}
				else if (LinesDefine.IsPayChoose == 1)
				{
					string debugText = PlayerInfo.instance.playerData.playerID.ToString() + "|" + count.ToString() + "|" + LinesDefine.PayEnvironment + "|" + data.Item_Id.ToString();
					GameProduct pro = new GameProduct(data.Item_Id.ToString(), data.Item_Id.ToString(), data.Item_Name, data.Item_Description, (long)(price* 100), debugText, data.Item_AppleID);
					NativeManager.Instance.Pay(PlayerInfo.instance.playerData.SDKGameUser, pro, 
					delegate(bool b)
					{
						if(b)
						{
							BuyShopSuccess(data, count, price,isTips);
						}
					}, 1);
				}
				TalkDataManager.getInstance().EventWithLevel("ClickBuy" + data.Item_Name);
				// Returns before the balance branch; the payment callback completes the purchase
				// later.
				return;
			}
			
			// The balance is only checked locally here; the charge is applied in BuyShopSuccess
			// after the server confirms.
			if (isEnough == true)
			{
				LinesGameHttpByPhp.GetInstance().BuyShopByPHP(delegate(bool b)
				{
					if (b)
					{
						BuyShopSuccess(data, count, price,isTips);
						
					}
				}, data.Item_Id, count);
			}
			else
			{
				BuyShopField(data);
			}
		}

	    /// <summary>
	    /// Coroutine: requests the pay-choice bundle and shows the loading indicator. It yields
	    /// each frame until the request is done, then instantiates the panel under
	    /// PlayerInfoUICanvas at local origin and unit scale.
	    /// </summary>
	    public IEnumerator LoadSmallPanelPrefabAndShow(ShopData data, int count, float price,bool isTips)
	    {
            string _name = "common/PayChoose";
	        AssetResources.instance.LoadAssetBundleByName(_name);
            AssetResources.instance.AddAssetName(_name);
	        NetLoading.GetInstance().ShowLoading();
	        while (!AssetResources.instance.IsRequestDone(_name))
	        {
	            yield return 0;
	        }
            NetLoading.GetInstance().EndLoading();

	        GameObject payPrefabs = AssetResources.instance.GetContentsByMainAssete<GameObject>(_name);

	        Transform parent = GameObject.Find("PlayerInfoUICanvas").transform;
            GameObject payChoose = UnityEngine.Object.Instantiate(payPrefabs) as GameObject;
	        payChoose.transform.SetParent(parent);
	        payChoose.transform.localPosition = new Vector3(0, 0, 0);
	        payChoose.transform.localScale = new Vector3(1, 1, 1);
	        // The panel calls this with the chosen payment type, which goes to NativeManager.Pay,
	        // so nothing is paid until the player picks.
	        payChoose.GetComponent<PayChoose>().UpdateMonthlyUICallBack = delegate(int type)
	        {
                string debugText = PlayerInfo.instance.playerData.playerID.ToString() + "|" + count.ToString() + "|" + LinesDefine.PayEnvironment + "|" + data.Item_Id.ToString();	
                GameProduct pro = new GameProduct(data.Item_Id.ToString(), data.Item_Id.ToString(), data.Item_Name, data.Item_Description, (long)(price * 100), debugText, data.Item_AppleID);
                NativeManager.Instance.Pay(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.SDKGameUser, pro, 
                delegate(bool b)
                {
                    if (b)
                    {
                        BuyShopSuccess(data, count, price, isTips);
                    }
                }, type);
	        };
	    }
		
		/// <summary>
		/// Money purchases add price to VIP experience, which may raise the VIP level through the
		/// CurExValue setter; gold and diamond purchases subtract price. Non-activity props are
		/// multiplied by buyCount, while activity bundles are granted once whatever buyCount is.
		/// </summary>
		public void BuyShopSuccess(ShopData data, int buyCount, float price,bool isTips = true)
		{
			if (data.Item_SpendData.Types == SpendType.Type_Money)
			{
				VipDataList.GetInstance().CurExValue = VipDataList.GetInstance().CurExValue + price;
			}
			else if (data.Item_SpendData.Types == SpendType.Type_Gold)
			{
				Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGolds(-price);
			}
			else if (data.Item_SpendData.Types == SpendType.Type_Diamond)
			{
				Data.PlayerData.PlayerInfo.instance.playerData.addPlayerDiamonds(-price);
			}
			
			if(isTips == true)
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功", "PlayerInfoUICanvas");

			if (data.Item_Type == ShopType.Type_Activity)
			{
				ActivityShopData asd = (ActivityShopData)data;
				PlayerInfo.instance.AddInfoDataByPropID(asd.Item_PropID, asd.Item_PropCount);
			}
			else
            {
            	PlayerInfo.instance.AddInfoDataByPropID(data.Item_PropID, data.Item_PropCount * buyCount);
            }

            
            // Item_Purchase counts the buys left, and values below 1, such as -1, are left as is.
            // When a limited row reaches 0 it is hidden (IsShow 2). Its successor is then shown
            // (IsShow 1) if NextShopID is not -1, and GetShopdata must find that successor or this
            // throws NullReferenceException.
            if (data.Item_Purchase >= 1)
            {
                data.Item_Purchase--;
                if (data.Item_Purchase == 0)
                {
                    data.Item_IsShow = 2;
                    if (data.Item_NextShopID != -1)
                    {
                        ShopData nextData = GetShopdata(data.Item_NextShopID);
                        nextData.Item_IsShow = 1;
                    }

                    //Judge activity id
                    for (int i = 0; i < ShopDataList.GetInstance().Shoplist.Count; i++)
                    {
                        ShopData tempData = (ShopData)ShopDataList.GetInstance().Shoplist[i];
                        if (tempData.Item_Purchase != -1)
                        {
                            if (tempData.Item_IsShow == 1)
                            {
                                for (int j = 0; j < ShopDataList.GetInstance().Shoplist.Count; j++)
                                {
                                    ShopData tempData2 = (ShopData)ShopDataList.GetInstance().Shoplist[j];
                                    if (tempData2.Item_Purchase == -1)
                                    {
                                        if (tempData.Item_Name == tempData2.Item_Name)
                                        {
                                            tempData2.Item_IsShow = 2;
                                        }
                                        else
                                        {
                                            tempData2.Item_IsShow = 1;
                                        }
                                    }
                                }
                            }

                            if (tempData.Item_Purchase == 0)
                            {
                                for (int j = 0; j < ShopDataList.GetInstance().Shoplist.Count; j++)
                                {
                                    ShopData tempData2 = (ShopData)ShopDataList.GetInstance().Shoplist[j];
                                    if (tempData2.Item_Purchase == -1)
                                    {
                                        if (tempData.Item_Name == tempData2.Item_Name)
                                        {
                                            tempData2.Item_IsShow = 1;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
			
			// Subscribers run after all state updates, so they see the new balances and
			// visibility.
			if (successEventCallBack != null)
			{
				successEventCallBack(data);
			}
			TalkDataManager.getInstance().BuyItem(data.Item_Id, buyCount, "商城界面", DateTime.Now.ToString());
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Diamond_Add_Mult");
		}
		
		/// <summary>
		/// Reached only for diamond or gold items. Anything not paid in diamonds gets the
		/// gold-shortage prompt.
		/// </summary>
		public void BuyShopField(ShopData data)
		{
			if (data.Item_SpendData.Types == SpendType.Type_Diamond)
			{
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", "PlayerInfoUICanvas");
			}
			else
			{
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("金币不足", "PlayerInfoUICanvas");
			}
		}
		
        /// <summary>
        /// Unsubscribes every handler from the shared instance's event one by one, which leaves the
        /// event null.
        /// </summary>
        public void ClearBuyDelegate()
        {
			if (GetInstance().successEventCallBack != null)
			{
				Delegate[] invokeMethods = GetInstance().successEventCallBack.GetInvocationList();
				if (invokeMethods != null)
				{
					for (int j = 0; j < invokeMethods.Length; j++)
					{
						GetInstance().successEventCallBack -= (SuccessEventCallBack)invokeMethods[j];
					}
				}
			}
        }
	}
}
