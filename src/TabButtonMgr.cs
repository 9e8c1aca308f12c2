/*
 * Keeps shop tabs and their panels in step: buttons[i], contents[i] and bg_names[i] all correspond
 * by index. Init numbers the buttons, initialises and hides every panel, then selects one tab.
 * Clicks are ignored until Init has finished.
 */
using UnityEngine;

public class TabButtonMgr : MonoBehaviour
{
	public TabButton[] buttons;
	public TabContents[] contents;
	public UISprite background;
	
	private TabButton selectButton;
	private bool isInitialization;
	
	/// <summary>
	/// Index 0 is upgrade, 1 is gold and 2 is cash; these must line up with the contents array.
	/// </summary>
	private readonly string[] bg_names = new string[]
	{
		"shop_popup_upgrade",
		"shop_popup_gold",
		"shop_popup_cash"
	};
	
	public void Init(int selectIndex = 0)
	{
		for(int i=0; i<buttons.Length; ++i)
		{
			buttons[i].buttonID = i;
			buttons[i].Deselect();
			contents[i].Init();
			contents[i].Disable ();
		}
		
		SelectItem(buttons[selectIndex]);
		isInitialization = true;
	}
	
	public void OnClickButton(TabButton button)
	{
		if(!isInitialization)
		{
			return;
		}
		
		// Clicking the tab that is already selected does nothing and plays no sound.
		if(button != selectButton)
		{
			SelectItem(button);
			AudioManager.Instance.Play(SoundList.Instance.FX_BTN_POPUP);
		}
	}
	
	public void SelectItem(int index)
	{
		SelectItem(buttons[index]);
	}
	
	private void SelectItem(TabButton button)
	{
		if(selectButton != null)
		{
			selectButton.Deselect();
			
			// A null panel slot is skipped, and the background is then left unchanged.
			if(contents[selectButton.buttonID] != null)
			{
				contents[selectButton.buttonID].Disable();
			}
		}
		
		selectButton = button;
		button.Select();
		
		if(contents[selectButton.buttonID] != null)
		{
			background.spriteName = bg_names[selectButton.buttonID];
			contents[selectButton.buttonID].Enable ();
		}		
	}
}
