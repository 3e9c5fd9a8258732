using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads asset bundles by name and unloads each once nothing uses it any more.
/// </summary>
public class AssetResources
{
	public static AssetResources instance = new AssetResources();

	private Dictionary<string, int> useCounts = new Dictionary<string, int>();
	private Dictionary<string, AssetBundleCreateRequest> requests = new Dictionary<string, AssetBundleCreateRequest>();

	public void AddAssetName(string assetName)
	{
		int count;
		useCounts.TryGetValue(assetName, out count);
		useCounts[assetName] = count + 1;
	}

	public void LoadAssetBundleByName(string assetName)
	{
		if (!requests.ContainsKey(assetName))
		{
			requests[assetName] = AssetBundle.LoadFromFileAsync(assetName);
		}
	}

	public bool IsRequestDone(string assetName)
	{
		return requests.ContainsKey(assetName) && requests[assetName].isDone;
	}

	public T GetContentsByMainAssete<T>(string assetName, string mainAssetName = "") where T : Object
	{
		AssetBundle bundle = requests[assetName].assetBundle;
		return bundle == null ? null : bundle.LoadAsset<T>(mainAssetName);
	}

	/// <summary>
	/// One use fewer; at none the bundle is unloaded. An unknown name is ignored.
	/// </summary>
	public void RemoveUseAsseteName(string assetName)
	{
		int count;
		if (assetName == null || !useCounts.TryGetValue(assetName, out count))
		{
			return;
		}
		useCounts[assetName] = count - 1;
		if (count > 1)
		{
			return;
		}
		useCounts.Remove(assetName);
		AssetBundleCreateRequest request;
		if (requests.TryGetValue(assetName, out request) && request.assetBundle != null)
		{
			request.assetBundle.Unload(false);
		}
		requests.Remove(assetName);
	}
}
