/*
 * Shows a task activity: a background from an asset bundle, then the player's task list fetched
 * from the server. Task 100 fills the fixed first slot, and every other task gets a new row in the
 * grid. Pressing a row's button claims its reward. A successful claim sets the task's state to 3,
 * adds the reward to PlayerInfo, plays the award display and sends a red-dot state through
 * RedTagEventCallback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using WelroTro.Data;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityTaskSmallPanel : MonoBehaviour
{
	private Image bg;
	private Button btn;
    private Text btnText;
    public ActivityTaskData data;

    
    string _name;
    public delegate void ActivityRedTagEvent(int state);
    public ActivityRedTagEvent RedTagEventCallback;

    TaskFristItem fristItem;
    UIGridPanel TaskGrid;

    public Transform FristTaskPrefab;
  
    void Awake()
	{
		// Needs a child named BGImage and a TaskFristItem somewhere below. fristItem is the fixed
		// slot for task 100.
		bg = transform.FindChild ("BGImage").GetComponent<Image>();
        fristItem = GetComponentInChildren<TaskFristItem>();
        bg.gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(_name);
    }
    public void Init(ActivityTaskData data)
    {
        this.data = data;

        bg.sprite = WelroTro.WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");

        StartCoroutine(LoadSpriteAndShow());
        // ShowLoading follows StartCoroutine, and InitTaskData ends the mask when the task list
        // reply arrives.
        NetLoading.GetInstance().ShowLoading();
	}
    
    private IEnumerator LoadSpriteAndShow()
    {
        _name = "activity/" + data.Activity_ImageFileName;
        AssetResources.instance.AddAssetName(_name);
        AssetResources.instance.LoadAssetBundleByName(_name);

        while (!AssetResources.instance.IsRequestDone(_name))
        {
            yield return 0;
        }

        if (bg != null)
        {
            bg.sprite = WelroTro.WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            bg.gameObject.SetActive(true);
        }

        // The grid is looked up only after the wait, just before the list request whose reply
        // builds into it.
        TaskGrid = GetComponentInChildren<UIGridPanel>();

        LinesGameHttpByPhp.GetInstance().GetTaskListByPhp(InitTaskData);
    }

    private void InitTaskData(bool isSuccess)
    {
        // isSuccess is not checked: the mask ends and the list is built from whatever TaskDataList
        // holds.
        NetLoading.GetInstance().EndLoading();

        ShowTaskDataByVertical();
    }
  public void ShowTaskDataByVertical()
    {
        MyTaskData task;

        Transform taskItemTran = null;
        TaskGrid.CleanElement(true);
        for (int i = 0; i < TaskDataList.GetInstance().MyTaskList.Count; i++)
        {

            task = TaskDataList.GetInstance().MyTaskList[i];
            if (task.taskID == 100)
            {
                fristItem.InitItemData(task);
                // The first slot is reused, so its listener from an earlier build is removed first.
                fristItem.btn.onClick.RemoveAllListeners();
                fristItem.btn.onClick.AddListener(() =>
                {
                    FristTaskFinish(fristItem);
                });
                continue;
            }
            taskItemTran = TaskGrid.AddElementHeight(true);

            // item is declared inside the loop, so each listener captures its own row.
            TaskItem item = taskItemTran.GetComponent<TaskItem>();

            item.InitItemData(task);

            item.btn.onClick.AddListener(() =>
            {
                TaskFinish(item);
            });
          
        }
       
    }



    private void TaskFinish(TaskItem item)
    {
        // Only a claimable task (2) is sent.
        if(item.data.CurStart != 2)
        {
            return;
        }
        // tmpItem tracks one claim at a time, so the reply is applied to whichever item was sent
        // last.
        tmpItem = item;
        if (item.data.taskID == 0)
        {
            LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(TaskFinishSuccess,  item.data.taskID,2);
        }
        else
        {
            LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(TaskFinishSuccess, item.data.taskID, 1);
        }
        
        NetLoading.GetInstance().ShowLoading();
    }

    TaskItem tmpItem;
    /// <summary>
    /// The same one-pending rule applies to the first slot.
    /// </summary>
    TaskFristItem fristTmpItem;
    private void TaskFinishSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if(isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
            tmpItem.OnFinishState();
            // State 3 keeps the task out of TaskFinish, which sends only state 2, and out of the
            // red-dot check.
            tmpItem.data.CurStart = 3;
            // The reward is added locally as well as shown, and AwardManager displays it under
            // CanvasMainMap.
            PlayerInfo.instance.AddInfoDataByPropID(tmpItem.data.rewardID, tmpItem.data.rewardNum);

            List<AwardData> awardList = new List<AwardData>();
            awardList.Add(new AwardData(tmpItem.data.rewardID, tmpItem.data.rewardNum));

            AwardManager.GetInstance().ShowAward(awardList, GameObject.Find("CanvasMainMap").transform, 0);
            CheckReadTest();
        }
    }


    /// <summary>
    /// The first slot is sent without a state check and always with 2 as the last argument.
    /// </summary>
    private void FristTaskFinish(TaskFristItem item)
    {
        fristTmpItem = item;
        LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(FristTaskFinishSuccess, item.data.taskID, 2);
        NetLoading.GetInstance().ShowLoading();
    }

    private void FristTaskFinishSuccess(bool isSuccess)
    {
        // On failure only the mask ends, and the item keeps its state.
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
            fristTmpItem.OnFinishState();
            fristTmpItem.data.CurStart = 3;
            PlayerInfo.instance.AddInfoDataByPropID(fristTmpItem.data.rewardID, fristTmpItem.data.rewardNum);

            List<AwardData> awardList = new List<AwardData>();
            awardList.Add(new AwardData(fristTmpItem.data.rewardID, fristTmpItem.data.rewardNum));

            AwardManager.GetInstance().ShowAward(awardList, GameObject.Find("CanvasMainMap").transform, 0);
            CheckReadTest();
        }
    }

    private void CheckReadTest()
    {
        // Gives 1 if any task is still claimable (state 2), else 2. For example, states 3, 2, 1
        // give 1 at the second task.
        int redState = 2;
        MyTaskData myTask = null;
        for (int i = 0; i < TaskDataList.GetInstance().MyTaskList.Count; i++)
        {
            myTask = TaskDataList.GetInstance().MyTaskList[i];
            if (myTask.CurStart == 2)
            {
                redState =  1;
                break;
            }
        }

        if (RedTagEventCallback != null)
        {
            RedTagEventCallback(redState);
        }
    }

}
