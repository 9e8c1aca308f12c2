/*
 * Holds the five skill tables from Data/SkillData and answers description, cost and data lookups
 * by skill type and level. Level 0 means the skill is not learned; level n reads entry n-1 of the
 * table picked by the type's integer value.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillData
{
	public SkillType type;
	public int level;
	public int cost;
	public int value;

	public SkillData(){}

	public SkillData(SkillType type, int level, int cost, int value)
	{
		this.type = type;
		this.level = level;
		this.cost = cost;
		this.value = value;
	}
}

public class SkillInfo
{
	public int MaxLevel;
	/// <summary>
	/// The position of an ID here is its skill index; catching that animal for the first time sets
	/// that skill to level 1 in TroupeInfo.AddAnimal.
	/// </summary>
	public int[] AnimalIDs;
	
	public string[] descriptionStr;
	public SkillData[] AddTime;
	public SkillData[] CriticalChance;
	public SkillData[] CriticalPower;
	public SkillData[] LastPower;
	public SkillData[] BlockPower;

	/// <summary>
	/// Order must match SkillType's integer values, since (int)skillType indexes it; it stays null
	/// unless Load succeeds.
	/// </summary>
	private SkillData[][] list;

	public string GetDescription(SkillType skillType, int level)
	{
		if(level == 0) {
			return string.Empty;
		}

		int index = (int)skillType;
		return StrMgr.GetSkillDescription(index, list[index][level-1].value);
	}

	public int GetUpgradeCost(SkillType skillType, int level)
	{
		if(level >= MaxLevel)
		{
			return -1;
		}
		else if(level == 0)
		{
			return 0;
		}

		return list[(int)skillType][level-1].cost;
	}

	public SkillData GetSkillData(SkillType skillType, int level)
	{
		if(level == 0) {
			return null;
		}
		
		return list[(int)skillType][level-1];
	}

	public void Load()
	{
		SkillInfo info;
		if(JsonFileData.LoadData<SkillInfo>("Data/SkillData", out info)) {
			MaxLevel = info.MaxLevel;
			AnimalIDs = info.AnimalIDs;
			descriptionStr = new string[0];//커스텀텍스트 지원 하지 않음
			AddTime = info.AddTime;
			CriticalChance = info.CriticalChance;
			CriticalPower = info.CriticalPower;
			LastPower = info.LastPower;
			BlockPower = info.BlockPower;

			list = new SkillData[][]{AddTime, CriticalChance, CriticalPower, LastPower, BlockPower};
		}
	}

}
