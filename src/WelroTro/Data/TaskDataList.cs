using System.Collections.Generic;

namespace WelroTro.Data
{
	/// <summary>
	/// The player's tasks as the server last listed them.
	/// </summary>
	public class TaskDataList
	{
		public List<MyTaskData> MyTaskList = new List<MyTaskData>();

		private static TaskDataList _instance = null;

		public static TaskDataList GetInstance()
		{
			if (_instance == null)
			{
				_instance = new TaskDataList();
			}
			return _instance;
		}
	}
}
