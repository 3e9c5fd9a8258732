using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The singletons and the engine's scene are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a newly logged-in player (a new id, so new state on the server).</summary>
public abstract class GameTest
{
    static int nextPlayerID = 100;

    protected GameTest()
    {
        Scene.Start();
        Scene.Login(nextPlayerID++);
        LinesDefine.PhpServerUrl = Scene.Server.Url;
        LinesDefine.IsCheatVersion = false;
        LinesDefine.IsPayChoose = 0;
        NativeManager.Instance.answerPaid = false;
        if (GameObject.Find("SystemPopUpBox") != null) GameObject.Find("SystemPopUpBox").GetComponent<Text>().text = null;
    }

    protected static string Prompt() => GameObject.Find("SystemPopUpBox")?.GetComponent<Text>().text;

    protected static void Click(Component button)
    {
        button.GetComponent<Button>().onClick.Invoke();
        Host.RunUntilIdle();
    }
}
