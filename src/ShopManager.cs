/*
 * Pops the shop with a chosen tab already selected: gold opens tab 1 and diamonds tab 2.
 */
using UnityEngine;

public class ShopManager : Popup
{
	public TabButtonMgr tabMgr;
	
	public override void Init ()
	{
		base.Init ();
		tabMgr.Init();		
	}
	
	public void OpenGoldShop()
	{
		OpenShop(1);
	}
	
	public void OpenDiaShop()
	{
		OpenShop(2);
	}
	
	private void OpenShop(int index)
	{		
		tabMgr.SelectItem(index);
		Pop ();
	}
}
