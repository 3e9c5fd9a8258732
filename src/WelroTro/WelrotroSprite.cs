using UnityEngine;

namespace WelroTro
{
	public static class WelrotroSprite
	{
		/// <summary>
		/// The sprite of that name in the atlas folder.
		/// </summary>
		public static Sprite LoadSprite(string fileName, string atlasName)
		{
			return Resources.Load<Sprite>(atlasName + "/" + fileName);
		}
	}
}
