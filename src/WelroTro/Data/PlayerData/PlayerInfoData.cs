/*
 * Holds the logged-in player's balances, props by ID and prize-tree counters. The Check methods
 * compare a balance with a cost and leave it unchanged. The add methods add the signed value they
 * are given, so a negative value lowers the balance.
 */
using System.Collections.Generic;

namespace WelroTro.Data.PlayerData
{
	public class PlayerInfoData
	{
		public int playerID;
		public float playerDiamonds;
		public float playerGolds;
		public Dictionary<int, int> playerItems = new Dictionary<int, int>();//道具ID, 数量

		public int sweepstakeGiveTime;//免费摇奖倒计时(秒)
		public int sweepstakenumber;//今日剩余兑换次数
		public int sweepstakeGivenumber;//剩余免费次数
		public int sweepstakeGivenumberMax;

		public GameUser SDKGameUser = new GameUser();

		public bool CheckPlayerDiamonds(float value)
		{
			return playerDiamonds >= value;
		}

		public bool CheckPlayerGolds(float value)
		{
			return playerGolds >= value;
		}

		public void addPlayerDiamonds(float value)
		{
			playerDiamonds += value;
		}

		public void addPlayerGolds(float value)
		{
			playerGolds += value;
		}
	}
}
