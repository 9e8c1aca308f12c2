/*
 * Shows a troupe's detail popup: the animal's name, image, skill icon and description, maximum
 * gold and output. The upgrade button hands the data to the confirm popup and closes this one. The
 * confirm popup calls UpdateData after an upgrade to refresh the labels.
 */
using UnityEngine;

public class TroupeUpgradePop : Popup {
	private const string skill_icon_format = "skill_{0}_green";
	
	public UILabel nameLabel;
	public UILabel maxGoldLabel;
	public UILabel outputLabel;
	public UISprite skillIcon;
	public UISprite animalImg;
	public UILabel skillDescriptionLabel;
	
	public GameObject skillPopObj;
	
	public UIButton upBtn;
	
	public TroupeUpgradeConfirmPop confirmPop;
	
	TroupeData data;
	MonsterData animalData;
	
	/// <summary>
	/// Indexed by the SkillType value, so its order must follow the enum's numeric order.
	/// </summary>
	readonly string[] skill_names = new string[]{
		"time", "critical chance", "critical power", "last", "block"
	};
	
	void Awake () {
		confirmPop.Init();
	}
	
	public void Pop(TroupeData data, Troupe troupe){
		this.data = data;
		
		animalData = GameData.monsterInfo.GetMonsterData(data.AnimalID);
		animalImg.spriteName = animalData.ImgName;
		
		nameLabel.text = animalData.Name;
		
		SetSkill(animalData.SkillName);
		
		UpdateLabel();
		
		skillPopObj.SetActive(false);
		
		base.Pop();
	}
	
	void SetSkill(string skillName){
		
		
		
		// Animals with no skill have their icon hidden.
		if(skillName == null){
			skillIcon.gameObject.SetActive(false);
			return;
		}
		
		
		skillIcon.gameObject.SetActive(true);
		
		
		// Unrecognised names fall back to AddTime.
		SkillType type = SkillType.AddTime;

		switch(skillName){
		case "addTime":
			type = SkillType.AddTime;
			break;
			
		case "criticalChance":
			type = SkillType.CriticalChance;
			break;
			
		case "criticalPower":
			type = SkillType.CriticalPower;
			break;
			
		case "lastPower":
			type = SkillType.LastPower;
			break;
			
		case "blockPower":
			type = SkillType.BlockPower;
			break;
		}
		
		// The enum value picks the name; for example, an index of 1 gives "skill_critical
		// chance_green".
		skillIcon.spriteName = string.Format(skill_icon_format, skill_names[(int)type]);
		skillIcon.MakePixelPerfect();
		
		// The description reflects the player's current level in that skill.
		int level = GameData.user.skillLevel[(int)type];
		skillDescriptionLabel.text = GameData.skillInfo.GetDescription(type, level);
	}
	
	public void OnClickUpgrade(){
		confirmPop.Pop(data);

		Close();
	}
	
	public void OnClickSkill(){
		skillPopObj.SetActive(true);
	}
	
	public void OnFinishedSkillText(){
		skillPopObj.SetActive(false);
	}
	
	public void UpdateData(){
		// Guards calls made before the first Pop has set data.
		if(data != null){
			UpdateLabel();
		}
	}
	
	void UpdateLabel(){
		maxGoldLabel.text = data.maximumGold.ToSympleString();
		outputLabel.text = data.goldOutput.ToSympleString();
		
		// At max level the upgrade button is disabled.
		if(data.level == GameData.outputInfo.MaxLevel){
			upBtn.enabled = false;
			upBtn.SetState(UIButtonColor.State.Disabled, true);
		}else{
			upBtn.enabled = true;
			upBtn.SetState(UIButtonColor.State.Normal, true);
		}
	}
}
