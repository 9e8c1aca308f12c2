/*
 * One booster slot. It shows the price and a selection mark that ToggleButton flips, and turns the
 * price red when the item can't be afforded. It can also lift all its sprites above the other UI
 * for a tutorial highlight and later drop them back.
 */
using UnityEngine;

public class BoosterItemUI : MonoBehaviour 
{
	public UISprite itemImg;
	public UISprite selectImg;
	public UILabel itemCostLabel;
	public int Index;
	
	private int cost;
	private bool isSelect;
	
	public string Content;
	
	private PuzzleItem itemType;
	public PuzzleItem ItemType
	{
		get{return itemType;}
		set
		{
			itemType = value;
			
		}
	}
	
	public int Cost
	{
		get{	return cost;	}
		set
		{
			cost = value;
			// A cost of zero shows the localized free text in white instead of a number.
			if(cost == 0)
			{
				itemCostLabel.color = Color.white;
				itemCostLabel.text = StrMgr.GetStr((int)StrMgr.Etc.Free);
			}
			else
			{
				itemCostLabel.text = string.Format("{0}",value);
			}
		}
	}
	
	private bool isUseable = true;
	public bool IsUseable
	{
		get{return isUseable;}
		set
		{
			isUseable = value;
			if(value)
				itemCostLabel.color = Color.white;
			else
				itemCostLabel.color = Color.red;
		}
	}
	
	public bool IsSelect
	{
		get{	return isSelect;}
		set
		{
			isSelect = value;
			selectImg.gameObject.SetActive(isSelect);
		}
	}
	
	public bool ToggleButton()
	{
		IsSelect = !IsSelect;
		return isSelect;
	}
	
	private int[] spriteDepths;
	private int minDepth;
	private int addDepth;
	private UISprite[] sprites;
	void Awake()
	{
		// The selection mark is shown briefly so that GetComponentsInChildren, which skips
		// inactive objects, also records its sprite.
		selectImg.gameObject.SetActive(true);
		minDepth = 1000;
		sprites = transform.GetComponentsInChildren<UISprite>();
		spriteDepths = new int[sprites.Length];
		for(int i=0;i<sprites.Length; i++)
		{
			spriteDepths[i] = sprites[i].depth;
			if(sprites[i].depth < minDepth)
				minDepth = sprites[i].depth;
		}
		selectImg.gameObject.SetActive(false);
	}
	
	public void SetMinDepth(int newMinDepth)
	{
		// Every sprite shifts by the same offset so that the lowest lands on newMinDepth: a lowest
		// depth of 30 and a target of 101 give an offset of 71, which RestoreDepth subtracts
		// again.
		addDepth = newMinDepth - minDepth;
		
		foreach(UISprite sprite in sprites)
		{
			sprite.depth += addDepth;
		}
	}
	
	public void RestoreDepth()
	{
		foreach(UISprite sprite in sprites)
		{
			sprite.depth -= addDepth;
		}
		addDepth = 0;
	}
}
