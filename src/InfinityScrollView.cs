/*
 * Extends the scroll view so that each scroll bar update and each drag amount change also calls
 * one registered callback with the panel and transform.
 */
using UnityEngine;

public class InfinityScrollView : UIScrollView {
	public delegate void UpdatePositionFunc(UIPanel panel, Transform transform);

	private UpdatePositionFunc updatePosition;

	public override void UpdateScrollbars(bool recalculateBounds)
	{
		base.UpdateScrollbars(recalculateBounds);
		if (updatePosition != null)
			updatePosition(panel, transform);
	}

	public override void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		base.SetDragAmount(x, y, updateScrollbars);
		if (updatePosition != null)
			updatePosition(panel, transform);
	}

	public void SetUpdatePosition(UpdatePositionFunc updatePosition) {
		// Only one callback is held; each call replaces the previous one.
		this.updatePosition = updatePosition;
	}
}
