using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data;

/// <summary>
/// One task row: the task, its reward, and a button to claim it.
/// </summary>
public class TaskItem : MonoBehaviour
{
	public Button btn;
	public Text TaskText;
	public Text StateText;
	public MyTaskData data;

	public void InitItemData(MyTaskData data)
	{
		this.data = data;
		TaskText.text = "task " + data.taskID + ": prop " + data.rewardID + " x" + data.rewardNum;
		StateText.text = data.CurStart == 2 ? "claim" : data.CurStart == 3 ? "claimed" : "unfinished";
	}

	public void OnFinishState()
	{
		StateText.text = "claimed";
	}
}
