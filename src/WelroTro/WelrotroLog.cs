/*
 * Passes debug messages unchanged to Unity's Debug.Log.
 */
namespace WelroTro
{
	public static class WelrotroLog
	{
		public static void Debug(string message)
		{
			UnityEngine.Debug.Log(message);
		}
	}
}
