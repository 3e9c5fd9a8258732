using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets the player pick the pay channel; the pick goes to UpdateMonthlyUICallBack.
/// </summary>
public class PayChoose : MonoBehaviour
{
	public delegate void PayChooseCallBack(int type);
	public PayChooseCallBack UpdateMonthlyUICallBack;

	public Button Channel0;
	public Button Channel1;

	void Awake()
	{
		Channel0.onClick.AddListener(() => Choose(0));
		Channel1.onClick.AddListener(() => Choose(1));
	}

	public void Choose(int type)
	{
		Destroy(gameObject);
		AssetResources.instance.RemoveUseAsseteName("common/PayChoose");
		if (UpdateMonthlyUICallBack != null)
		{
			UpdateMonthlyUICallBack(type);
		}
	}
}
