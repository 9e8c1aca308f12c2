/*
 * Displays one animal skill row: animal image, skill icon, description and level, showing "Max" at
 * the top level. It also owns the static table that maps monster data skill name strings to
 * SkillType. SkillBoard and SkillUpgradeConfirmPop use that same table, so all skill name lookups
 * live here.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillListItem : MonoBehaviour
{
	const string skill_icon_format = "skill_{0}_74";
	public const string max_str = "Max";
	
	public UISprite skillIcon;
	public UISprite animalImg;
	public UILabel descriptionLabel;
	public UILabel levelLabel;
	
	private SkillType skillType;
	private int animalID;
	private int level;
	
	/// <summary>
	/// Indexed by SkillType value; with the format above, index 4 gives "skill_block_74".
	/// </summary>
	private readonly string[] skill_names = new string[]
	{
		"time",
		"critical chance",
		"critical power",
		"last",
		"block"
	};
	
	public static Dictionary<string, SkillType> str_to_skillType;
	/// <summary>
	/// Runs once, before the class is first used. Keys are case-sensitive, and looking up an
	/// unlisted name throws.
	/// </summary>
	static SkillListItem()
	{
		str_to_skillType = new Dictionary<string, SkillType>();
		str_to_skillType.Add("addTime", SkillType.AddTime);
		str_to_skillType.Add("criticalChance", SkillType.CriticalChance);
		str_to_skillType.Add("criticalPower", SkillType.CriticalPower);
		str_to_skillType.Add("lastPower", SkillType.LastPower);
		str_to_skillType.Add("blockPower", SkillType.BlockPower);
	}
	
	public SkillType SkillType
	{
		get
		{
			return skillType;
		}
		set
		{
			skillType = value;
			skillIcon.spriteName = string.Format(skill_icon_format, skill_names[(int)value]);
			skillIcon.MakePixelPerfect();
		}
	}
	
	public string AnimalName
	{
		get
		{
			return animalImg.spriteName;
		}
		set
		{
			animalImg.spriteName = value;
		}
	}
	
	public int AnimalID
	{
		get
		{
			return animalID;
		}
		set
		{
			MonsterData data = GameData.monsterInfo.GetMonsterData(value);
			animalID = value;
			AnimalName = data.ImgName;
			SkillType = str_to_skillType[data.SkillName];
		}
	}
	
	public string Description
	{
		get
		{
			return descriptionLabel.text;
		}
		set
		{
			descriptionLabel.text = value;
		}
	}
	
	public int Level
	{
		get
		{
			return level;
		}
		set
		{
			level = value;
			// "Max" appears only on exact equality with MaxLevel.
			if(value == GameData.skillInfo.MaxLevel)
			{
				levelLabel.text = max_str;
			}
			else
			{
				levelLabel.text = value.ToString();
			}
		}
	}
}
