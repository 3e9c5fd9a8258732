/*
 * Builds each request's form, starting with the player's ID, and posts it through HttpCommandByPhp
 * to a fixed action path. The three shop requests differ only in their path and share the shopID
 * and count fields; the card purchase and the task claim add a type field. Every reply except the
 * task list goes through StatusByPHPCallBack. A task-list reply with status 1 also replaces
 * TaskDataList's list before the game callback runs.
 */
using System.Collections.Generic;
using LitJson;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand
{
	/// <summary>
	/// The game's requests that are not a panel's own; each calls back with whether the server
	/// answered status 1.
	/// </summary>
	public class LinesGameHttpByPhp
	{
		private static LinesGameHttpByPhp _instance = null;

		public static LinesGameHttpByPhp GetInstance()
		{
			if (_instance == null)
			{
				_instance = new LinesGameHttpByPhp();
			}
			return _instance;
		}

		public void BuyShopByPHP(CommandDelegateGameCallBack gameEventCallBack, int shopID, int count)
		{
			ShopByPHP(gameEventCallBack, "PlayerShopAction/buyShop/", shopID, count);
		}

		public void CheatShopByPHP(CommandDelegateGameCallBack gameEventCallBack, int shopID, int count)
		{
			ShopByPHP(gameEventCallBack, "PlayerShopAction/cheatShop/", shopID, count);
		}

		public void openAllRoleByPHP(CommandDelegateGameCallBack gameEventCallBack, int shopID, int count)
		{
			ShopByPHP(gameEventCallBack, "PlayerShopAction/openAllRole/", shopID, count);
		}

		public void BuyCardByPHP(CommandDelegateGameCallBack gameEventCallBack, int type)
		{
			HttpFormData FormData = PlayerForm();
			FormData.AddField("type", type);
			new HttpCommandByPhp().HttpCommandByPHP(StatusByPHPCallBack, gameEventCallBack, "PlayerShopAction/buyCard/", FormData);
		}

		public void GetTaskListByPhp(CommandDelegateGameCallBack gameEventCallBack)
		{
			new HttpCommandByPhp().HttpCommandByPHP(GetTaskListByPhpCallBack, gameEventCallBack, "PlayerTaskAction/getTaskList/", PlayerForm());
		}

		public void ReceiveTaskByPhp(CommandDelegateGameCallBack gameEventCallBack, int taskID, int type)
		{
			HttpFormData FormData = PlayerForm();
			FormData.AddField("taskID", taskID);
			FormData.AddField("type", type);
			new HttpCommandByPhp().HttpCommandByPHP(StatusByPHPCallBack, gameEventCallBack, "PlayerTaskAction/receiveTask/", FormData);
		}

		private void ShopByPHP(CommandDelegateGameCallBack gameEventCallBack, string action, int shopID, int count)
		{
			HttpFormData FormData = PlayerForm();
			FormData.AddField("shopID", shopID);
			FormData.AddField("count", count);
			new HttpCommandByPhp().HttpCommandByPHP(StatusByPHPCallBack, gameEventCallBack, action, FormData);
		}

		/// <summary>
		/// The player's ID is read when each request is built, so every request carries the ID of
		/// whoever is logged in at that moment.
		/// </summary>
		private HttpFormData PlayerForm()
		{
			HttpFormData FormData = new HttpFormData();
			FormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
			return FormData;
		}

		private void StatusByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
		{
			// A failed request reports false without any parsing, because && stops before
			// JsonMapper is called. On success the reply must be JSON with an integer status; for
			// example, {"status":0} reports false.
			gameEventCallBack(isSuccess && (int)JsonMapper.ToObject(result)["status"] == 1);
		}

		private void GetTaskListByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
		{
			if (isSuccess)
			{
				JsonData result_data = JsonMapper.ToObject(result);
				isSuccess = (int)result_data["status"] == 1;
				if (isSuccess)
				{
					// The data array is turned back into JSON and mapped onto MyTaskData by field
					// name, and the result replaces the whole list instead of merging into it.
					TaskDataList.GetInstance().MyTaskList = JsonMapper.ToObject<List<MyTaskData>>(result_data["data"].ToJson());
				}
			}
			gameEventCallBack(isSuccess);
		}
	}
}
