/*
 * Runs a shake-the-tree draw. Each shake uses a free count if any remain; otherwise it uses an
 * exchange count and needs at least 50 diamonds in playerData. StartSweepStake picks the path,
 * ShakeByPhp posts the player ID to the luck-draw endpoint, and ShakeByPhpCallBack records any
 * reward before calling that path's success handler. The handler lowers the local counter, redraws
 * the buttons and digit images, and plays the one-shot shake animation. The animation's Complete
 * event returns the tree to idle and opens the reward popup when awardList holds a reward. The
 * counters live in PlayerInfo's playerData, which is shared with the rest of the game.
 */
using System.Collections.Generic;
using WelroTro.Data.Shop;
using WelroTro.HttpCommand;
using LitJson;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class ActivityShakeTreeSmallPanel : MonoBehaviour
{
    public Image bg;
    public Image numberimage;
    public Image numberimage2;

    public Text FreeNumText;
    public GameObject ColdDownTime;

    public Text FreeDescribeText;

    public Button Freebtn;
    public Button Changebtn;
    public Button DisEnablebtn;
    public Text btnText;
    public ActivityShakeTreeData data;
    public SkeletonAnimation skeleanimationTree;
    public SkeletonAnimation skeleanimationEffect;
    public GameObject rewardPrefab;
    UIGridPanel gridPanel;
    string _name;
    const string rewardName = "activity/ShakeRewardPrefabs";
    private List<AwardData> awardList = new List<AwardData>();
    void Awake()
    {
        
    }
    /// <summary>
    /// Releases both bundle names, including the reward one that Init registered.
    /// </summary>
    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(_name);
        AssetResources.instance.RemoveUseAsseteName(rewardName);
    }
    public void Init(ActivityShakeTreeData data)
    {
        this.data = data;

        _name = "activity/" + data.Activity_ImageFileName;
        // The reward popup's bundle is loaded now, so it is there when a draw completes.
        AssetResources.instance.AddAssetName(rewardName);
        AssetResources.instance.LoadAssetBundleByName(rewardName);
        ButtonUpdate();
        ShowExchangeCount();
        AnimNormal();
    }
    public void state()
    {
        ShowRewardPopup();
    }
    public void ShowRewardPopup()
    {
        // The bundle was loaded by Init; nothing here waits for it.
        GameObject rewardPrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(rewardName, string.Empty);
        GameObject rewardInstance = Instantiate(rewardPrefab) as GameObject;
        // The popup is parented under PlayerInfoUI/PlayerInfoUICanvas, 93 units below its centre.
        rewardInstance.transform.parent = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform;
        rewardInstance.transform.localPosition = new Vector3(0, -93, 0);
        rewardInstance.transform.localScale = new Vector3(1, 1, 1);
        // multiple and rewardNum come from the last successful luckDraw reply.
        rewardInstance.GetComponent<ShakeReward>().InitData(multiple, rewardNum);
    }
    void AnimNormal()
    {
        skeleanimationEffect.loop = true;
        skeleanimationTree.loop = true;
        skeleanimationEffect.AnimationName = "shu_stop_add";
        skeleanimationTree.AnimationName = "shu_stop";


        // The Complete handler is removed so that completions of the looping idle animation don't
        // open the popup again. AnimShake adds it back for the next shake.
        skeleanimationTree.state.Complete -= this.CompleteCallBack;
    }

    void AnimShake()
    {
        // Loop is off, so the shake plays once and raises Complete, which CompleteCallBack
        // handles.
        skeleanimationEffect.loop = false;
        skeleanimationTree.loop = false;
        skeleanimationEffect.AnimationName = "shu_Click_add";
        skeleanimationTree.AnimationName = "shu_Click";

        skeleanimationTree.state.Complete += this.CompleteCallBack;
    }

    /// <summary>
    /// Runs when the one-shot shake ends. The tree goes back to the idle loop first, which also
    /// unsubscribes this handler.
    /// </summary>
    public  void CompleteCallBack(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        AnimNormal();
        // awardList holds the last successful draw's reward; it is emptied once the popup is shown.
        if(awardList.Count>0)
        {
            ShowRewardPopup();
            awardList.Clear();
        }
        
    }
        /// <summary>
        /// Entry point for the shake button. All checks are made in StartSweepStake.
        /// </summary>
        public void ShakeTreeCallBack()
    {
        StartSweepStake();
    }
    public void ShakeTreeSuccessByFree(bool isSuccess)
    {
        if (!isSuccess)
        {
            // A refused or failed draw changes nothing; only the loading mask goes.
            NetLoading.GetInstance().EndLoading();
            return;
        }
       
        // Local free-shake timer restarts at 24 h = 86400 s, and the free count goes down as the
        // exchange path's count does.
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGiveTime = 24 * 3600;
        // Lowered by one unless already 0. For example, 1 becomes 0, and ButtonUpdate then shows
        // the exchange or gray button.
        if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumber!=0)
        {
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumber = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumber - 1;
        }
        NetLoading.GetInstance().EndLoading();

        // ButtonUpdate and ShowExchangeCount read the counters just changed, so they must come
        // after the decrement.
        ButtonUpdate();
        ShowExchangeCount();
        AnimShake();
    }
    public void ShakeTreeSuccessByExchange(bool isSuccess)
    {
        if (!isSuccess)
        {
            // A refused or failed draw changes nothing; only the loading mask goes.
            NetLoading.GetInstance().EndLoading();
            return;
        }
        // Only the exchange count drops here. This class never changes playerDiamonds.
        if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakenumber!=0)
        { 
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakenumber = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakenumber - 1;
        }
        NetLoading.GetInstance().EndLoading();

        ButtonUpdate();
        ShowExchangeCount();
        AnimShake();
    }
    public void StartSweepStake()
    {
        // Free draws come first. The 50-diamond check and the exchange count apply only once no
        // free draw is left. For example, with 0 free and 40 diamonds, the diamond prompt shows
        // even if exchanges remain.
        if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumber>0)
        {
            ShakeByPhp(ShakeTreeSuccessByFree);
            // The request is sent before the loading mask goes up. Each success handler ends the
            // mask on every path.
            NetLoading.GetInstance().ShowLoading();
        }
        else
        {
            
            if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds <50)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足请及时充值", "PlayerInfoUICanvas");

            }
            
            else if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakenumber>0)
            {
                ShakeByPhp(ShakeTreeSuccessByExchange);
                NetLoading.GetInstance().ShowLoading();
               
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("本日兑换次数已用光", "PlayerInfoUICanvas");
            }

        }
    }
    public void ShakeByPhp(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData FormData = new HttpFormData();
        FormData.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);



        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ShakeByPhpCallBack, gameEventCallBack,
            "PlayerLuckDrawAction/luckDraw/", FormData);
    }
    /// <summary>
    /// Multiplier and gold amount from the last reply that carried reward data. An empty reply
    /// leaves them unchanged.
    /// </summary>
    int multiple;
    int rewardNum;
    public void ShakeByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
 
            JsonData result_data = JsonMapper.ToObject(result);
            int status = (int)result_data["status"];

            if (status == 1)
            {
                JsonData data = result_data["data"];
                // An empty data object carries no reward: the tree shakes with no popup.
                if (data != null && data.Count > 0)
                {
                    // The reward is stored as gold (GoldPropID) with the returned amount, and
                    // CompleteCallBack shows it once the shake ends.
                    multiple = (int)data["multiple"];
                    rewardNum = (int)data["reward"];
                    awardList.Add(new AwardData(WelroTro.Data.PlayerData.PlayerInfo.GoldPropID, rewardNum));


                }
            }
            else
            {
                
                // A refusal is reported to the handler as a failure, and the server's info.message
                // is shown to the player.
                isSuccess = false;
                string request = (string)result_data["info"]["message"];

                SystemPopUpBox.GetInstance().ShowPromptInfoBg(request,"PlayerInfoUICanvas");
            }
           
        }
      

        // The callback gets false for a failed request or a refused draw.
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);

        }
    }
    /// <summary>
    /// Draws the exchange count with digit sprites named by number. For 10 or more, exchangeCount /
    /// 10 and exchangeCount % 10 give two images: 23 loads 2 and 3 with the second image at x 126,
    /// and 20 loads 2 and 0 with the second at x 130. Below 10, one image sits at x 108 and the
    /// second is hidden.
    /// </summary>
    public void ShowExchangeCount()
    {
        int exchangeCount = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakenumber;
        if (exchangeCount > 9)
        {
            numberimage.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + exchangeCount / 10);
            numberimage.SetNativeSize();
            numberimage2.gameObject.SetActive(true);
            numberimage2.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + exchangeCount % 10);
            numberimage2.SetNativeSize();
            if (exchangeCount % 10 == 0)
            {
                numberimage.transform.localPosition=new Vector3(89, 8, 0);
                numberimage2.transform.localPosition = new Vector3(130, 8, 0);
              

            }
            else
            {
                numberimage.transform.localPosition = new Vector3(89, 8, 0);
                numberimage2.transform.localPosition = new Vector3(126, 8, 0);
                
            }

        }
        else
        {
            numberimage.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + exchangeCount);
            numberimage.transform.localPosition = new Vector3(108, 8, 0);
            numberimage2.gameObject.SetActive(false);
            numberimage.SetNativeSize();
        }

    }
    /// <summary>
    /// Picks one of three states from the shared counters. With free draws left, it shows the free
    /// button and "left/max" text. With none free but exchanges left, it shows the exchange button
    /// and the cooldown object. With neither, it shows the disabled button and the description
    /// text.
    /// </summary>
    void ButtonUpdate()
    {

        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumber > 0)//有免费
        {
            ButtonFree();
            FreeNumText.gameObject.SetActive(true);
            FreeNumText.text = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumber + "/" + WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumberMax;
            ColdDownTime.SetActive(false);
            FreeDescribeText.gameObject.SetActive(false);
        }
        else if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGivenumber <= 0)//没有免费
        {
            if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakenumber > 0)//可以兑换
            {
                ButtonChange();
                FreeNumText.gameObject.SetActive(false);
                ColdDownTime.SetActive(true);
                FreeDescribeText.gameObject.SetActive(false);
            }
            else
            {

                ButtonGray();
                FreeNumText.gameObject.SetActive(false);
                ColdDownTime.SetActive(false);
                FreeDescribeText.gameObject.SetActive(true);
             

            }
        }
        
    }
    /// <summary>
    /// Exactly one of the three buttons is active at a time, and ButtonChange and ButtonGray follow
    /// the same pattern.
    /// </summary>
    void ButtonFree()
    {
        Freebtn.gameObject.SetActive(true);
        Changebtn.gameObject.SetActive(false);
        DisEnablebtn.gameObject.SetActive(false);
    }
    void ButtonChange()
    {
        Freebtn.gameObject.SetActive(false);
        Changebtn.gameObject.SetActive(true);
        DisEnablebtn.gameObject.SetActive(false);
    }
    void ButtonGray()
    {
            Freebtn.gameObject.SetActive(false);
        Changebtn.gameObject.SetActive(false);
        DisEnablebtn.gameObject.SetActive(true);
    }
}
