/*
 * Runs the main scene's part of the first-run tutorial (see the steps in TutorialStep). The
 * bubble speaks each line; a line that explains waits for a tap on the bubble, a line that asks
 * for an action stays up while the touch mark points at the target. What is pointed at is lifted
 * above the dimming cover (depth 100) to 101, its child widgets to 102. Each step change is saved.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TutorialKey = StrMgr.TutorialKey;

public class TutorialMainMgr : TutorialMgr
{
	private static TutorialMainMgr _instance;
	
	public static TutorialMainMgr Instance
	{
		get { return _instance; }
	}
	
	public GameObject gameStartBtn;        // main screen's game-start button
	public GameObject shopBtn;             // main screen's shop button
	public GameObject blockUpgradeBtn;     // shop upgrade tab's block upgrade button
	
	private MainManager mainMgr;
	private StageSelectMgr stageSelectMgr;
	private bool isWaitItem;
	
	private List<UIWidget> liftWidgets = new List<UIWidget>();
	private List<int> liftDepths = new List<int>();
	
	protected override void Awake()
	{
		_instance = this;
		base.Awake();
	}
	
	public void Init(MainManager mainMgr)
	{
		this.mainMgr = mainMgr;
		EndTalk();
		
		switch(GameData.user.tutorialStep)
		{
			case TutorialStep.Beginning:
				StartTalk(new TutorialKey[]{ TutorialKey.Hello_01, TutorialKey.Hello_02 }, () => {
					Say(TutorialKey.Hello_03, false);
					Lift(gameStartBtn);
					PointAt(gameStartBtn.transform);
				});
				break;
			case TutorialStep.TroupeStart:
				// The same check by which MainManager opens the troupe on the new animal 1.
				TroupeData data = GameData.troupe.GetTroupeData(1);
				if(GameData.troupe.getNewAnimal && data != null && data.isNew)
				{
					// Saved after the line: MainManager.Start reads TroupeStart after Init to open the troupe.
					StartTalk(new TutorialKey[]{ TutorialKey.Troupe_01_2 }, () => {
						SetStep(TutorialStep.TroupeFullGold);
						dimCover.SetActive(false);
						Say(TutorialKey.Troupe_02, false);
						PointAtTroupe(1);
					});
				}
				break;
		}
	}
	
	public void FirstStageSelect()
	{
		StopAllCoroutines();
		Restore();
		dimCover.SetActive(false);
		touchMark.gameObject.SetActive(false);
		Say(TutorialKey.StageOne, false);
	}
	
	public void GameStartBtn()
	{
		SetStep(TutorialStep.NotStart);
		Say(TutorialKey.GameStart, false);
		PointAt(mainMgr.readyPop.GetComponent<StageSelectMgr>().startBtn.transform);
	}
	
	public void TroupeActivation()
	{
		SetStep(TutorialStep.BlockUpgradeStart);
		touchMark.gameObject.SetActive(false);
		StartTalk(new TutorialKey[]{ TutorialKey.BlockUpgrade_01 }, () => {
			Say(TutorialKey.BlockUpgrade_01_2, false);
			Lift(shopBtn);
			PointAt(shopBtn.transform);
		});
	}
	
	public void RestoreShopBtnHightlight()
	{
		SetStep(TutorialStep.BlockUpgradeWait);
		Restore();
		touchMark.gameObject.SetActive(false);
		StartTalk(new TutorialKey[]{ TutorialKey.BlockUpgrade_02 }, () => {
			Say(TutorialKey.BlockUpgrade_02_2, false);
			Lift(blockUpgradeBtn);
			PointAt(blockUpgradeBtn.transform);
		});
	}
	
	public void BlockUpgradeComplete()
	{
		SetStep(TutorialStep.BlockUpgradeComplete);
		Restore();
		touchMark.gameObject.SetActive(false);
		StartTalk(new TutorialKey[]{ TutorialKey.BlockUpgrade_03 }, EndTalk);
	}
	
	public void BossTutorialStart(StageSelectMgr stageSelectMgr)
	{
		this.stageSelectMgr = stageSelectMgr;
		SetStep(TutorialStep.BossStageStart);
		stageSelectMgr.AllItemFree();
		stageSelectMgr.ContentHighlight(true);
		StartTalk(new TutorialKey[]{ TutorialKey.Item_01, TutorialKey.Item_01_2 }, () => {
			Say(TutorialKey.item_01_3, false);
			stageSelectMgr.HighlightItem(0);
			PointAt(stageSelectMgr.boosterItemMgr.items[0].transform);
			isWaitItem = true;
		});
	}
	
	public void ItemTouch(PuzzleItem item)
	{
		// Only the booster pointed at moves the lesson on, and only once.
		if(!isWaitItem || item != stageSelectMgr.boosterItemMgr.items[0].ItemType)
		{
			return;
		}
		isWaitItem = false;
		stageSelectMgr.RestoreHighlight();
		stageSelectMgr.ContentHighlight(false);
		dimCover.SetActive(false);
		Say(TutorialKey.Item_02, false);
		PointAt(stageSelectMgr.startBtn.transform);
	}
	
	private void PointAt(Transform target)
	{
		// Moved under the target and back, so the mark keeps the target's place.
		Transform oldParent = touchMark.parent;
		touchMark.parent = target;
		touchMark.localPosition = Vector3.zero;
		touchMark.parent = oldParent;
		touchMark.gameObject.SetActive(true);
	}
	
	private void PointAtTroupe(int animalID)
	{
		foreach(Troupe troupe in mainMgr.troupePop.GetComponentsInChildren<Troupe>())
		{
			if(troupe.GetData() != null && troupe.GetData().AnimalID == animalID)
			{
				PointAt(troupe.transform);
			}
		}
	}
	
	private void Lift(GameObject target)
	{
		UIWidget[] widgets = target.GetComponentsInChildren<UIWidget>();
		for(int i = 0; i < widgets.Length; i++)
		{
			liftWidgets.Add(widgets[i]);
			liftDepths.Add(widgets[i].depth);
			widgets[i].depth = (i == 0) ? 101 : 102;
		}
	}
	
	private void Restore()
	{
		for(int i = 0; i < liftWidgets.Count; i++)
		{
			liftWidgets[i].depth = liftDepths[i];
		}
		liftWidgets.Clear();
		liftDepths.Clear();
	}
}
