/*
 * Shows the currently chosen animal skill: its icon, level, description and gold upgrade cost. The
 * upgrade button is enabled only when that cost is affordable. On enable, UpdateUpgradeCost picks
 * the animal from the saved last choice, or else from the first skill with a level above zero, or
 * empties the board if there is none. Values must be set in the order AnimalID, Level,
 * Description, UpgradeCost, because the later steps read the skillType that the AnimalID setter
 * sets.
 */
using UnityEngine;

public class SkillBoard : MonoBehaviour
{
	const string skill_icon_format = "skill_{0}_green";
	
	public UISprite skillIcon;
	public UISprite animalImg;
	
	public UISprite upgradeBtnBG;
	public UILabel upgradeCostLabel;
	public UILabel descriptionLabel;
	public UILabel levelLabel;
	public UIButton upgradeBtn;
	
	public GameObject skillPopObj;
    public UILabel skillPopLabel;
	
	private SkillType skillType;
	private int animalID;
	private int upgradeCost;
	private int level;
	
	/// <summary>
	/// Indexed by the SkillType value, so the order must follow that enum; for example, value 1
	/// gives the sprite "skill_critical chance_green".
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
			// Converts the monster's skill name string through the shared table; a name missing
			// from that table throws KeyNotFoundException.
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
			if(value == GameData.skillInfo.MaxLevel)
			{
				levelLabel.text = "Max";
			}
			else
			{
				levelLabel.text = value.ToString();
			}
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
            skillPopLabel.text = value;
		}
	}
	
	public int UpgradeCost
	{
		get
		{
			return upgradeCost;
		}
		set
		{
			upgradeCost = value;
			
			// -1 means no further upgrade: the label shows max and the button is disabled.
			if(value == -1)
			{
				upgradeCostLabel.text = "MAX LEVEL";
				upgradeBtn.enabled = false;
				upgradeBtn.SetState(UIButtonColor.State.Disabled, true);
			}
			else
			{
				upgradeCostLabel.text = new LargeInt(value).ToSympleString();
				
				// Affordability is judged against gold at the moment of assignment, so this must
				// be set again whenever gold changes.
				if(value > GameData.user.gold)
				{
					upgradeCostLabel.color = Color.red;
					upgradeBtn.enabled = false;
					upgradeBtn.SetState(UIButtonColor.State.Disabled, true);
				}
				else
				{
					upgradeCostLabel.color = Color.white;
					upgradeBtn.enabled = true;
					upgradeBtn.SetState(UIButtonColor.State.Normal, true);
				}
			}
		}
	}
	
	public void Empty()
	{
		animalID = -1;
		animalImg.spriteName = null;
		skillIcon.spriteName = null;
		descriptionLabel.text = null;
		levelLabel.text = null;
		upgradeCostLabel.text = StrMgr.GetStr((int)StrMgr.Etc.NoSkill);
		upgradeBtn.enabled = false;
		upgradeBtn.SetState(UIButtonColor.State.Disabled, true);
	}
	
	public void UpdateUpgradeCost()
	{
		// With no saved choice, it takes the first skill index with a level above zero and uses
		// AnimalIDs at that same index; levels {0,0,3,...} choose AnimalIDs[2].
		int lastAnimalID = PlayerPrefs.GetInt("LastSkillAnimalID", -1);
		
		if(lastAnimalID == -1)
		{
			for(int i=0; i<GameData.user.skillLevel.Length; ++i)
			{
				if(GameData.user.skillLevel[i] > 0)
				{
					lastAnimalID = GameData.skillInfo.AnimalIDs[i];
					break;
				}
			}
		}
		
		if(lastAnimalID == -1)
		{
			Empty();
		}
		else
		{
			AnimalID = lastAnimalID;
			// Reads skillType, which the AnimalID assignment just above has set.
			Level = GameData.user.skillLevel[(int)skillType];
			Description = GameData.skillInfo.GetDescription(skillType, level);
			UpgradeCost = GameData.skillInfo.GetUpgradeCost(skillType, level);
		}
	}
	
	void OnEnable()
	{
		UpdateUpgradeCost();
	}
	
	public void OnClickSkillIcon()
	{
		skillPopObj.SetActive(true);
	}
	
	public void OnFinishedSkillText()
	{
		skillPopObj.SetActive(false);
	}
	
	void OnDisable()
	{
		// Hides the skill popup so it does not reappear the next time the board is shown.
		skillPopObj.SetActive(false);
	}
}
