namespace WelroTro.Data.PlayerData
{
	/// <summary>
	/// The logged-in player.
	/// </summary>
	public class PlayerInfo
	{
		public const int GoldPropID = 1;
		public const int DiamondPropID = 2;

		public static PlayerInfo instance = new PlayerInfo();

		public PlayerInfoData playerData = new PlayerInfoData();

		/// <summary>
		/// Gold and diamond props go to the balances, others to the player's items.
		/// </summary>
		public void AddInfoDataByPropID(int propID, int count)
		{
			if (propID == GoldPropID)
			{
				playerData.addPlayerGolds(count);
			}
			else if (propID == DiamondPropID)
			{
				playerData.addPlayerDiamonds(count);
			}
			else
			{
				int had;
				playerData.playerItems.TryGetValue(propID, out had);
				playerData.playerItems[propID] = had + count;
			}
		}

		public void AddInfoDataByPropID(int[] propIDs, int[] counts)
		{
			for (int i = 0; i < propIDs.Length; i++)
			{
				AddInfoDataByPropID(propIDs[i], counts[i]);
			}
		}
	}
}
