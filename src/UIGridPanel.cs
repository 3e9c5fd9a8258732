using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertical list whose rows are copies of its row template.
/// </summary>
public class UIGridPanel : MonoBehaviour
{
	public GameObject ElementPrefab;
	public float ElementHeight = 100;

	private List<Transform> elements = new List<Transform>();

	public void CleanElement(bool isDestroy)
	{
		for (int i = 0; i < elements.Count; i++)
		{
			if (isDestroy)
			{
				Destroy(elements[i].gameObject);
			}
			else
			{
				elements[i].gameObject.SetActive(false);
			}
		}
		elements.Clear();
	}

	/// <summary>
	/// A new row below the last one.
	/// </summary>
	public Transform AddElementHeight(bool isShow)
	{
		GameObject element = Instantiate(ElementPrefab) as GameObject;
		element.name = ElementPrefab.name + elements.Count;
		element.transform.SetParent(transform);
		element.transform.localPosition = new Vector3(0, -ElementHeight * elements.Count, 0);
		element.SetActive(isShow);
		elements.Add(element.transform);
		return element.transform;
	}
}
