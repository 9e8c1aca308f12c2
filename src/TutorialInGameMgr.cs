/*
 * Runs the game scene's part of the first-run tutorial: the first game's lesson (monster, then one
 * block group to tap), the boss lesson, and the line after the first catch. Each line waits for a
 * tap on the bubble, except the one that asks for the block tap. What is pointed at is lifted above
 * the dimming cover (depth 100) by the callers' own highlights; the clock starts after the lesson.
 */
using UnityEngine;
using System;
using System.Collections;
using GAME;
using TutorialKey = StrMgr.TutorialKey;

public class TutorialInGameMgr : TutorialMgr
{
	private static TutorialInGameMgr _instance;
	
	public static TutorialInGameMgr Instance
	{
		get { return _instance; }
	}
	
	private GameManager gameMgr;
	private MonsterMgr monsterMgr;
	private BlockManager blockMgr;
	
	protected override void Awake()
	{
		_instance = this;
		base.Awake();
	}
	
	public void Init(GameManager gameMgr, MonsterMgr monsterMgr, BlockManager blockMgr)
	{
		this.gameMgr = gameMgr;
		this.monsterMgr = monsterMgr;
		this.blockMgr = blockMgr;
		EndTalk();
	}
	
	public void FristStep()
	{
		monsterMgr.Highlight();
		StartTalk(new TutorialKey[]{ TutorialKey.InGame_01, TutorialKey.InGame_02 }, () => {
			Say(TutorialKey.InGame_03, false);
			blockMgr.HintBlockHightlight(touchMark, 101);
			touchMark.gameObject.SetActive(true);
		});
	}
	
	public void BlockTouchEnd()
	{
		SetStep(TutorialStep.TroupeStart);
		touchMark.gameObject.SetActive(false);
		StartTalk(new TutorialKey[]{ TutorialKey.InGame_03_2, TutorialKey.InGame_03_3 }, StartGame);
	}
	
	public void BossStageStart()
	{
		monsterMgr.Highlight();
		StartTalk(new TutorialKey[]{
			TutorialKey.Star_01, TutorialKey.Star_01_2, TutorialKey.Star_01_3, TutorialKey.Star_01_4, TutorialKey.Star_01_5
		}, StartGame);
	}
	
	public void GameResult()
	{
		StartTalk(new TutorialKey[]{ TutorialKey.Troupe_01 }, EndTalk);
	}
	
	private void StartGame()
	{
		EndTalk();
		gameMgr.TutorialGameStart();
	}
}
