/*
 * Collects a phone number entered twice and submits it for the owning recharge panel. Submit
 * checks that both fields are 11 characters, then posts playerID, mobile and verifyMobile. On a
 * status 1 reply, Succeed destroys the form and switches activel to its submitted view. Any other
 * status clears both fields and shows an error prompt.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using LitJson;

using UnityEngine.EventSystems;

using WelroTro.Data.Shop;
public class ActivityRechargeSmallPanelPrefabs : MonoBehaviour
{
    public Text Photo1;
    public Text Photo2;
    [HideInInspector]
    public string Phototext1;
    public string Phototext2;
    public Text Tips;
    [HideInInspector]
    public ActivityRechargeSmallPanel activel;
    void Start()
    {
        NetLoading.GetInstance().EndLoading();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 发送号码
    public void Submit()
    {

        Phototext1 = Photo1.text;
        Phototext2 = Photo2.text;
        // Both texts must be exactly 11 characters. A 10-character entry shows the red tip and
        // sends nothing.
        if (Phototext1.Length == 11 && Phototext2.Length == 11)
        {
            RechargeNumberByPHP(SignCallBack);


            NetLoading.GetInstance().ShowLoading();
        }
        else
        {
            Tips.text = "<color=#f12103>请输入11位数字</color>";
        }
        
    }
    public void RechargeNumberByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData FormData = new HttpFormData();
        FormData.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);



        FormData.AddField("mobile",Phototext1);
        FormData.AddField("verifyMobile", Phototext2);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(RechargeNumberyByPHPCallBack, gameEventCallBack,
            "PlayerActivityUserAction/addActivityUser/", FormData);
    }
    private void SignCallBack(bool isSuc)
    {
		
    }
    public void RechargeNumberyByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
			Debug.Log ("RechargeNumberyByPHPCallBack ===" + result);
			JsonData result_data = JsonMapper.ToObject(result);
			int status = (int)result_data["status"];

			if(status == 1)
			{
                Succeed();
              
            }
			else
			{
				
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("输入错误，请输入正确的手机号码", "PlayerInfoUICanvas");
                // Both fields are emptied so the number has to be typed again.
                Photo1.text = null;
                Photo2.text = null;
            }
        }
        // Loading ends for every reply, including a failed request, which shows nothing else.
        NetLoading.GetInstance().EndLoading();
    }

    
    public  void Succeed()
    {
        // Destroy takes effect at the end of the frame, so the lines after it still run and reach
        // activel.
        DestiryThis();
        activel.typle = 2;
        activel.UIChange();
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已经成功提交,请静候佳音", "PlayerInfoUICanvas");
    }

    public void DestiryThis()
    {
        Destroy(gameObject);
        AssetResources.instance.RemoveUseAsseteName("activity/ActivityRechargeSmallPanelPrefabs");
    }
    #endregion
}
