/*
 * Shows a long vertical list with a small pool of row objects: rows sit at index times the row
 * pitch downward, and on each scroll update only rows inside the panel's clip area hold a pooled
 * object. The constructor registers UpdatePosition on the scroll view and places the first and
 * last rows, which are never released. Row objects must be ScrollViewItem components, since they
 * are cast to it to set index, data and position. activeCheckList and viewList record which
 * indices currently hold a row.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollViewPooling<T, U> where T : class {
	private ObjectPool<T> itemPool;
	private Vector2 itemSize; // SET BY PREFAB
	private Vector2 itemPadding; // SET BY GRID'S INSPECTOR
	private Vector2 itemTermSize; // ITEM LOCAL POSITION CALCURATED BY (ITEM SIZE + ITEM PADDING)

	private Dictionary<int, T> viewList;
	private bool[] activeCheckList;
	private List<U> itemDataList;
	private int maxIndex;

	// INIT FUNC
	public ScrollViewPooling(InfinityScrollView scrollView, List<U> itemDataList, ObjectPool<T>.CreateFunc makeFunc, Vector2 itemTermSize) {
		this.itemDataList = itemDataList;
		this.itemTermSize = itemTermSize;
		// Fixed here along with the flag array, so the data list's length must not change
		// afterwards.
		this.maxIndex = itemDataList.Count - 1;
		viewList = new Dictionary<int, T>();

		// ITEM LIST CHECK(IF UPDATE POSITION THEN CHECK THIS FOR (ADD OR DELETE) VIEW ITEMs)
		activeCheckList = new bool[itemDataList.Count];
		for (int i = 0; i < itemDataList.Count; i++) {
			activeCheckList[i] = false;
		}

		// OBJECT POOLING SETTING
		Vector2 screenSize = scrollView.GetComponent<UIPanel>().GetViewSize();
		// Pool size is the rows that fit the view plus five spare.
		int visibleItemCount = Mathf.CeilToInt(screenSize.y / itemTermSize.y);
		itemPool = new ObjectPool<T>((short)(visibleItemCount+5), makeFunc);

		scrollView.SetUpdatePosition(UpdatePosition);

		// For an empty list both calls add nothing; for a one-row list the second call is skipped
		// as already active.
		AddItem(0);
		AddItem(maxIndex);
	}

	// UPDATE
	private void UpdatePosition(UIPanel panel, Transform trans) {
		Vector2 clipOffset = panel.clipOffset;
		Vector2 screenSize = panel.GetViewSize();

		// Visible area in the panel's coordinates; bot has the larger y, so it maps to the smaller
		// index. E.g. pitch 100, height 500, offset y -1020: bot y -770 gives index 8 and top y
		// -1270 gives 13, so rows 8 to 13 are shown and rows 1 to 7 and 14 up to maxIndex - 1 are
		// released.
		Vector2 top = clipOffset - (screenSize / 2);
		Vector2 bot = clipOffset + (screenSize / 2);

		int bottomIndex = GetItemIndex(bot);
		int topIndex = GetItemIndex(top);

		for (int i = 1; i < bottomIndex; i++) {
			if (activeCheckList[i])
				DeleteItem(i);
		}

		for (int i = topIndex + 1; i < maxIndex; i++) {
			if (activeCheckList[i])
				DeleteItem(i);
		}

		// AddItem skips indices outside the list and rows already shown.
		for (int i = bottomIndex; i <= topIndex; i++) {
			AddItem(i);
		}
	}

	private void DeleteItem(int itemIndex) {
		// Row 0 and the last row are never released.
		if (itemIndex < 1 || itemIndex >= maxIndex)
			return;

		activeCheckList[itemIndex] = false;

		if (viewList.ContainsKey(itemIndex)) {
			T viewObj = viewList[itemIndex];
			viewList.Remove(itemIndex);

			ScrollViewItem viewItem = viewObj as ScrollViewItem;
			// Hidden before returning to the pool; AddItem activates it again on reuse.
			viewItem.gameObject.SetActive(false);

			itemPool.Push(viewObj);
		}
	}

	private void AddItem(int itemIndex) {
		if (itemIndex < 0 || itemDataList.Count <= itemIndex || activeCheckList[itemIndex])
			return;

		U itemData = itemDataList[itemIndex];

		T itemObj = itemPool.Pop();

		ScrollViewItem viewItem = itemObj as ScrollViewItem;
		viewItem.Index = itemIndex;
		viewItem.SetData(itemData);
		viewItem.transform.localPosition = GetItemLocalPosition(itemIndex);
		viewItem.gameObject.SetActive(true);

		viewList.Add(itemIndex, itemObj);
		activeCheckList[itemIndex] = true;
	}

	public bool IsActiveList(int itemIndex) {
		// Throws for an index outside the list.
		return activeCheckList[itemIndex];
	}

	public T GetViewItem(int itemIndex) {
		if(IsActiveList(itemIndex)) {
			return viewList[itemIndex];
		}
		return default(T);
	}

	// CALCULATE FUNC
	private Vector3 GetItemLocalPosition(int itemIndex) {
		return itemTermSize.y * itemIndex * Vector3.down;
	}

	private int GetItemIndex(Vector3 localPosition) {
		// Inverse of GetItemLocalPosition, rounded to the nearest row.
		return Mathf.RoundToInt(-localPosition.y / itemTermSize.y);
	}
}
