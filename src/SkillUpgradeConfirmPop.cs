/*
 * Popup that shows the skill about to be upgraded. The upgrade tab copies AnimalID, Level and
 * Description into it from the skill board before calling Pop. Setting AnimalID resolves the image
 * and the skill icon through the SkillListItem name table. Unlike the board, Level always shows
 * the plain number.
 */
using UnityEngine;

public class SkillUpgradeConfirmPop : Popup
{
	const string skill_icon_format = "skill_{0}_74";
	
	public UISprite skillIcon;
	public UISprite animalImg;
	public UILabel descriptionLabel;
	public UILabel levelLabel;
	
	private SkillType skillType;
	private int animalID;
	private int level;
	
	/// <summary>
	/// Indexed by SkillType value, so the order must follow that enum, as in the other skill views.
	/// </summary>
	private readonly string[] skill_names = new string[]
	{
		"time",
		"critical chance",
		"critical power",
		"last",
		"block"
	};
	
	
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
			SkillType = SkillListItem.str_to_skillType[data.SkillName];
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
		  levelLabel.text = value.ToString();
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
}
