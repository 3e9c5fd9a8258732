using UnityEngine;

namespace WelroTro.HttpCommand
{
	/// <summary>
	/// The fields of a request to the PHP server.
	/// </summary>
	public class HttpFormData : WWWForm
	{
	}
}
