/*
 * Fills the before and after maximum gold labels, then opens the popup.
 */
using UnityEngine;

public class TroupeUpgradeResult : Popup {

	public UILabel beforeGoldLabel;
	public UILabel resultGoldLabel;
	
	public void Pop(LargeInt beforeGold, LargeInt resultGold){
		beforeGoldLabel.text = beforeGold.ToSympleString();
		resultGoldLabel.text = resultGold.ToSympleString();
		
		base.Pop();
	}
}
