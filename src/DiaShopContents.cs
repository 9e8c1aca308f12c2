/*
 * Diamond shop tab. Init spawns one prefab row per fixed price entry, stacks the rows down the
 * scroll view and wires each button to OnClickItem with its own row. OnClickItem starts an in-app
 * purchase, and the result callback credits the diamonds, saves and updates the label.
 */
using UnityEngine;

public class DiaShopContents : TabContents 
{
	public GameObject diaItemPrefab;
	
	public CountingLabel diaLabel;
	
	private UIScrollView scrollView;
	private DiaShopItem[] itemList;
	
	/// <summary>
	/// Prices are picked once, from the language at field initialization; Spanish uses the first
	/// price of each pair.
	/// </summary>
	private readonly DiaShopData[] dataList = new DiaShopData[]{
	new DiaShopData((LocalLanguage.language == SystemLanguage.Spanish) ? 1.03f : 0.99f,  10, "cash_icon_1", StrMgr.GetDiaItemStr(StrMgr.DiaShopKey.Dia10)),
	new DiaShopData((LocalLanguage.language == SystemLanguage.Spanish) ? 5.2f : 4.5f,  50, "cash_icon_2", StrMgr.GetDiaItemStr(StrMgr.DiaShopKey.Dia50)),
	new DiaShopData((LocalLanguage.language == SystemLanguage.Spanish) ? 9.35f : 8.4f, 100, "cash_icon_3", StrMgr.GetDiaItemStr(StrMgr.DiaShopKey.Dia100)),
	new DiaShopData((LocalLanguage.language == SystemLanguage.Spanish) ? 93.51f : 84.03f,  1000, "cash_icon_4", StrMgr.GetDiaItemStr(StrMgr.DiaShopKey.DIa1000))
	};
	
	public override void Init ()
	{
		base.Init ();
		
		scrollView = gameObject.GetComponent<UIScrollView>();
		itemList = new DiaShopItem[dataList.Length];
		for(int i=0; i<dataList.Length; i++)
		{
			GameObject item = Instantiate(diaItemPrefab) as GameObject;
			// The index is padded to three digits, so row 2 gets the suffix _002.
			item.name = string.Format("{0}_{1:D3}",item.name, i);
			item.transform.parent = transform;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = GetItemPosition(i);

			itemList[i] = item.GetComponent<DiaShopItem>();
			//데이터 초기화시켜주고.
			itemList[i].SetData(dataList[i]);
			
			//onclick eventset
			EventDelegate ed = new EventDelegate(this,"OnClickItem");
			EventDelegate.Parameter param = new EventDelegate.Parameter(itemList[i]);
			param.expectedType = typeof(DiaShopItem);
			ed.parameters[0] = param;
			itemList[i].btn.onClick.Add(ed);
		}
		scrollView.Scroll(1f);
	}
	
	public Vector3 GetItemPosition(int index)
	{
		// Rows sit 227 units apart going down: index 2 goes to y = -454.
		return new Vector3(0, (-227)*index, 0);
	}
	
	private bool purchaseLock;
	private string pruductID;
	private int buyDia;
	public void OnClickItem(DiaShopItem item)
	{
		// purchaseLock lets only one purchase run until PurchaseResult clears it.
		if(purchaseLock)
			return;
		
		purchaseLock = true;
		// The product ID comes from the diamond amount; for example, 100 gives 100dia.
		pruductID = string.Format("{0}dia",item.Dia);
		buyDia = item.Dia;
		DRARIRAInapp.Instance.PurchaseProduct(true, pruductID, PurchaseResult);
	}
	
	private void PurchaseResult(bool result)
	{
		// A callback that arrives with no purchase pending is ignored.
		if(!purchaseLock)
			return;
		
		if(result)
		{
			AudioManager.Instance.Play(SoundList.Instance.FX_GOLD);
			GameData.user.dia += buyDia;
			GameData.user.Save();
			diaLabel.Number = GameData.user.dia;
			
			//업적	
			Singleton<AchieveMgr>.Instance.BuyDia();
		}	
		// The lock is also released on failure, so the user can try again.
		purchaseLock = false;
	}
}
