/*
 * Displays one gold shop row, with setters that write into its labels and sprites. BuyBtnEnable
 * switches between showing the diamond price with an active button and showing the countdown
 * label.
 */
using UnityEngine;
using System;


public class GoldItem : MonoBehaviour 
{
	private const string title_format = "title_{0}_{1}";
	public UILabel diaLabel;
	public UILabel remainLabel;
	public UISprite iconImg;
	public UISprite titleImg;
	public UISprite diaImg;
	public UILabel descriptionLabel;
	public UIButton btn;
	
	private int dia;
	private GoldShopItemType type;
	
	public int Dia
	{
		get { return dia;}
		set 
		{
			dia = value;
			diaLabel.text = value.ToString();
		}
	}
	
	public GoldShopItemType Type
	{
		get { return type;}
		set
		{
			type = value;
			// The title sprite name joins the item type and the current language into
			// title_{type}_{language}.
			titleImg.spriteName = string.Format(title_format, value.ToString(),LocalLanguage.language.ToString());
			titleImg.MakePixelPerfect();
		}
	}
	
	public string Description
	{
		set
		{
			descriptionLabel.text = value;
		}
	}
	
	public string IconName
	{
		set
		{
			iconImg.spriteName = value;
			iconImg.MakePixelPerfect();
		}
	}
	
	public TimeSpan ReactivationTime
	{
		set
		{
			// Only the minutes and seconds parts are shown, two digits each, so 3 min 7 s reads
			// 03:07.
			remainLabel.text = string.Format("{0:D2}:{1:D2}", value.Minutes, value.Seconds);
		}
	}
	
	public bool BuyBtnEnable
	{
		set
		{
			diaLabel.enabled = value;
			diaImg.enabled = value;
			
			remainLabel.enabled = !value;
			
			btn.enabled = value;
		}
	}
	
	public void SetData(GoldShopData data)
	{
		Dia = data.dia;
		Type = data.type;
		Description = data.description;
		IconName = data.iconName;
	}
}
