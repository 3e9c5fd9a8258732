/// <summary>
/// Build and server settings.
/// </summary>
public static class LinesDefine
{
	public static bool IsCheatVersion = false;

	// 0 or 1: pay through that native channel; 2: let the player pick in the PayChoose panel.
	public static int IsPayChoose = 0;

	public static string PayEnvironment = "release";

	// The game server's address; each action's path is appended to it.
	public static string PhpServerUrl = "http://localhost/";
}
