/*
 * Stage select popup. Init lists the stages from the first up to one past the highest cleared,
 * feeds them to a pooled scroll view and prepares the booster panel, and OnEnable scrolls to the
 * last played stage and prices it. Clicking a row moves the selection, reprices the boosters and
 * the stage fee, and drives tutorial steps. Starting saves the chosen stage, charges boosters plus
 * fee unless the stage 5 boss tutorial is running, and loads the game scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageSelectMgr : SceneManaer 
{
	public const int MAX_STAGE_NUMBER = 100;
	
	public GameObject stageListItemPrefab;
	public GameObject animalPrefab;
	
	public InfinityScrollView scrollView;
	public BoosterItemMgr boosterItemMgr;
	
	public LargeCountingLabel goldLabel;
	public LargeCountingLabel stageGoldLabel;
	
	public UIButton startBtn;
	
	public GameObject tutorialBlank;
	
	/// <summary>
	/// Index into dataList, which begins at startStageNumber, so it equals the stage number minus
	/// that start.
	/// </summary>
	private int selectStageIndex;
	
	private List<GameData.StageData> dataList;
	ScrollViewPooling<StageListItem, GameData.StageData> scrollViewPooling;
	
	private void OnEnable()
	{
		if(TutorialMainMgr.Instance != null)
		{
			switch (GameData.user.tutorialStep)
			{
				case TutorialStep.Beginning:
					TutorialMainMgr.Instance.FirstStageSelect();
				break;
				case TutorialStep.BossStageNoneClear:
					if(GameData.inGameData.lastStage == 5)
					{
						AllItemFree();
					}
				break;
			}
		}
		
		
		SetFocusSelectList();
		
		UpdateCostLabel();
		
		// Runs after UpdateCostLabel, which resets booster prices through SetStage, so the free
		// prices stay in effect.
		if(GameData.user.tutorialStep == TutorialStep.BossStageNoneClear)
		{
			if(GameData.inGameData.lastStage == 5)
			{
				AllItemFree();
			}
		}
	}
	
	private void SetFocusSelectList()
	{
		selectStageIndex = GameData.inGameData.lastStage - GameData.stageInfo.startStageNumber;
		
		// With a single entry there is nothing to scroll, so the bar stays at the top.
		if(dataList.Count <= 1)
		{
			scrollView.verticalScrollBar.value = 0;
			return;	
		}
		// If the last played stage is not marked as selected, the first selected entry in the list
		// is focused instead.
		if(dataList[selectStageIndex].IsSelect == false)
		{
			int index = 0;
			foreach(GameData.StageData data in dataList)
			{
				if(data.IsSelect == true)
				{
					selectStageIndex = index;
					break;
				}
				index++;
			}
		}
		
		// The scroll position is normalized: index 5 of 11 entries gives 5 / 10 = 0.5.
		float focusValue = (selectStageIndex / (float)(dataList.Count-1));
		scrollView.verticalScrollBar.value = focusValue;
		scrollView.SetDragAmount(0,focusValue,false);
	}
	
	
	public void Init()
	{
		//dataList
		dataList = new List<GameData.StageData>();
		// The list ends one stage past the highest cleared, within the stage table's range: a
		// start of 1 and clearStage 7 list stages 1 to 8.
		int max = Mathf.Clamp(GameData.inGameData.clearStage+1,GameData.stageInfo.startStageNumber,GameData.stageInfo.maxStageNumber);
		for(int i = GameData.stageInfo.startStageNumber; i <= max ; i++)
		{
			GameData.StageData data = GameData.stageInfo.GetStageData(i);
			data.IsSelect = (i == GameData.inGameData.lastStage);
			
			dataList.Add(data);
		}
		
		// The pool builds rows with MakeStageListItem and lays them out as 450 by 110 cells.
		scrollViewPooling = new ScrollViewPooling<StageListItem, GameData.StageData>(scrollView, dataList, MakeStageListItem, new Vector2(450,110));
		
		boosterItemMgr.Init();
		stageGoldLabel.InitNumber(0);
	}


	#region OnClick Func
	
	private void OnClickStage(StageListItem item)
	{
		// The previous row may have scrolled out and been recycled, and then its data flag is
		// cleared directly.
		StageListItem prevItem =  scrollViewPooling.GetViewItem(selectStageIndex);
		if(prevItem != null)
		{
			prevItem.Deselect();
		}
		else
		{
			dataList[selectStageIndex].IsSelect = false;
		}
		item.Select();
		
		selectStageIndex = item.Index;
		UpdateCostLabel();
		
		if(TutorialMainMgr.Instance != null)
		{
			int stageNumber = item.GetStageNumber();
			if(GameData.user.tutorialStep == TutorialStep.Beginning)
			{
				if(stageNumber == 1)
				{
					TutorialMainMgr.Instance.GameStartBtn();
				}
			}
			
			#region temp code
			if(GameData.user.tutorialStep == TutorialStep.BlockUpgradeComplete)
			{
				if(stageNumber == 5)
				{
					if(GameData.inGameData.clearStage < 5)
					{
						// In this tutorial step, choosing stage 5 before clearing it covers the
						// list and starts the boss tutorial.
						BlindStageSelect();
						TutorialMainMgr.Instance.BossTutorialStart(this);
					}
				}
			}
			if(GameData.user.tutorialStep == TutorialStep.BossStageNoneClear)
			{
				if(stageNumber == 5)
				{
					if(GameData.inGameData.clearStage < 5)
					{
						AllItemFree();
					}
				}
			}
			#endregion
		}
		
	}
	
	private void BlindStageSelect()
	{
		// The blocker follows the panel's clip offset so that it covers the list at its current
		// scroll position.
		tutorialBlank.transform.localPosition = scrollView.panel.clipOffset;
		tutorialBlank.SetActive(true);
	}
	
	private void UpdateCostLabel()
	{
		GameData.StageData stageData = dataList[selectStageIndex];
		boosterItemMgr.SetStage(stageData.StageNumber);
		stageGoldLabel.Number = stageData.gold;
		
		// Compares against the displayed gold; too little gold turns the fee red and disables the
		// start button.
		if(goldLabel.Number < stageData.gold)
		{
			stageGoldLabel.label.color = Color.red;
			startBtn.enabled = false;
			startBtn.SetState(UIButtonColor.State.Disabled, true);
		}
		else
		{
			stageGoldLabel.label.color = Color.white;
			startBtn.enabled = true;
			startBtn.SetState(UIButtonColor.State.Normal, true);
		}
	}
	
	#endregion
	
	
	
	private StageListItem MakeStageListItem()
	{
		GameObject go = Instantiate(stageListItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		go.transform.parent = scrollView.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.SetActive(false);
		
		StageListItem item = go.GetComponent<StageListItem>();
		
		//onclick event setting
		EventDelegate ed = new EventDelegate(this,"OnClickStage");
		EventDelegate.Parameter param = new EventDelegate.Parameter(item);
		param.expectedType = typeof(StageListItem);
		ed.parameters[0] = param;
		
		item.GetComponent<UIEventTrigger>().onClick.Add(ed);
		
		// Each row gets three small monster slots, 80 units apart at 0.4 scale, which
		// SetAnimalData fills later.
		for(int i=0; i<3 ; i++)
		{
			GameObject animal = Instantiate(animalPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			animal.transform.parent = item.animalSet;
			animal.transform.localPosition = new Vector3(80*i, 0f, 0f);
			animal.transform.localScale = Vector3.one * 0.4f;
			animal.GetComponent<Monster>().monSprite.depth = 36;
		}		
		
		return item;
	}
	
	#region result
	public void OnClickGameStart()
	{
		// When the total can't be afforded, the booster confirm popup opens instead of the game
		// starting.
		if(CheckItem())
			GameStart();
		else
			boosterItemMgr.confirmPopup.Pop();
	}
	
	private bool CheckItem()
	{
		if(dataList[selectStageIndex].StageNumber == 5)
		{
			// Stage 5 during the boss tutorial is always allowed, since GameStart charges nothing
			// there.
			if(GameData.user.tutorialStep == TutorialStep.BossStageNoneClear || GameData.user.tutorialStep == TutorialStep.BossStageStart)
			{
				return true;	
			}
		}
		// Example: boosters costing 300 plus a fee of 200 against 450 gold fails the check.
		return (boosterItemMgr.GetTotalGold() + stageGoldLabel.Number <= GameData.user.gold);
	}
	
	private void GameStart()
	{
		GameData.inGameData.lastStage = dataList[selectStageIndex].StageNumber;
		GameData.inGameData.selectStageData = dataList[selectStageIndex];
		GameData.inGameData.Save();
		
		if(GameData.inGameData.lastStage != 5 || (GameData.user.tutorialStep != TutorialStep.BossStageStart && GameData.user.tutorialStep != TutorialStep.BossStageNoneClear))
		{
			// Same tutorial exception as CheckItem: the boss tutorial charges nothing.
			GameData.user.gold -= boosterItemMgr.GetTotalGold() + dataList[selectStageIndex].gold;
			GameData.user.Save();
		}
		
		goldLabel.Number = GameData.user.gold;
		LoadLevel("GameScene");
	}
	
	public void OnClose()
	{
		goldLabel.Number = GameData.user.gold;
		transform.GetComponent<Popup>().Close();
	}
	#endregion
	
	
	#region item event
	public void OnClickItem(BoosterItemUI boosterItem)
	{
		// During the boss tutorial, items toggle without any pricing and the tutorial is told
		// which item was touched.
		if(GameData.user.tutorialStep == TutorialStep.BossStageStart || GameData.user.tutorialStep == TutorialStep.BossStageNoneClear)
		{
			boosterItemMgr.OnClickItemFree(boosterItem);
			TutorialMainMgr.Instance.ItemTouch(boosterItem.ItemType);
		}
		else
		{
			boosterItemMgr.OnClickItem(boosterItem);
			UpdateCostLabel();	
		}
	}
	
	public void HighlightItem(int index)
	{
		// Restores all slots first so that only one item is raised at a time.
		RestoreHighlight();
		boosterItemMgr.items[index].SetMinDepth(101);
	}
	
	public void RestoreHighlight()
	{
		foreach(BoosterItemUI item in boosterItemMgr.items)
		{
			item.RestoreDepth();
		}
	}
	
	/// <summary>
	/// Sets every booster price to zero, clears the stage fee shown and re-enables the start button
	/// whatever the user's gold.
	/// </summary>
	public void AllItemFree()
	{
		foreach(BoosterItemUI item in boosterItemMgr.items)
		{
			item.Cost = 0;
		}
		stageGoldLabel.InitNumber(0);
		stageGoldLabel.label.color = Color.white;
		startBtn.enabled = true;
		startBtn.SetState(UIButtonColor.State.Normal, true);
	}
	
	public void ContentHighlight(bool isHighlight)
	{
		if(isHighlight)
			boosterItemMgr.HighlightContent();
		else
			boosterItemMgr.RestoreHighlightContent();
	}
	#endregion
}
