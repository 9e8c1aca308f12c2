/*
 * Confirms a troupe upgrade. It shows the current and next maximum gold and the cost, and enables
 * the button only when the player can pay. UpdateData caches upgradeCost and nextMaxOutput, and
 * OnClickUpgrade relies on them, so Pop must run before a click. A successful upgrade takes the
 * gold, raises the level and maximum, saves, shows the result popup, and refreshes both popups.
 */
using UnityEngine;

public class TroupeUpgradeConfirmPop : Popup {
	
	public UILabel currentMaxGoldLabel;
	public UILabel nextMaxGoldLabel;
	public UILabel upgradeCostLabel;
	
	public TroupeUpgradePop firstPop;
	
	public TroupeUpgradeResult resultPop;
	
	public UIButton upgradeBtn;
	
	TroupeData data;
	
	int upgradeCost;
	int nextMaxOutput;
	
	void Awake () {
		resultPop.Init();
	}
	
	public void Pop(TroupeData data){
		this.data = data;
		
		UpdateData();
		
		base.Pop();
	}
	
	void UpdateData(){
		currentMaxGoldLabel.text = data.maximumGold.ToSympleString();
		
		// At max level both labels read "MAX LEVEL" and the button is disabled.
		if(data.level == GameData.outputInfo.MaxLevel){
			nextMaxGoldLabel.text = "MAX LEVEL";
			upgradeCostLabel.text = "MAX LEVEL";
			
			upgradeBtn.enabled = false;
			upgradeBtn.SetState(UIButtonColor.State.Disabled, true);
		}else{
			// The next maximum comes from level+1, while the cost is keyed by the current level.
			nextMaxOutput = GameData.outputInfo.GetMaxOutput(data.AnimalID, data.level+1);
			upgradeCost = GameData.outputInfo.GetupgradeCost(data.AnimalID, data.level);
			
			nextMaxGoldLabel.text = new LargeInt(nextMaxOutput).ToSympleString();
			upgradeCostLabel.text = new LargeInt(upgradeCost).ToSympleString();
			
			// If the cost is more than the player's gold, the label turns red and the button is
			// disabled.
			if(upgradeCost > GameData.user.gold){
				upgradeCostLabel.color = Color.red;
				
				upgradeBtn.enabled = false;
				upgradeBtn.SetState(UIButtonColor.State.Disabled, true);
			}else{
				upgradeCostLabel.color = Color.white;
				
				upgradeBtn.enabled = true;
				upgradeBtn.SetState(UIButtonColor.State.Normal, true);
			}
		}
	}
	
	public void OnClickUpgrade(){
		// Checks again here because the button state can be out of date.
		if(data.level >= GameData.outputInfo.MaxLevel){
			Debug.Log("Is MAX LEVEL");
			return;
		}
		
		if(GameData.user.gold < upgradeCost){
			Debug.Log("Show me the money");
			return;
		}

		// Captured before it is overwritten, so the result popup can show the before and after
		// values.
		LargeInt beforeOutput = data.maximumGold;
		
		GameData.user.gold -= upgradeCost;
		
		data.maximumGold = nextMaxOutput;
		++data.level;
		
		GameData.troupe.Save();
		GameData.user.Save();
		MainManager.Instance.goldLabel.Number = GameData.user.gold;
	
		resultPop.Pop(beforeOutput, nextMaxOutput);
		firstPop.UpdateData();
		UpdateData();
	}
}
