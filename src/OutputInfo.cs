/*
 * Supplies per-animal gold rates, gold caps and cap-upgrade costs, read from Data/OutputData or
 * built by MakeDefaultData. Either path ends in InitMaxUpList, which turns MaxUpgradeList into
 * multipliers over MaxUpgradeParent; lookups index defaultList by animal ID minus one.
 */
using UnityEngine;

public class OutputInfo
{
	public int MaxLevel; 
	public OutputData[] defaultList;

	public int MaxUpgradeParent;
	public int[] MaxUpgradeList;

	/// <summary>
	/// Cap multiplier per upgrade level; with the defaults, level 1 is 1200/1000 = 1.2.
	/// </summary>
	private float[] maxUpList;

	public void Load()
	{
		OutputInfo info;
		if(JsonFileData.LoadData<OutputInfo>("Data/OutputData", out info))
		{
			MaxLevel = info.MaxLevel;
			defaultList = info.defaultList;
			MaxUpgradeParent = info.MaxUpgradeParent;
			MaxUpgradeList = info.MaxUpgradeList;

			InitMaxUpList();
		}
	}


	public void MakeDefaultData()
	{
		MaxLevel = 10;
		defaultList = new OutputData[50];

		OutputData data = new OutputData();
		data.AnimalID = 1; 
		data.Output = 50;
		data.MaxOutput = 2000;

		defaultList[0] = data;
		for(int i=2; i<=50; ++i)
		{
			data = new OutputData();
			data.AnimalID = i;
			// Caps grow 5% per ID and are rounded down to tens, e.g. ID 2: 1.05²×2000 = 2205 →
			// 2200.
			data.MaxOutput = Mathf.FloorToInt(Mathf.Pow(1.05f, i) * defaultList[0].MaxOutput);
			data.MaxOutput -= data.MaxOutput % 10;

			data.Output = Mathf.FloorToInt(Mathf.Pow(1.01f, i) * defaultList[0].Output);

			defaultList[i-1] = data;
		}

		MaxUpgradeParent = 1000;
		MaxUpgradeList = new int[]{1200, 1400, 1625, 1850, 2100, 2350, 2625, 2900, 3200, 3500};

		InitMaxUpList();
	}

	private void InitMaxUpList()
	{
		maxUpList = new float[MaxUpgradeList.Length];
		for(int i=0; i<maxUpList.Length; ++i)
		{
			maxUpList[i] = (float)MaxUpgradeList[i] / (float)MaxUpgradeParent;
		}
	}

	public int GetOutput(int animalID)
	{
		return defaultList[animalID-1].Output;
	}

	public int GetupgradeCost(int animalID, int currentLevel)
	{
		int nextLevel = currentLevel + 1;
		// Each level multiplies the cost by 1.04¹⁰ ≈ 1.48, e.g. animal 1 at level 0: 1.04¹⁰×2000 ≈
		// 2960, already a multiple of ten.
		int cost = Mathf.FloorToInt(Mathf.Pow(1.04f, nextLevel*10) * defaultList[animalID-1].MaxOutput);
		return cost - (cost % 10);
	}

	public int GetMaxOutput(int animalID, int level)
	{
		if(level == 0)
		{
			return defaultList[animalID-1].MaxOutput;
		}

		// Level n reads maxUpList[n-1], e.g. animal 1 at level 1: 2000×1.2 = 2400.
		return Mathf.FloorToInt(defaultList[animalID-1].MaxOutput * maxUpList[level-1]);
	}

}
