using UnityEngine;

/// <summary>
/// The mask shown while a request or a load is under way.
/// </summary>
public class NetLoading
{
	private static NetLoading _instance = null;
	private GameObject mask;

	public static NetLoading GetInstance()
	{
		if (_instance == null)
		{
			_instance = new NetLoading();
		}
		return _instance;
	}

	public void ShowLoading()
	{
		Mask().SetActive(true);
	}

	public void EndLoading()
	{
		Mask().SetActive(false);
	}

	private GameObject Mask()
	{
		if (mask == null)
		{
			mask = new GameObject("NetLoading");
		}
		return mask;
	}
}
