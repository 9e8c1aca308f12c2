/*
 * Tracks the caught animals, one TroupeData slot per animal ID, each producing gold over time up
 * to a cap. A slot settles accrued gold lazily from lastTime whenever its count changes or its
 * gold is read; TroupeInfo sums counts and output, pays harvests into GameData.user.gold, reports
 * to AchieveMgr and runs the timed booster flags. GameData.outputInfo, monsterInfo and skillInfo
 * must be loaded before animals are added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TroupeData {
	private int animalID = -1;
	public int level;
	public int animalCnt;
	public bool isNew;

	public LargeInt maximumGold = 0;
	public int maxAnimalCnt;
	public int animalGoldOutput;

	public DateTime lastTime;

	public LargeInt goldOutput = 0;
	public LargeInt currentGold = 0;

	/// <summary>
	/// Setting the ID pulls the hourly rate and base cap from GameData.outputInfo, so set it before
	/// relying on either.
	/// </summary>
	public int AnimalID {
		get { return animalID; }
		set {
			animalID = value;
			animalGoldOutput = GameData.outputInfo.GetOutput(value);
			maximumGold = GameData.outputInfo.GetMaxOutput(value, 0);
		}
}


	/// <summary>
	/// Settles gold at the old rate before the count changes, then clamps to 0..maxAnimalCnt and
	/// returns the real change, e.g. 48 of 50 plus 5 gives 50 and returns 2.
	/// </summary>
	public int AddAnimal(int animalCnt) {
		DateTime now = DateTime.Now;

		if(this.animalCnt > 0)
		{
			ComputeCurrentGold(now);
		}
		else
		{
			isNew = true;
		}
			
		int prevCnt = this.animalCnt;
		this.animalCnt += animalCnt;
		this.animalCnt = Mathf.Clamp(this.animalCnt, 0, maxAnimalCnt);

		this.goldOutput = animalGoldOutput * this.animalCnt;
		this.lastTime = now;

		return this.animalCnt - prevCnt;
	}

	public LargeInt GetGold() {
		DateTime now = DateTime.Now;

		ComputeCurrentGold(now);
		LargeInt gold = currentGold;
		currentGold = 0;

		return gold;
	}

	/// <summary>
	/// Takes the caller's time so a batch harvest settles every slot against one moment.
	/// </summary>
	public LargeInt GetGold(DateTime now)
	{
		ComputeCurrentGold(now);
		LargeInt gold = currentGold;
		currentGold = 0;

		return gold;
	}

	/// <summary>
	/// Gold accrues at goldOutput per hour, e.g. 500 for 3 hours adds 1500, capped at maximumGold.
	/// lastTime only advances when something was earned, so a zero rate or a clock set back leaves
	/// it in place.
	/// </summary>
	private void ComputeCurrentGold(DateTime now) {
		TimeSpan timeSpan = now.Subtract(lastTime);

		LargeInt earn = (goldOutput * (float)timeSpan.TotalHours);
		if(earn > 0 )
		{
			currentGold += goldOutput * (float)timeSpan.TotalHours;
			if(currentGold > maximumGold)
			{
				currentGold = maximumGold;
			}

			lastTime = now;
		}
	}

	public bool IsFull(DateTime now)
	{
		ComputeCurrentGold(now);
		return currentGold >= maximumGold;
	}

	public bool IsMaxAnimal()
	{
		return animalCnt == maxAnimalCnt;
	}
	
	/// <summary>
	/// Reads the stored balance without settling, unlike IsFull.
	/// </summary>
	public bool IsActive()
	{
		return currentGold < maximumGold;
	}
}

public class TroupeInfo {
	public LargeInt totalAnimalCnt;
	public int normalAnimalCnt;
	public int starAnimalCnt;
	public LargeInt	totalGoldOutput;
	/// <summary>
	/// Indexed by animal ID minus one; uncaught IDs below the highest caught one hold null.
	/// </summary>
	public List<TroupeData> list;

	#region Booster
	public bool useDoubleProduction;
	public DateTime endTimeDoubleProduction;
	
	public bool useDoubleCatch;
	public DateTime endTimeDoubleCatch;
	#endregion

	#region New
	public bool getNewAnimal;
	#endregion

	public TroupeInfo() {
		totalAnimalCnt = 0;
		totalGoldOutput = 0;
		normalAnimalCnt = 0;
		starAnimalCnt = 0;
		list = new List<TroupeData>();
	}

	public void UpdateAnimalCnt() {
		totalAnimalCnt = 0;
		foreach(TroupeData data in list)
		{
			if(data == null) continue;

			totalAnimalCnt += data.animalCnt;
		}
	}

	/// <summary>
	/// Expiry is found lazily here, which clears the flag and saves.
	/// </summary>
	public bool IsActiveDoubleCatch()
	{
		if(useDoubleCatch && endTimeDoubleCatch.CompareTo(DateTime.Now) < 0)
		{
			useDoubleCatch = false;
			Save();
		}
		return useDoubleCatch;
	}

	public int GetCatchBonus()
	{
		if(IsActiveDoubleCatch())
		{
			return 2;
		}
		else return 1;
	}


	public bool StartDoubleCatch()
	{
		if(IsActiveDoubleCatch()) return false;
		
		// The double-catch booster lasts ten minutes and cannot be restarted while running.
		TimeSpan ts = new TimeSpan(0, 10, 0);
		endTimeDoubleCatch = DateTime.Now.Add (ts);
		useDoubleCatch = true;

		Save();
		return useDoubleCatch;
	}

	public int AddAnimal(int animalID, int animalCnt) {
		int index = GetIndex(animalID);

		bool isStarAnimal = GameData.monsterInfo.GetMonsterData(animalID).IsBoss;

		//잡은 적이 없는 동물
		if(list.Count < animalID || list[index] == null) 
		{
			getNewAnimal = true;

			// Pads with nulls so index animalID-1 exists; the Count test above runs first so
			// list[index] is only read when in range.
			while(list.Count < animalID)
			{
				list.Add(null);
			}

			list[index] = new TroupeData();

			list[index].AnimalID = animalID;
			list[index].maxAnimalCnt = 50;

			//지금 잡힌 동물이 스킬타입인지 확인
			int skillIndex = Array.IndexOf(GameData.skillInfo.AnimalIDs, animalID);
			// A skill animal caught for the first time unlocks its skill at level 1 and saves the
			// user.
			if(skillIndex != -1)
			{
				//레벨1로 초기화
				GameData.user.skillLevel[skillIndex] = 1;
				GameData.user.Save();
			}
		}

		int addCnt = list[index].AddAnimal(animalCnt);

		if(isStarAnimal)
		{
			starAnimalCnt += addCnt;

			// Star-animal achievements are recorded only when logged in; normal ones always are.
			if(GameData.user.IsLogin)
			{
				Singleton<AchieveMgr>.Instance.AddStarAnimal(addCnt);
			}
		}
		else
		{
			normalAnimalCnt += addCnt;

			Singleton<AchieveMgr>.Instance.AddNormalAnimal(addCnt);
		}

		totalAnimalCnt += addCnt;

		// Total output is rebuilt from every slot rather than adjusted by the change.
		totalGoldOutput = 0;
		foreach(TroupeData data in list) {
			if(data == null) continue;

			totalGoldOutput += data.goldOutput;
		}

		return addCnt;
	}

	public void GetGold(int animalID) {
		if(useDoubleProduction) return; //이중생산 부스터 사용중일떈 GetGoldAll()로만 동물 수확
		
		TroupeData data = list[GetIndex(animalID)];
		if(data != null) {
			GameData.user.gold = GameData.user.gold + data.GetGold();
		}
	}

	public void GetGoldAll() {
		if(useDoubleProduction) return;//이중생산 부스터 사용중일때 GetDoubleGoldAll()로만 동물 수확

		GetGoldAll(DateTime.Now);
	}

	public void GetGoldAll(DateTime now)
	{
		if(useDoubleProduction) return;//이중생산 부스터 사용중일때 GetDoubleGoldAll()로만 동물 수확

		// The gold difference across the loop is what gets reported to achievements.
		LargeInt currentGold = GameData.user.gold;

		foreach(TroupeData data in list) {
			if(data == null) continue;
			GameData.user.gold = GameData.user.gold + data.GetGold(now);
		}

		if(GameData.user.IsLogin)
		{
			Singleton<AchieveMgr>.Instance.UpdateProductGold(GameData.user.gold - currentGold);
		}
	}

	/// <summary>
	/// Pays twice each harvested amount and, unlike the single versions, does not check
	/// useDoubleProduction.
	/// </summary>
	public void GetDoubleGoldAll(DateTime now)
	{
		LargeInt currentGold = GameData.user.gold;
		
		foreach(TroupeData data in list) {
			if(data == null) continue;
			GameData.user.gold = GameData.user.gold + (data.GetGold(now) * 2);
		}
		
		if(GameData.user.IsLogin)
		{
			Singleton<AchieveMgr>.Instance.UpdateProductGold(GameData.user.gold - currentGold);
		}
	}

	/// <summary>
	/// 11×1.1^(ID−1), floored, e.g. ID 3 gives 13.
	/// </summary>
	public static int GetAnimalGoldOutput(int animalID) {
		return Mathf.FloorToInt(11 * Mathf.Pow(1.1f, animalID-1));
	}

	private int GetIndex(int animalID) {
		return animalID - 1;
	}

	public TroupeData GetTroupeData(int animalID)
	{
		int index = GetIndex(animalID);

		// Returns null for IDs past the list end and for uncaught IDs inside it.
		if(index >= list.Count) return null;

		return list[index];
	}

	//완성된 도감의 수
	public int GetFullTroupeCount()
	{
		// One timestamp serves all slots; IsFull also settles each slot's gold.
		int cnt = 0;
		DateTime now = DateTime.Now;

		foreach(TroupeData data in list)
		{
			if(data == null) continue;

			if( data.IsFull(now))
			{
				++cnt;
			}
		}

		return cnt;
	}

	/// <summary>
	/// normalAnimalCnt and starAnimalCnt are not copied from the saved data.
	/// </summary>
	public void Load() {
		TroupeInfo info = GameData.Load<TroupeInfo>("TroupeInfo");
		
		totalAnimalCnt = info.totalAnimalCnt;
		totalGoldOutput = info.totalGoldOutput;
		
		list = info.list;

		useDoubleProduction = info.useDoubleProduction;
		endTimeDoubleProduction = info.endTimeDoubleProduction;

		useDoubleCatch = info.useDoubleCatch;
		endTimeDoubleCatch = info.endTimeDoubleCatch;

		getNewAnimal = info.getNewAnimal;
	}

	public void Save() {
		GameData.Save<TroupeInfo>("TroupeInfo", this);
	}
}
