using UnityEngine;

namespace WelroTro
{
	/// <summary>
	/// Runs coroutines for plain classes; made on first use.
	/// </summary>
	public class WelrotroEngineOld : MonoBehaviour
	{
		private static WelrotroEngineOld _instancer = null;

		public static WelrotroEngineOld instancer
		{
			get
			{
				if (_instancer == null)
				{
					_instancer = new GameObject("WelrotroEngineOld").AddComponent<WelrotroEngineOld>();
				}
				return _instancer;
			}
		}
	}
}
