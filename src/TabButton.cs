/*
 * Marks a tab as selected by scaling its icon to 1.1 and restores it on deselect; TabButtonMgr
 * assigns buttonID.
 */
using UnityEngine;

public class TabButton : MonoBehaviour
{
	public int buttonID;
	public UISprite iconImg;
	
	public void Select()
	{
		iconImg.transform.localScale = Vector3.one * 1.1f;
	}

	public void Deselect()
	{
		iconImg.transform.localScale = Vector3.one;
	}
}
