/*
 * Keeps the counts that the achievements follow in PlayerPrefs and reports each achievement's
 * progress, min(100, count * 100 / goal), to the platform while the local user is signed in.
 * AddNormalAnimal also comes signed out: its count still grows and is reported with the next one.
 */
using UnityEngine;
using System;

public class AchieveMgr : Singleton<AchieveMgr>
{
	// Achievement ids; the number at the end of each is its goal.
	private const string MAX_COMBO_30 = "achieve_max_combo_30";
	private const string MAX_COMBO_100 = "achieve_max_combo_100";
	private const string PLAY_10 = "achieve_play_10";
	private const string PLAY_100 = "achieve_play_100";
	private const string HIGHSCORE_100000 = "achieve_highscore_100000";
	private const string HIGHSCORE_10000000 = "achieve_highscore_10000000";
	private const string STAR_ANIMAL_1 = "achieve_star_animal_1";
	private const string STAR_ANIMAL_50 = "achieve_star_animal_50";
	private const string NORMAL_ANIMAL_100 = "achieve_normal_animal_100";
	private const string NORMAL_ANIMAL_1000 = "achieve_normal_animal_1000";
	private const string PRODUCT_GOLD_100000 = "achieve_product_gold_100000";
	private const string PRODUCT_GOLD_100000000 = "achieve_product_gold_100000000";
	private const string BUY_DIA_1 = "achieve_buy_dia_1";
	private const string BUY_DOUBLE_GOLD_1 = "achieve_buy_double_gold_1";
	private const string BUY_DOUBLE_PRODUCTION_1 = "achieve_buy_double_production_1";
	private const string BUY_DOUBLE_ANIMAL_1 = "achieve_buy_double_animal_1";
	private const string BLOCK_UPGRADE_10 = "achieve_block_upgrade_10";
	private const string BLOCK_UPGRADE_50 = "achieve_block_upgrade_50";
	// Indexed by SkillType; the goal is the skill's max level.
	private readonly string[] skill_max_ids = new string[]{
		"achieve_skill_add_time_max",
		"achieve_skill_critical_chance_max",
		"achieve_skill_critical_power_max",
		"achieve_skill_last_power_max",
		"achieve_skill_block_power_max"
	};
	
	// PlayerPrefs keys of the counts.
	private const string PLAY_KEY = "AchievePlayCount";
	private const string STAR_ANIMAL_KEY = "AchieveStarAnimal";
	private const string NORMAL_ANIMAL_KEY = "AchieveNormalAnimal";
	private const string PRODUCT_GOLD_KEY = "AchieveProductGold";
	private const string BUY_DIA_KEY = "AchieveBuyDia";
	private const string BUY_DOUBLE_GOLD_KEY = "AchieveBuyDoubleGold";
	private const string BUY_DOUBLE_PRODUCTION_KEY = "AchieveBuyDoubleProduction";
	private const string BUY_DOUBLE_ANIMAL_KEY = "AchieveBuyDoubleAnimal";
	private const string BLOCK_UPGRADE_KEY = "AchieveBlockUpgrade";
	
	// The callers pass the best combo and score so far, so these two are reported as given.
	public void UpdateMaxCombo(int combo)
	{
		Report(MAX_COMBO_30, combo, 30);
		Report(MAX_COMBO_100, combo, 100);
	}
	
	public void UpdatePlayTIme()
	{
		int count = AddCount(PLAY_KEY, 1);
		Report(PLAY_10, count, 10);
		Report(PLAY_100, count, 100);
	}
	
	public void UpdateHighscore(LargeInt score)
	{
		Report(HIGHSCORE_100000, ToDouble(score), 100000);
		Report(HIGHSCORE_10000000, ToDouble(score), 10000000);
	}
	
	public void AddStarAnimal(int cnt)
	{
		int count = AddCount(STAR_ANIMAL_KEY, cnt);
		Report(STAR_ANIMAL_1, count, 1);
		Report(STAR_ANIMAL_50, count, 50);
	}
	
	public void AddNormalAnimal(int cnt)
	{
		int count = AddCount(NORMAL_ANIMAL_KEY, cnt);
		Report(NORMAL_ANIMAL_100, count, 100);
		Report(NORMAL_ANIMAL_1000, count, 1000);
	}
	
	public void UpdateProductGold(LargeInt gold)
	{
		LargeInt total = new LargeInt(PlayerPrefs.GetString(PRODUCT_GOLD_KEY, "0")) + gold;
		PlayerPrefs.SetString(PRODUCT_GOLD_KEY, total.ToString());
		PlayerPrefs.Save();
		Report(PRODUCT_GOLD_100000, ToDouble(total), 100000);
		Report(PRODUCT_GOLD_100000000, ToDouble(total), 100000000);
	}
	
	public void BuyDia()
	{
		Report(BUY_DIA_1, AddCount(BUY_DIA_KEY, 1), 1);
	}
	
	public void BuyDoubleGold()
	{
		Report(BUY_DOUBLE_GOLD_1, AddCount(BUY_DOUBLE_GOLD_KEY, 1), 1);
	}
	
	public void BuyDoubleProduction()
	{
		Report(BUY_DOUBLE_PRODUCTION_1, AddCount(BUY_DOUBLE_PRODUCTION_KEY, 1), 1);
	}
	
	public void BuyDoubleAnimal()
	{
		Report(BUY_DOUBLE_ANIMAL_1, AddCount(BUY_DOUBLE_ANIMAL_KEY, 1), 1);
	}
	
	public void UpdateBlockUpgrade()
	{
		int count = AddCount(BLOCK_UPGRADE_KEY, 1);
		Report(BLOCK_UPGRADE_10, count, 10);
		Report(BLOCK_UPGRADE_50, count, 50);
	}
	
	public void UpdateSkillUpgrade(SkillType type)
	{
		// The skill level itself is the count, kept with the user's data.
		Report(skill_max_ids[(int)type], GameData.user.skillLevel[(int)type], GameData.skillInfo.MaxLevel);
	}
	
	private int AddCount(string key, int add)
	{
		int count = PlayerPrefs.GetInt(key, 0) + add;
		PlayerPrefs.SetInt(key, count);
		PlayerPrefs.Save();
		return count;
	}
	
	// LargeInt's digits read as a double, so any size divides.
	private double ToDouble(LargeInt value)
	{
		return double.Parse(value.ToString());
	}
	
	private void Report(string id, double count, double goal)
	{
		if(!Social.localUser.authenticated)
		{
			return;
		}
		
		double progress = Math.Min(100.0, count * 100.0 / goal);
		Social.ReportProgress(id, progress, (bool success) =>
		{
			if(!success)
			{
				Debug.LogWarning("Achievement report failed: " + id);
			}
		});
	}
}
