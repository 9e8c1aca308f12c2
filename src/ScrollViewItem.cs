/*
 * Base for pooled list rows: the pool sets Index and passes row data to SetData, which does
 * nothing here.
 */
using UnityEngine;

[RequireComponent(typeof(UIDragScrollView))]
public class ScrollViewItem : MonoBehaviour {
	public int Index;

	// virtual func
	public virtual void SetData<T>(T data) {;}
}
