/*
 * Builds a shop window under the canvas found by name. It adds one Text-and-Button row for each
 * item of the given type whose Item_IsShow is 1, labelled with the item's name and spend value,
 * and then a Close row labelled X. Clicking an item row asks ShopDataList to buy one of that item
 * at its spend value. Close destroys the window and then runs the callback given to OpenShopPanel.
 * Each listener captures its own copy of the loop item, so every row buys its own item.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Shop;

/// <summary>
/// The shop of one type: a row a shown item, which buys it when clicked, and a close button.
/// </summary>
public class VipShopMain : MonoBehaviour
{
	public delegate void ShopCloseCallBack();
	private ShopCloseCallBack closeCallBack;

	public static VipShopMain OpenShopPanel(string canvasName, ShopType type, ShopCloseCallBack callBack)
	{
		VipShopMain shop = new GameObject("VipShopMain").AddComponent<VipShopMain>();
		shop.transform.SetParent(GameObject.Find(canvasName).transform);
		shop.closeCallBack = callBack;
		foreach (ShopData data in ShopDataList.GetInstance().GetShopdataByType(type))
		{
			if (data.Item_IsShow == 1)
			{
				ShopData item = data;
				shop.AddButton("Item" + item.Item_Id, item.Item_Name + " " + item.Item_SpendData.Value).onClick.AddListener(() =>
				{
					ShopDataList.GetInstance().BuyCallBack(item, 1, item.Item_SpendData.Value);
				});
			}
		}
		shop.AddButton("Close", "X").onClick.AddListener(shop.Close);
		return shop;
	}

	private Button AddButton(string buttonName, string label)
	{
		GameObject row = new GameObject(buttonName);
		row.transform.SetParent(transform);
		row.AddComponent<Text>().text = label;
		return row.AddComponent<Button>();
	}

	public void Close()
	{
		Destroy(gameObject);
		if (closeCallBack != null)
		{
			closeCallBack();
		}
	}
}
