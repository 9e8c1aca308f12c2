/*
 * Runs the booster items shown before a stage. Init labels each slot from the item table, SetStage
 * prices the slots for a stage and drops selections the user can no longer afford, and the click
 * handlers write each toggle into GameData.inGameData.lastUseItem. The gold shown is the user's
 * gold minus the summed cost of the selected items, and that sum reads as zero while the panel is
 * hidden.
 */
using UnityEngine;

public class BoosterItemMgr : MonoBehaviour 
{
	public BoosterItemUI[] items;
	public UILabel itemContentLabel;
	public LargeCountingLabel goldLabel;
	public ConfirmPopup confirmPopup;
	public UISprite contentBG;
	
	private int totalGold;
	
	public void Init()
	{
		confirmPopup.Init();
		GameData.ItemData[] itemDatas = GameData.itemInfo.list;
		totalGold = 0;
		
		for(int i=0; i<itemDatas.Length;i++)
		{
			BoosterItemUI item = items[i];
			item.Index = i;
			item.ItemType = itemDatas[i].itemType;
			// Description keys are consecutive, so slot i reads the key Item_01 plus i.
			item.Content = StrMgr.GetStr((int)StrMgr.BoosterItemKey.Item_01 + i);
		}
	}
	
	public void OnClickItem(BoosterItemUI boosterItem)
	{
		itemContentLabel.text = boosterItem.Content;
		
		if(boosterItem.ToggleButton())
		{
			GameData.inGameData.lastUseItem[boosterItem.Index] = true;
		}
		else
		{
			GameData.inGameData.lastUseItem[boosterItem.Index] = false;
		}
		
		UpdateGoldLabel();
	}
	
	/// <summary>
	/// Same toggle as OnClickItem but without refreshing the gold, for cases where items cost
	/// nothing.
	/// </summary>
	public void OnClickItemFree(BoosterItemUI boosterItem)
	{
		itemContentLabel.text = boosterItem.Content;
		
		if(boosterItem.ToggleButton())
		{
			GameData.inGameData.lastUseItem[boosterItem.Index] = true;
		}
		else
		{
			GameData.inGameData.lastUseItem[boosterItem.Index] = false;
		}
	}
	
	public void SetStage(int stageNumber)
	{	
		// Earlier slots keep their selection first: with 500 gold and two selected items costing
		// 300 each, the first stays selected and the second is deselected.
		LargeInt remainGold = GameData.user.gold;
		for(int i=0; i<items.Length; i++)
		{
			items[i].Cost = GameData.itemInfo.GetItemCost(i, stageNumber);
			
			if(items[i].IsSelect)
			{
				if(items[i].Cost > remainGold)
				{
					items[i].IsSelect = false;
					GameData.inGameData.lastUseItem[i] = false;
				}
				else
				{
					remainGold = remainGold - items[i].Cost;
					GameData.inGameData.lastUseItem[i] = true;
				}
			}
		}
		UpdateGoldLabel();
		
		// Stages below 5 have no boosters, and Disable also clears in-game item use.
		if(stageNumber < 5)
		{
			Disable();
		}
		else
		{
			Enable();
		}
	}
	
	private void Disable()
	{
		GameData.inGameData.DisableItem();
		this.gameObject.SetActive(false);
		UpdateGoldLabel();
	}
	
	private void Enable()
	{
		this.gameObject.SetActive(true);
		UpdateGoldLabel();
	}
	
	private void UpdateGoldLabel()
	{
		goldLabel.Number = GameData.user.gold - GetTotalGold();
		
		foreach(BoosterItemUI item in items)
		{
			// Selected items keep their colour; only unselected ones are checked against the
			// remaining gold.
			if(!item.IsSelect)
				item.IsUseable = (item.Cost <= goldLabel.Number);
		}
	}
	
	public int GetTotalGold()
	{
		if(this.gameObject.activeSelf)
		{
			totalGold = 0;
			foreach(BoosterItemUI item in items)
			{
				if(item.IsSelect)
					totalGold += item.Cost;
			}
			return totalGold;	
		}
		return 0;
	}
	
	public void HighlightContent()
	{
		contentBG.depth = 101;
		itemContentLabel.depth = 102;
	}
	
	public void RestoreHighlightContent()
	{
		contentBG.depth = 32;
		itemContentLabel.depth = 33;
	}
}
