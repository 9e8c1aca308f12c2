// Stand-in for NGUI's clipped lists: UIPanel (the clip region), UIScrollView (vertical lists, the
// only kind the game has) and UIDragScrollView. Scrolling moves the scroll view's object and its
// panel's clip offset in opposite directions, so the clip region stays put and the content moves.
using UnityEngine;

public class UIPanel : UIRect
{
	// Centre (x, y) and size (z, w) of the clip region, in this object's space.
	public Vector4 baseClipRegion;
	[SerializeField] Vector2 mClipOffset;
	// Called whenever the clip offset moves (the scroll view redraws its bars and pooled rows).
	[System.NonSerialized] public System.Action<UIPanel> onClipMove;

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}
	[SerializeField] float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Vector2 GetViewSize()
	{
		return new Vector2(baseClipRegion.z, baseClipRegion.w);
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	const float ScrollWheelFactor = 0.25f;   // of the view's height per wheel step
	public UIProgressBar verticalScrollBar;
	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
				mPanel.onClipMove = OnClipMove;
			}
			return mPanel;
		}
	}

	void OnClipMove(UIPanel movedPanel)
	{
		UpdateScrollbars(false);
	}

	// Mouse wheel: moves the list when it is longer than the view, then keeps it within its ends.
	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		float top, bottom;
		if (!GetLimits(out top, out bottom) || top <= bottom) return;
		MoveRelative(new Vector3(0f, -delta * ScrollWheelFactor * panel.GetViewSize().y, 0f));
		float cy = ClipCenterY();
		float limited = Mathf.Clamp(cy, bottom, top);
		if (limited != cy) MoveRelative(new Vector3(0f, cy - limited, 0f));
	}

	// y = 0 shows the top of the content, y = 1 its bottom (x is unused: vertical lists only).
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		float top, bottom;
		if (!GetLimits(out top, out bottom)) return;
		float oy = Mathf.Lerp(top, bottom, y);
		float cy = ClipCenterY();
		Vector3 pos = transform.localPosition;
		pos.y += cy - oy;
		transform.localPosition = pos;
		panel.clipOffset = new Vector2(panel.clipOffset.x, oy - panel.baseClipRegion.y);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	// Sets the scroll bar to where the view is (0 top, 1 bottom).
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		float top, bottom;
		if (verticalScrollBar == null || !GetLimits(out top, out bottom)) return;
		verticalScrollBar.value = top > bottom ? (top - ClipCenterY()) / (top - bottom) : 0f;
	}

	void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
	}

	float ClipCenterY()
	{
		return panel.baseClipRegion.y + panel.clipOffset.y;
	}

	// Where the clip centre sits when the view shows the top and the bottom of the content.
	bool GetLimits(out float top, out float bottom)
	{
		float min, max;
		top = bottom = 0f;
		if (!GetBounds(out min, out max)) return false;
		float hy = panel.GetViewSize().y * 0.5f;
		top = max - hy;
		bottom = min + hy;
		return true;
	}

	// Vertical extent of the active widgets below this object, in its space (centre pivots).
	bool GetBounds(out float min, out float max)
	{
		min = float.MaxValue;
		max = float.MinValue;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled) continue;
			float lo = -w.height * 0.5f, hi = w.height * 0.5f;
			for (Transform t = w.transform; t != transform; t = t.parent)
			{
				lo = t.localPosition.y + t.localScale.y * lo;
				hi = t.localPosition.y + t.localScale.y * hi;
			}
			min = Mathf.Min(min, Mathf.Min(lo, hi));
			max = Mathf.Max(max, Mathf.Max(lo, hi));
		}
		return min < max;
	}
}

// Marks an item as part of a scroll view's content (NGUI forwards drags over it to the view).
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
