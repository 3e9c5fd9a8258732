/*
 * Replaces whatever award display came before with a new AwardPanel under the given parent,
 * holding one Text for each award, such as "prop 7 x3". The single shared instance remembers only
 * the latest panel, so each call destroys the previous one first. An empty list still leaves an
 * empty panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the props just received, one row each, under the given parent.
/// </summary>
public class AwardManager
{
	private static AwardManager _instance = null;
	private GameObject awardPanel;

	public static AwardManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new AwardManager();
		}
		return _instance;
	}

	public void ShowAward(List<AwardData> awardList, Transform parent, int type)
	{
		if (awardPanel != null)
		{
			Object.Destroy(awardPanel);
		}
		awardPanel = new GameObject("AwardPanel");
		awardPanel.transform.SetParent(parent);
		for (int i = 0; i < awardList.Count; i++)
		{
			Text award = new GameObject("Award" + i).AddComponent<Text>();
			award.transform.SetParent(awardPanel.transform);
			award.text = "prop " + awardList[i].PropID + " x" + awardList[i].Count;
		}
	}
}
