// Stand-in for NGUI's UITable: lays its active children out in rows of columns (0: one column),
// each cell as large as the widget on that child, plus padding. Reposition does it at once,
// repositionNow on the next update; the table also lays out when it starts.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow = false;

	void Start () { Reposition(); }

	void Update ()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition ()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}

		int perRow = columns > 0 ? columns : 1;
		float y = 0f;
		for (int start = 0; start < list.Count; start += perRow)
		{
			float x = 0f, rowHeight = 0f;
			for (int i = start; i < start + perRow && i < list.Count; i++)
			{
				Transform t = list[i];
				UIWidget w = t.GetComponent<UIWidget>();
				float width = w != null ? w.width : 0f;
				float height = w != null ? w.height : 0f;
				t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
				x += width + padding.x * 2f;
				rowHeight = Mathf.Max(rowHeight, height);
			}
			y -= rowHeight + padding.y * 2f;
		}
	}
}
