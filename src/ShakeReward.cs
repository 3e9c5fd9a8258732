using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize tree's reward popup.
/// </summary>
public class ShakeReward : MonoBehaviour
{
	public Text MultipleText;
	public Text RewardText;

	public void InitData(int multiple, int reward)
	{
		MultipleText.text = "x" + multiple;
		RewardText.text = reward.ToString();
	}
}
