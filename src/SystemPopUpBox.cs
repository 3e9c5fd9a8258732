using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prompt box; it shows the last message under the canvas it was given.
/// </summary>
public class SystemPopUpBox
{
	private static SystemPopUpBox _instance = null;
	private Text prompt;

	public static SystemPopUpBox GetInstance()
	{
		if (_instance == null)
		{
			_instance = new SystemPopUpBox();
		}
		return _instance;
	}

	public void ShowPromptInfoBg(string message, string canvasName)
	{
		if (prompt == null)
		{
			prompt = new GameObject("SystemPopUpBox").AddComponent<Text>();
		}
		prompt.transform.SetParent(GameObject.Find(canvasName).transform);
		prompt.text = message;
	}
}
