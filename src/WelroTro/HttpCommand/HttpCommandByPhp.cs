/*
 * Posts a form to the PHP server on a coroutine. HttpCommandByPHP appends the action to
 * LinesDefine.PhpServerUrl and starts Post on the shared WelrotroEngineOld. Post checks once per
 * frame until the request is done, then calls phpCallBack with success meaning no error, along
 * with the reply text and the game callback, which phpCallBack is handed to report the final
 * result.
 */
using System.Collections;
using UnityEngine;

namespace WelroTro.HttpCommand
{
	public delegate void CommandDelegateGameCallBack(bool isSuccess);

	public delegate void CommandDelegatePhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack);

	public class HttpCommandByPhp
	{
		/// <summary>
		/// Posts the form to the server's action and hands the reply to phpCallBack on a later frame.
		/// </summary>
		public void HttpCommandByPHP(CommandDelegatePhpCallBack phpCallBack, CommandDelegateGameCallBack gameEventCallBack, string action, HttpFormData form)
		{
			WelrotroEngineOld.instancer.StartCoroutine(Post(phpCallBack, gameEventCallBack, LinesDefine.PhpServerUrl + action, form));
		}

		private IEnumerator Post(CommandDelegatePhpCallBack phpCallBack, CommandDelegateGameCallBack gameEventCallBack, string url, HttpFormData form)
		{
			WWW www = new WWW(url, form);
			while (!www.isDone)
			{
				yield return 0;
			}
			if (www.error != null)
			{
				Debug.Log("HttpCommandByPHP " + url + " : " + www.error);
			}
			phpCallBack(www.error == null, www.text, gameEventCallBack);
		}
	}
}
