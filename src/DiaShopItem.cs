/*
 * Displays one diamond shop row. Each property setter pushes its value straight into the matching
 * sprite or label, and SetData applies a whole DiaShopData.
 */
using UnityEngine;

public class DiaShopItem : MonoBehaviour 
{
	/// <summary>
	/// The amount picks the number sprite; for example, 50 gives text_50_dia.
	/// </summary>
	private const string dia_num_format = "text_{0}_dia";
	public UISprite diaIcon;
	public UISprite diaNumFont;
	
	public UILabel costLabel;
	public UIButton btn;
	
	public UILabel description;
	
	float cost;
	int dia;
	
	public int Dia
	{
		get { return dia;}
		set 
		{
			dia = value;
			diaNumFont.spriteName = string.Format(dia_num_format, value);
			diaNumFont.MakePixelPerfect();
		}
	}
	
	public float Cost
	{
		get{	return cost;}
		set
		{
			cost = value;
			// The price shows two decimals, so 4.5 appears as 4.50.
			costLabel.text = value.ToString("F2");
		}
	}
	
	public string IconName
	{
		set
		{
			diaIcon.spriteName = value;
			diaIcon.MakePixelPerfect();
		}
	}
	
	public string Description
	{
		set
		{
			description.text = value;
		}
	}
	
	public void SetData(DiaShopData data)
	{
		Cost = data.cost;
		Dia = data.dia;
		IconName = data.iconName;
		Description = data.description;
	}
}
