// Stand-in for NGUI's UIGrid, which the scenes' lists hold: it lays its active children out in a row
// (or a column), a cell apart, in the order of their names, and keeps them in that order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200;
	public float cellHeight = 200;

	void LateUpdate()
	{
		List<Transform> items = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf) items.Add(child);
		}
		items.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < items.Count; i++)
		{
			items[i].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(i * cellWidth, 0, 0) : new Vector3(0, -i * cellHeight, 0);
			items[i].SetSiblingIndex(i);
		}
	}
}
