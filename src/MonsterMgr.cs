/*
 * Runs the monsters of one stage: it builds a pool of monster objects, picks each new monster's
 * data by weighted chance, passes damage to the current monster and keeps the HP bar in step. A
 * caught monster moves into a queue and the current slot stays empty until ChatchEnd pops the next
 * one, which happens only outside boss stages. Kill counts per animal ID are kept for the result
 * screen, and monsters return to the pool through the listener each one calls from Disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterMgr : MonoBehaviour {
	public GameObject monsterPrefab;
	public GameObject angryEmoticon;
	public GameObject heartEmoticon;
	public AnimalHPBar hpBar;
	public UILabel monNameLabel;

	private ObjectPool<Monster> monsterPool;

	private Monster currentMonster;
	public Monster CurrentMonster { get { return currentMonster; } }

	private Queue<Monster> catchMonster;

	private bool isBossStage;

	private float startScale = 0.8f;
	private int[] animalIDs;
	private int[] appearChances;
	private MonsterData[] monDatas;
	private LargeInt maxHP = 0;
	private Dictionary<int, int> monsterKillCnt;

	public void InitMonster(GameData.StageData stageData, int monsterCnt) {
        MonsterInfo monsterInfo = new MonsterInfo();
        monsterInfo.Load();

		isBossStage = stageData.IsBossStage;

		animalIDs = stageData.animalIDs;
		maxHP = stageData.GetAnimalHP();

		// One entry per stage animal ID; a repeated ID makes Dictionary.Add throw.
		monsterKillCnt = new Dictionary<int, int>();
		foreach (var id in animalIDs) {
			monsterKillCnt.Add(id, 0);
		}

		// monDatas follows the order of animalIDs, so appearChances must use the same order for
		// the index NewMonsterData draws.
		monDatas = new MonsterData[animalIDs.Length];
		for(int i=0; i<monDatas.Length; ++i) {
			monDatas[i] = GameData.monsterInfo.GetMonsterData(animalIDs[i]);
		}

		catchMonster = new Queue<Monster>();
		// The pool creates objects with MakeMonster; PopMonster then puts the first one on stage.
		monsterPool = new ObjectPool<Monster>((short)monsterCnt, MakeMonster);

		appearChances = stageData.appearanceChances;

		PopMonster();
	}

	private int[] originDepth;
	public void Highlight() {
		// Saves the three depths before raising them above other widgets; RestoreHighlight needs
		// this call first and the same current monster.
		originDepth = new int[] { 
			currentMonster.monSprite.depth,
			hpBar.slider.backgroundWidget.depth,
			hpBar.slider.foregroundWidget.depth
		};

		currentMonster.monSprite.depth = 101;
		hpBar.slider.backgroundWidget.depth = 101;
		hpBar.slider.foregroundWidget.depth = 102;
	}

	public void RestoreHighlight() {
		currentMonster.monSprite.depth = originDepth[0];
		hpBar.slider.backgroundWidget.depth = originDepth[1];
		hpBar.slider.foregroundWidget.depth = originDepth[2];
	}

	private MonsterData NewMonsterData() {
		int randomIndex = RandomChance.GetRandomIndex(appearChances);
		return monDatas[randomIndex];
	}

	public void RecoveryMonster() {
		currentMonster.Reset();

		// The bar shows damage dealt, so a monster back at full HP gives 0.
		hpBar.Value = 1 - currentMonster.GetHPRatio();
	}

	public bool HitMonster(LargeInt damage, bool isBigHit) {
		if (currentMonster == null)
			return false;

		// Hit ignores a monster already caught or damage of zero or less, but the bar is still
		// refreshed below.
		currentMonster.Hit(damage, isBigHit);
		
		if(isBigHit) {
			// Restarted so a new big hit shows the heart for a full second again; stopping by name
			// works because it is started by name.
			StopCoroutine("PlayHeartEmoticon");
			StartCoroutine("PlayHeartEmoticon");
		}

		float ratio = currentMonster.GetHPRatio();
		hpBar.Value = 1 - ratio;

		// Caught: the bar is filled, the kill count for this ID grows by the troupe's catch bonus,
		// and the monster waits in the queue for GetCatchMonster. With currentMonster null, later
		// hits return false until a new monster is popped.
		if (currentMonster.IsDie) {
			hpBar.Value = 1;
			int addKillcnt = GameData.troupe.GetCatchBonus();

			monsterKillCnt[currentMonster.ID] += addKillcnt;
            catchMonster.Enqueue(currentMonster);
			currentMonster = null;
			
			if (isBossStage) {
				return true;
			}

			return true;
		}

		return false;
	}

	private IEnumerator PlayHeartEmoticon()
	{
		heartEmoticon.SetActive(true);

		yield return new WaitForSeconds(1f);

		heartEmoticon.SetActive(false);
	}

	public void ChatchEnd() {
		if (!isBossStage)
			PopMonster();
	}

	private void PopMonster() {
		currentMonster = monsterPool.Pop();
		currentMonster.SetData(NewMonsterData());
		// Set after SetData and before Appear, since Appear's Reset copies MaxHP into hp.
		currentMonster.MaxHP = maxHP;
		currentMonster.Appear();
		
		// Each monster starts at 0.8 of its size; Disable sets the scale back to 1.
		currentMonster.transform.localScale = Vector3.one * startScale;

		hpBar.Reset();
	}

	public void MonsterDieEventListener(GameObject monObj) {
		// Called from Monster.Disable, so a hidden monster can be popped again.
		monsterPool.Push(monObj.GetComponent<Monster>());
	}

	public Dictionary<int, int> GetKillCount() {
		return monsterKillCnt;
	}

	private Monster MakeMonster() {
		GameObject obj = Instantiate(monsterPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		// Created inactive; Reset in Appear activates it.
		obj.SetActive(false);

		Monster monster = obj.GetComponent<Monster>();
		monster.SetDieEventListener(new EventListener(MonsterDieEventListener));

		return monster;
	}

	public void Angry() {
		angryEmoticon.SetActive(true);
	}

	public Vector3 GetTargetPosition() {
		return new Vector3(0, 580, 0);
	}



	public Monster GetCatchMonster() {
		// Throws if no caught monster is waiting.
		return catchMonster.Dequeue();
	}
}
