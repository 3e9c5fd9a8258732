/*
 * Shows one activity shop entry: a background from an asset bundle, item-specific overlays, and a
 * button that passes the entry to whoever set ActivityCallback. Init starts the bundle load under
 * a loading mask. LoadSpriteAndShow waits for the load, then sets and shows the background and
 * turns on the overlays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using WelroTro.Data.Shop;
using WelroTro.HttpCommand;

public class ActivityShopSmallPanel : MonoBehaviour
{
    private Image bg;
    public Button btn;
    private Text btnText;

    public ActivityShop data;

    public delegate void ActivityShopPanelCallBack(ActivityShop data);
    public ActivityShopPanelCallBack ActivityCallback;
	public GameObject Shop21;
	public GameObject Shop29;
	private string _name;
    void Awake()
    { 
        // bg is the first Image among the children, hidden until the bundle has loaded.
        bg = GetComponentInChildren<Image>();
        btn.onClick.AddListener(BtnCallBack);

        bg.gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(_name);
    }
    public void Init(ActivityShop data)
    {
        this.data = data;

        bg.sprite = WelroTro.WelrotroSprite.LoadSprite(data.activityShopData.Item_ImageFileName,"ActivityBg");

        // The mask goes up first: a bundle that is already loaded ends the load, and the mask, at once.
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSpriteAndShow());
		// Only when LinesDefine.IsCheatVersion is true and the item has that one name is the
		// button sprite swapped and resized to fit it.
		if(LinesDefine.IsCheatVersion&&data.activityShopData.Item_Name == "角色全开")
		{
			btn.image.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/ActivityIcon/juesequankai_button","Activity");

			btn.image.SetNativeSize();
		}
        TalkDataManager.getInstance().TalkData(data.activityShopData.Item_Name, TalkDataManager.ShowActivityPage,1);

	}
    private IEnumerator LoadSpriteAndShow()
	{

		_name = "activity/" + data.activityShopData.Item_ImageFileName;
		AssetResources.instance.AddAssetName(_name);
        AssetResources.instance.LoadAssetBundleByName(_name);

        while (!AssetResources.instance.IsRequestDone(_name))
		{
			yield return 0;
		}

		if(bg != null)
		{
			// The sprite is loaded again now that the bundle is present, since the earlier call in
			// Init ran before the wait.
			bg.sprite = WelroTro.WelrotroSprite.LoadSprite(data.activityShopData.Item_ImageFileName,"ActivityBg");
			bg.gameObject.SetActive(true);
		}
        NetLoading.GetInstance().EndLoading();

		InitOverlays ();
	}

	public void InitOverlays()
	{
		// Only items 21 and 29 have an overlay; any other id leaves both off.
		if(data.activityShopData.Item_Id == 21)
		{
			Shop21.SetActive (true);
		}
		if(data.activityShopData.Item_Id == 29)
		{
			Shop29.SetActive (true);
		}
	}



	public void BtnCallBack()
    {
        if (ActivityCallback != null)
        {
            ActivityCallback(data);
        }
        TalkDataManager.getInstance().EventWithLevel("ClickActivityShopBuy" + data.activityShopData.Item_Name);
    }
}
