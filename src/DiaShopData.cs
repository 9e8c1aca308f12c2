/*
 * Value record for one diamond shop row: price, diamond amount, icon sprite name and description,
 * copied into a row by DiaShopItem.SetData.
 */
using UnityEngine;

public struct DiaShopData {
	public float cost;
	public int dia;
	public string iconName;
	public string description;
	
	public DiaShopData(float cost, int dia, string iconName, string description)
	{
		this.cost = cost;
		this.dia = dia;
		this.iconName = iconName;
		this.description = description;
	}
}
