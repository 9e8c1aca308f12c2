/*
 * Sells timed boosts for diamonds, built from a fixed data table. Init creates one row per entry,
 * stacks the rows downward and gives each row's button a click delegate that carries that row. A
 * click takes the diamonds and saves first, then tries the boost; if the boost cannot start, the
 * matching Act method refunds the diamonds. Timed boosts lock their buy button with a coroutine
 * that ticks once a second until the remaining time reaches zero. Unity stops coroutines when the
 * object is deactivated, so OnEnable restarts them from saved state; OnEnable reads itemList, so
 * Init must run before the tab is first shown.
 */
using UnityEngine;
using System.Collections;
using System;

public class GoldShopContents : TabContents
{
	public GameObject goldItemPrefab;
	public LargeCountingLabel goldLabel;
	public CountingLabel diaLabel;
	public Popup diaMsgPop;
	
	private UIScrollView scrollView;
	
	private GoldItem[] itemList;
	/// <summary>
	/// SetDoubleProduction and SetDoubleAnimal address rows by the fixed indices 1 and 2, so this
	/// order must stay DoubleGold, DoubleProduction, DoubleAnimal.
	/// </summary>
	private readonly GoldShopData[] dataList = new GoldShopData[]
	{
		new GoldShopData(GoldShopItemType.DoubleGold, 10, "gold_icon_2", StrMgr.GetGoldItemStr(StrMgr.GoldShopKey.DoubleGold)),
		new GoldShopData(GoldShopItemType.DoubleProduction, 20, "gold_icon_3", StrMgr.GetGoldItemStr(StrMgr.GoldShopKey.DoubleProduction)),
		new GoldShopData(GoldShopItemType.DoubleAnimal, 50, "double animal_icon", StrMgr.GetGoldItemStr(StrMgr.GoldShopKey.DoubleAnimal)),					
	};
	
	public override void Init()
	{
		base.Init ();
		diaMsgPop.Init ();
		
		scrollView = gameObject.GetComponent<UIScrollView> ();
		
		itemList = new GoldItem[dataList.Length];

		for(int i=0; i<dataList.Length; ++i)
		{
			GameObject obj = Instantiate(goldItemPrefab) as GameObject;
			// Appends the index padded to three digits, so the third row's clone name ends in
			// _002.
			obj.name = string.Format("{0}_{1:D3}", obj.name, i);
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = GetItemPosition(i);

			itemList[i] = obj.GetComponent<GoldItem>();
			itemList[i].SetData(dataList[i]);

			// NGUI finds OnClickItem by name on this component and passes this row in the
			// delegate's single parameter slot, so one handler serves every row.
			EventDelegate delegateFuc = new EventDelegate(this, "OnClickItem");
			EventDelegate.Parameter param = new EventDelegate.Parameter(itemList[i]);
			param.expectedType = typeof(GoldItem);
			delegateFuc.parameters[0] = param;
			itemList[i].btn.onClick.Add(delegateFuc);
		}

		scrollView.Scroll(1f);
	}
	
	public Vector3 GetItemPosition(int index)
	{
		// Rows are 227 units apart going down; for example, index 2 sits at y = -454.
		return new Vector3(0.0f, -227 * index, 0.0f);
	}
	
	public void OnClickItem(GoldItem item)
	{
		// Shows the not-enough-diamonds popup and charges nothing.
		if(item.Dia > GameData.user.dia)
		{
			diaMsgPop.Pop();
			return;
		}
		
		// Diamonds are deducted and saved before the boost is tried; each Act method gives them
		// back itself when the boost is refused.
		GameData.user.dia -= item.Dia;
		GameData.user.Save();

		AudioManager.Instance.Play(SoundList.Instance.FX_GOLD);
		
		diaLabel.Number = GameData.user.dia;		
		
		switch(item.Type)
		{
		case GoldShopItemType.DoubleGold:
			ActDoubleGold(item);
			break;
		case GoldShopItemType.DoubleProduction:
			ActDoubleProduction(item);
			break;
		case GoldShopItemType.DoubleAnimal:
			ActDoubleAnimal(item);
			break;
		}
	}
	
	private void ActDoubleGold(GoldItem item)
	{
		// Applies only if doubled gold stays within the cap. With gold 600 and a cap of 1000, 1200
		// exceeds the cap, so the price is refunded instead.
		if(GameData.user.gold*2 <= GameData.User.GetMaxGold())
		{
			GameData.user.gold *= 2;
			GameData.user.Save();

			goldLabel.Number = GameData.user.gold;
			
			Singleton<AchieveMgr>.Instance.BuyDoubleGold();
		}
		else
		{
			// 2배 했을 때 최대값이 넘어가게 되는경우 되돌려준다.
			GameData.user.dia += item.Dia;
			GameData.user.Save();
			diaLabel.Number = GameData.user.dia;
		}
	}
	
	private void ActDoubleProduction(GoldItem item)
	{
        // Refused when gold is already at or above the cap. Because && short-circuits,
        // StartDoubleProduction is not even called in that case.
        if (GameData.User.GetMaxGold() > GameData.user.gold && Singleton<DoubleProduction>.Instance.StartDoubleProduction(goldLabel))
        {
			Singleton<AchieveMgr>.Instance.BuyDoubleProduction();

            StartCoroutine(ReactivationDoubleProduction(item));
        }
		else
		{
			GameData.user.dia += item.Dia;
			GameData.user.Save();
			diaLabel.Number = GameData.user.dia;
	    }
	}
	
	private void ActDoubleAnimal(GoldItem item)
	{
		if(GameData.troupe.StartDoubleCatch())
		{
			StartCoroutine(ReactivationDoubleAnimal(item));
			
			Singleton<AchieveMgr>.Instance.BuyDoubleAnimal();
		}
		else
		{
			GameData.user.dia += item.Dia;
			GameData.user.Save();
			diaLabel.Number = GameData.user.dia;			
		}
	}
	
	private IEnumerator ReactivationDoubleProduction(GoldItem item)
	{
		item.BuyBtnEnable = false;

		// Polls the shared DoubleProduction timer each second, shows its remaining time on the
		// row, and re-enables buying once it reaches zero.
		while(Singleton<DoubleProduction>.Instance.RemainTime > TimeSpan.Zero)
		{
			item.ReactivationTime = Singleton<DoubleProduction>.Instance.RemainTime;
			yield return new WaitForSeconds(1.0f);
		}
		
		item.BuyBtnEnable = true;
	}
	
	private IEnumerator ReactivationDoubleAnimal(GoldItem item)
	{
		item.BuyBtnEnable = false;
		
		// Remaining time is worked out from the saved end time against the local clock and
		// recomputed after every one-second wait.
		TimeSpan remainTime = GameData.troupe.endTimeDoubleCatch.Subtract(DateTime.Now);
		
		while(remainTime > TimeSpan.Zero)
		{
			item.ReactivationTime = remainTime;
			yield return new WaitForSeconds(1.0f);
			remainTime = GameData.troupe.endTimeDoubleCatch.Subtract(DateTime.Now);
		}
		
		// This countdown also clears and saves the double catch flag when it ends.
		GameData.troupe.useDoubleCatch = false;
		GameData.troupe.Save();
		
		item.BuyBtnEnable = true;
	}
	
	/// <summary>
	/// Rebuilds both buttons' states from saved troupe data each time the tab is shown.
	/// </summary>
	private void OnEnable()
	{
		SetDoubleProduction();
		SetDoubleAnimal();
	}
	
	private void SetDoubleProduction()
	{
		if(GameData.troupe.useDoubleProduction)
		{
			StartCoroutine(ReactivationDoubleProduction(itemList[1]));
		}
		else
		{
			itemList[1].BuyBtnEnable = true;
		}
	}
	
	private void SetDoubleAnimal()
	{
		if(GameData.troupe.IsActiveDoubleCatch())
		{
			StartCoroutine(ReactivationDoubleAnimal(itemList[2]));
		}
		else
		{
			itemList[2].BuyBtnEnable = true;
		}
	}
}
