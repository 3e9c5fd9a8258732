using System.IO;
using UnityEngine;

namespace WelroTro
{
	/// <summary>
	/// Reads the data tables shipped in the streaming assets folder.
	/// </summary>
	public class WelrotroCSVFile
	{
		private static WelrotroCSVFile _instance = null;

		public static WelrotroCSVFile GetInstance()
		{
			if (_instance == null)
			{
				_instance = new WelrotroCSVFile();
			}
			return _instance;
		}

		/// <summary>
		/// The text of the data file, or string.Empty when it is missing.
		/// </summary>
		public string LoadFile(string fileName)
		{
			string path = Path.Combine(Application.streamingAssetsPath, fileName);
			return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
		}
	}
}
