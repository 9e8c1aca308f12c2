// Stand-in for NGUI's UIGrid: lays its active children out in one row or column of cells, in
// hierarchy order, from the top left.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// Repositions once when enabled (as NGUI does on its next update), then switches itself off.
	void Update()
	{
		Reposition();
		enabled = false;
	}

	// One row (Horizontal) or one column (Vertical) of the active children.
	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * n, 0f, child.localPosition.z)
				: new Vector3(0f, -cellHeight * n, child.localPosition.z);
			n++;
		}
	}
}
