/*
 * Upgrade tab for buying block power and skill levels with gold. Block info is redrawn from the
 * user's block data on enable and after every gold spend. The skill path is: board button, then
 * the confirm popup, then OnClickSkillConfirm, which spends gold, raises the level, refreshes the
 * board and shows the result popup. OnChangeSkill switches the board to a row picked in the
 * selection popup and saves it in PlayerPrefs, where SkillBoard reads it on its next enable.
 */
using UnityEngine;

public class UpgradeShopContents : TabContents
{
	public UILabel blockLevelLabel;
	public UILabel blockPowerLabel;
	public UILabel blockUpgradePowerLabel;
	public UILabel blockupgradeCostLabel;
	public LargeCountingLabel goldLabel;
	public SkillBoard skillBoard;
	public AnimalSelectPop animalSelectPop;
	public SkillUpgradeConfirmPop skillUpgradeConfirmPop;
	public SkillUpgradeResultPop skillUpgradeResultPop;
	public UIButton blockUpBtn;
	
	public GameObject blockUpgradeFxObj;
	
	public override void Init()
	{
		base.Init ();
		animalSelectPop.Init();
		skillUpgradeConfirmPop.Init();
		skillUpgradeResultPop.Init();
	}
	
	public void UpdateBlockInfo()
	{
		SetBlockLevel(GameData.user.blockData);
	}
	
	void OnEnable()
	{
		UpdateBlockInfo();
		
		// During the block upgrade tutorial step, showing this tab restores the tutorial's shop
		// button highlight.
		if(GameData.user.tutorialStep == TutorialStep.BlockUpgradeStart)
		{
			TutorialMainMgr.Instance.RestoreShopBtnHightlight();
		}
	}
	
	private void SetBlockLevel(BlockData data)
	{
		blockLevelLabel.text = string.Format("Lv.{0}", data.level);
		blockPowerLabel.text = data.power.ToString("#,##0");
		
		// At max level, the button is disabled and MAX is shown. Otherwise the label shows the
		// next level's power from blockInfo.
		if(data.level == GameData.blockInfo.MaxLevel)
		{
			blockUpBtn.enabled = false;
			blockUpBtn.SetState(UIButtonColor.State.Disabled, true);
			blockUpgradePowerLabel.text = "MAX";
			blockupgradeCostLabel.text = "MAX";
		}
		else
		{
			blockUpgradePowerLabel.text = GameData.blockInfo.GetBlockData(data.level + 1).power.ToString("#,##0");
			blockupgradeCostLabel.text = data.upgradeCost.ToSympleString();
			
			// For example, a cost of 500 with 400 gold gives a red cost label and a disabled
			// button.
			if(data.upgradeCost <= GameData.user.gold)
			{
				blockupgradeCostLabel.color = Color.white;
				blockUpBtn.enabled = true;
				blockUpBtn.SetState(UIButtonColor.State.Normal, true);
			}
			else
			{
				blockupgradeCostLabel.color = Color.red;
				blockUpBtn.enabled = false;
				blockUpBtn.SetState(UIButtonColor.State.Disabled, true);				
			}
		}
	}
	
	public void OnClickUpgradeBlock()
	{
		LargeInt gold = GameData.user.gold;
		LargeInt upgradeCost = GameData.user.blockData.upgradeCost;
		
		// Gold is checked again here rather than trusting the button state.
		if(gold < upgradeCost)
		{
			return;
		}
		
		AudioManager.Instance.Play(SoundList.Instance.FX_UPGRADE);
		
		GameData.user.gold -= upgradeCost;
		goldLabel.Number = GameData.user.gold;
		
		if(GameData.user.tutorialStep == TutorialStep.BlockUpgradeWait)
		{
			TutorialMainMgr.Instance.BlockUpgradeComplete();
			goldLabel.Number = GameData.user.gold;
			GameData.user.Save();
		}
		
		// Replaces the block data with the table entry for the next level, which carries the new
		// power and the next cost.
		GameData.user.blockData = GameData.blockInfo.GetBlockData(GameData.user.blockData.level + 1);
		
		GameData.user.Save ();
		
		blockUpgradeFxObj.SetActive(true);
		UpdateBlockInfo();
		// Gold went down, so the skill board's affordability is recomputed.
		skillBoard.UpdateUpgradeCost();
		
		Singleton<AchieveMgr>.Instance.UpdateBlockUpgrade();
	}
	
	public void OnClickAnimalSelect()
	{
		int sum = 0;
		
		// The selection popup opens only if at least one skill has a level; a total of zero means
		// none is unlocked.
		foreach(int level in GameData.user.skillLevel)
		{
			sum += level;
		}
		
		if(sum > 0)
		{
			animalSelectPop.Pop();
		}
	}
	
	public void OnClickSkillUpgrade()
	{
		if(skillBoard.Level == GameData.skillInfo.MaxLevel)
		{
			Debug.LogWarning("THIS SKILL LEVE IS MAX");
		}
		else
		{
			AudioManager.Instance.Play(SoundList.Instance.FX_UPGRADE);
			skillUpgradeConfirmPop.AnimalID = skillBoard.AnimalID;
			skillUpgradeConfirmPop.Level = skillBoard.Level;
			skillUpgradeConfirmPop.Description = skillBoard.Description;
			skillUpgradeConfirmPop.Pop();
		}
	}
	
	public void OnClickSkillConfirm()
	{
		skillUpgradeConfirmPop.Close();
		
		// Affordability is checked again at confirm time, because gold can change while the popup
		// is open.
		if(skillBoard.UpgradeCost <= GameData.user.gold)
		{
			GameData.user.gold -= skillBoard.UpgradeCost;
			// skillLevel is indexed by the SkillType value.
			GameData.user.skillLevel[(int)skillBoard.SkillType] ++;
			GameData.user.Save();
			
			goldLabel.Number = GameData.user.gold;
			
			skillBoard.Level = GameData.user.skillLevel[(int)skillBoard.SkillType];
			skillBoard.Description = GameData.skillInfo.GetDescription(skillBoard.SkillType, skillBoard.Level);
			skillBoard.UpgradeCost = GameData.skillInfo.GetUpgradeCost(skillBoard.SkillType, skillBoard.Level);
			
			// The animal comes from the confirm popup, which was filled from the board before the
			// upgrade.
			skillUpgradeResultPop.AnimalID = skillUpgradeConfirmPop.AnimalID;
			skillUpgradeResultPop.Level = skillBoard.Level;
			skillUpgradeResultPop.Description = skillBoard.Description;
			skillUpgradeResultPop.Pop();
			
			// Refreshes the block row, because its button state depends on the gold that was just
			// spent.
			UpdateBlockInfo();
			
			Singleton<AchieveMgr>.Instance.UpdateSkillUpgrade(skillBoard.SkillType);
		}
	}
	
	public void OnChangeSkill(SkillListItem skillItem)
	{
		animalSelectPop.Close();
		skillBoard.AnimalID = skillItem.AnimalID;
		skillBoard.Description = skillItem.Description;
		skillBoard.Level = skillItem.Level;
		skillBoard.UpgradeCost = GameData.skillInfo.GetUpgradeCost(skillItem.SkillType, skillItem.Level);
		// Saved here so that SkillBoard.UpdateUpgradeCost restores this animal the next time it is
		// enabled.
		PlayerPrefs.SetInt("LastSkillAnimalID", skillBoard.AnimalID);
	}
}
