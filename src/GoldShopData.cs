/*
 * Value record for one gold shop row: item type, diamond price, icon sprite name and description,
 * applied to a row by GoldItem.SetData.
 */
using UnityEngine;

public struct GoldShopData
{
	public GoldShopItemType type;
	public int dia;
	public string iconName;
	public string description;
	
	public GoldShopData(GoldShopItemType type, int dia, string iconName, string description)
	{
		this.type = type;
		this.dia = dia;
		this.iconName = iconName;
		this.description = description;
	}
}
