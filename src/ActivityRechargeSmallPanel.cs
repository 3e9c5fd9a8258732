/*
 * Shows a recharge activity's state for the current player: a progress bar toward 168 accumulated
 * value, a reached state, or a submitted state. Reck asks the server for the player's activity
 * status, the reply sets typle, and StartShow then picks the view from typle and VipDataList's
 * CurExValue. When the player qualifies, MeetRequirements loads a phone-number form prefab and
 * gives it this panel through activel. After a successful submit the form uses that link to set
 * typle to 2 and call UIChange. UIChange also reports a red-dot state through RedTagEventCallback.
 */
using System.Collections;
using WelroTro.Data.Shop;
using WelroTro.HttpCommand;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ActivityRechargeSmallPanel : MonoBehaviour
{
    private Image bg;
    private Button btn;
	public  Image TipsImage;
    public Image BtnImage;
    public Text btnText;
    public Text btnText1;


    public  Image Button;
    public Image Progress;
    public Text Money;

    public GameObject Accumulated;
    public GameObject AccumulatedYes;

    public SkeletonAnimation ButtonAnimator;
	void Awake()
	{
		bg = GetComponentInChildren<Image>();
		btn = GetComponentInChildren<Button>();
        Reck();
	}
    /// <summary>
    /// Sends the status request. The view is drawn only when its reply arrives, in
    /// RechargeNumberyByPHPCallBack.
    /// </summary>
    public void Reck()
    {
        RechargeNumberByPHP(SignCallBack);
    }
        public void StartShow()
    {

        MoneyNumber = VipDataList.GetInstance().CurExValue;
        // typle 2 takes precedence over the amount: a submitted player sees the submitted view
        // whatever CurExValue is.
        if(typle == 2)
        {
            UIChange();
        }
        else
        {
        if (MoneyNumber <168)
        {

            AccumulatedYes.SetActive(false);
            Accumulated.SetActive(true);
            Money.text = MoneyNumber.ToString()+"/"+"168";
            // MoneyNumber is a float, so this is not integer division. For example, 84 gives 84 *
            // 770 / 168 = 385, which is half of the 770-unit full bar.
            float width = MoneyNumber * 770 / 168;
            RectTransform progressRect = Progress.gameObject.transform.GetComponent<RectTransform>();
            progressRect.sizeDelta = new Vector2(width, 28);

        }

        else
        {
            Accumulated.SetActive(false);
            AccumulatedYes.SetActive(true);
        }
        }


}
        /// <summary>
        /// Set only by Init. CheckReadTest reads its Activity_IsFinish.
        /// </summary>
        public ActivityRechargeData data;

  #region 号码
        public float MoneyNumber;
        public void RechargeNumberByPHP(CommandDelegateGameCallBack gameEventCallBack)
        {
            HttpFormData FormData = new HttpFormData();
            FormData.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);

            HttpCommandByPhp httpCommand = new HttpCommandByPhp();
            httpCommand.HttpCommandByPHP(RechargeNumberyByPHPCallBack, gameEventCallBack,
                "PlayerActivityUserAction/getActivityUserStatus/", FormData);
        }
        public void RechargeNumberyByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
        {
            if (isSuccess)
            {
				Debug.Log ("RechargeNumberyByPHPCallBack ===" + result);
                JsonData result_data = JsonMapper.ToObject(result);
                int status = (int)result_data["status"];

                // With status 1, typle takes data.status. With any other status, typle keeps its
                // earlier value, which is 0 before any reply.
                if (status == 1)
                {
               
                    
                    JsonData data = result_data["data"];
                    typle = (int)data["status"];
                   
                 
                }
            }
            else
            {
                // A failed request sets typle to 1, which StartShow treats like any value other
                // than 2.
                typle = 1;
            }
            // StartShow runs on success and on failure, so the panel is drawn after every reply.
            StartShow();
            NetLoading.GetInstance().EndLoading();
        }

  #endregion
        /// <summary>
        /// Switches to the submitted look: gray button, a new tip sprite sized to itself, the
        /// reached block shown, and the second button text shown in place of the first text and the
        /// animation.
        /// </summary>
        public void UIChange()
        {
            BtnImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/gray_button");
            TipsImage.sprite = Resources.Load<Sprite>("Texture/ActivityIcon/CongratulationsToGetAround");
            TipsImage.SetNativeSize();
            Accumulated.SetActive(false);
            AccumulatedYes.SetActive(true);
            btnText.gameObject.SetActive(false);
            ButtonAnimator.gameObject.SetActive(false);
            btnText1.gameObject.SetActive(true);
            CheckReadTest();
            
    }
        private void SignCallBack(bool isSuc)
        {
           
        }

        /// <summary>
        /// Repeats the Awake lookups and sends the status request again, this time with data set
        /// for CheckReadTest.
        /// </summary>
        public void Init(ActivityRechargeData data)
	{
		this.data = data;

		bg = GetComponentInChildren<Image>();
		btn = GetComponentInChildren<Button>();
        Reck();
	}

	private IEnumerator LoadSpriteAndShow()
	{

		string _name = "activity/" + data.Activity_ImageFileName;
		AssetResources.instance.LoadAssetBundleByName(_name);
		while(!AssetResources.instance.IsRequestDone(_name))
		{
			yield return 0;
		}

		if(bg!=null&&bg.sprite!=null)
		{
		}
	}


    public void MeetRequirements()
    {
        // When typle is 2, only a prompt is shown and no form opens.
        if (typle == 2)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已经成功提交,请静候佳音", "PlayerInfoUICanvas");
            return;
        }
        else
        {
            NetLoading.GetInstance().ShowLoading();
            // Loading is shown here and ended in AddPhoneForm once the form is placed.
            StartCoroutine(LoadPhoneForm("activity/ActivityRechargeSmallPanelPrefabs", "ActivityRechargeSmallPanelPrefabs"));
        }
        
    }
    /// <summary>
    /// Registers the bundle name, starts its load and polls once per frame until the request is
    /// done. It then builds the form from the bundle's main GameObject.
    /// </summary>
    private IEnumerator LoadPhoneForm(string assetName, string prefabName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;

        }
        GameObject formPrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, string.Empty);

        AddPhoneForm(formPrefab);
    }
    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName("activity/ActivityRechargeSmallPanel");
    }
    public void AddPhoneForm(GameObject formPrefab)
    { 
                GameObject form = Instantiate(formPrefab) as GameObject;
        ActivityRechargeSmallPanelPrefabs formPanel = form.GetComponent<ActivityRechargeSmallPanelPrefabs>();
                // The form is parented under the scene object named PlayerInfoUICanvas and reset
                // to its origin at scale 1.
                form.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
                form.transform.localPosition = new Vector3(0, 0, 0);
                form.transform.localScale = new Vector3(1, 1, 1);
                // activel is the back-reference the form uses in Succeed to set typle to 2 and
                // call UIChange.
                formPanel.activel = this;
                NetLoading.GetInstance().EndLoading();
    }
    public void GoToRecharge()
    {

        // Reck is handed to the diamond shop panel as its callback argument.
        VipShopMain.OpenShopPanel("PlayerInfoUICanvas", ShopType.Type_Diamond,Reck);
    }
    /// <summary>
    /// Status from the server. 2 marks the submitted state and is also set by the form's Succeed. A
    /// failed request sets 1, and the value is 0 until a reply arrives.
    /// </summary>
    public int typle;

    #region 红点处理

    public delegate void ActivityRedTagEvent(int state);
    /// <summary>
    /// Receives 1 or 2 from CheckReadTest.
    /// </summary>
    public ActivityRedTagEvent RedTagEventCallback;

    public void CheckReadTest()
    {
        int redState = 2;
        // The red dot is on (1) only when CurExValue has reached 168 and data.Activity_IsFinish is
        // not 2. For example, 200 with Activity_IsFinish 1 gives 1, while 100 gives 2.
        if (VipDataList.GetInstance().CurExValue >= 168&&data.Activity_IsFinish != 2)
        {
            redState = 1;
        }

        if (RedTagEventCallback != null)
        {
            RedTagEventCallback(redState);
        }
    }
    #endregion
}
