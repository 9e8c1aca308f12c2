/*
 * One pooled row of the stage list. SetData copies a StageData's number, name and animals into the
 * row. Select and Deselect swap the background sprite and write the flag back into that StageData,
 * so a recycled row shows the same highlight again.
 */
using UnityEngine;

public class StageListItem : ScrollViewItem
{
	/// <summary>
	/// The number is padded to three digits; for example, 7 gives StageListItem 007.
	/// </summary>
	private const string NAME_FORMAT = "StageListItem {0:000}";
	private const string DESELECT_BG_NAME = "stage_select_popup_in";
	private const string SELECT_BG_NAME = "stage_select_popup_in_select";
	
	public UILabel stageNameLabel;
	public UISprite bgSprite;
	
	public Transform animalSet;
	
	private int stageNumber;
	private GameData.StageData data;
	
	#region property
	public string Name
	{
		get{ return stageNameLabel.text;}
	}
	#endregion
	
	public override void SetData<T>(T data)
	{
		GameData.StageData stageData = data as GameData.StageData;
		this.data = stageData;
		
		stageNumber = stageData.StageNumber;
		stageNameLabel.text = stageData.StageName;
		SetAnimalData(stageData.animalIDs);
		if(stageData.IsSelect)
			Select();
		else
			Deselect();
	}
	
	private void SetAnimalData(int[] animalIDs)
	{
		// Shows one monster per animal ID. Child slots beyond the number of IDs are hidden, and
		// IDs beyond the number of slots are ignored.
		for(int i=0; i<animalSet.childCount;i++)
		{
			Monster monster = animalSet.GetChild(i).GetComponent<Monster>();
			if(i < animalIDs.Length) // 적용시킨다..
			{
				MonsterData data = GameData.monsterInfo.GetMonsterData(animalIDs[i]);
				monster.SetData(data);
			}
			monster.gameObject.SetActive(i< animalIDs.Length);
		}
	}
	
	public int GetStageNumber()
	{
		return stageNumber;
	}
	
	public void Select()
	{
		bgSprite.spriteName = SELECT_BG_NAME;
		bgSprite.MakePixelPerfect();
		data.IsSelect = true;
	}
	
	public void Deselect()
	{
		bgSprite.spriteName = DESELECT_BG_NAME;
		bgSprite.MakePixelPerfect();
		data.IsSelect = false;
	}
}
