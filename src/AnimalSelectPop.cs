/*
 * Fills the skill grid each time the popup is enabled. It pairs the grid's children with the
 * user's skill levels and animal IDs by position, hides the rows with no level, then repositions
 * the grid.
 */
using UnityEngine;

public class AnimalSelectPop : Popup 
{
	
	private SkillListItem[] listItem;
	
	public UIGrid grid;
	
	private void OnEnable()
	{
		Transform items = grid.transform;
		listItem = new SkillListItem[items.childCount];
		
		int[] skillLevels = GameData.user.skillLevel;
		for(int i=0; i<items.childCount; i++)
		{
			listItem[i] = items.GetChild(i).GetComponent<SkillListItem>();
			// A level of zero or below hides the row.
			if(skillLevels[i] > 0)
			{
				listItem[i].gameObject.SetActive(true);
				listItem[i].AnimalID = GameData.skillInfo.AnimalIDs[i];
				listItem[i].Level = skillLevels[i];
				listItem[i].Description = GameData.skillInfo.GetDescription(listItem[i].SkillType, skillLevels[i]);
			}
			else
			{
				listItem[i].gameObject.SetActive(false);
			}
		}
		
		grid.enabled = true;
		grid.Reposition();
	}
	
	
}
