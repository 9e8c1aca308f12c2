/*
 * Holds the animal records from Data/AnimalData; lookups index the array by the id itself and
 * return null when out of range.
 */
using System;

public class MonsterInfo {
	public MonsterData[] list;

	public void Load()
	{
		MonsterInfo info;
		if(JsonFileData.LoadData<MonsterInfo>("Data/AnimalData", out info)) {
			list = info.list;
		}
	}

	public MonsterData GetMonsterData(int id) {

		try {
			return list[id];
		} catch (Exception) {
			return null;
		}

	}
}
