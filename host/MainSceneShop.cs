// Stand-in for the game's MainScene file, its shop: ShopManager with TabButtonMgr's three tabs and
// their panels (block and skill upgrades, gold boosts, diamond packs) and their popups.
using UnityEngine;

namespace Host
{
	public static partial class MainScene
	{
		static ShopManager MakeShop(Transform parent)
		{
			ShopManager shop = MakePopup<ShopManager>("ShopPop", parent);
			OnTap(shop.backgroundObj, main, "AllPopupClose");

			TabButtonMgr tabs = Host.Build.Add<TabButtonMgr>("Tabs", shop);
			tabs.background = shop.board;
			shop.tabMgr = tabs;

			string[] names = { "UpgradeTab", "GoldTab", "DiaTab" };
			string[][] texts = { new string[] { "Upgrade", "Mejoras" }, new string[] { "Gold", "Oro" }, new string[] { "Diamonds", "Diamantes" } };
			tabs.buttons = new TabButton[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				GameObject go = Host.Build.Obj(names[i], tabs, typeof(UISprite));
				go.GetComponent<UISprite>().spriteName = "shop_tab";
				TabButton tab = go.AddComponent<TabButton>();
				tab.iconImg = Host.Build.Sprite("Icon", tab, "shop_tab_icon_" + i);
				LocalText("Label", tab, texts[i][0], texts[i][1]);
				go.AddComponent<UIButton>().onClick.Add(Host.Build.Call(tabs, "OnClickButton", tab));
				tabs.buttons[i] = tab;
			}

			tabs.contents = new TabContents[] { MakeUpgradeShop(shop), MakeGoldShop(shop), MakeDiaShop(shop) };
			return shop;
		}

		static UpgradeShopContents MakeUpgradeShop(ShopManager shop)
		{
			UpgradeShopContents up = Host.Build.Add<UpgradeShopContents>("UpgradeShop", shop);
			up.goldLabel = goldLabel;

			LocalText("BlockTitle", up, "Block power", "Poder del bloque");
			up.blockLevelLabel = Host.Build.Label("BlockLevel", up);
			up.blockPowerLabel = Host.Build.Label("BlockPower", up);
			up.blockUpgradePowerLabel = Host.Build.Label("BlockNextPower", up);
			up.blockUpBtn = Host.Build.Button("BlockUpBtn", up, up, "OnClickUpgradeBlock");
			up.blockupgradeCostLabel = Host.Build.Label("Cost", up.blockUpBtn);
			blockUpgradeBtn = up.blockUpBtn.gameObject;

			BlockUpgradeFx fx = Host.Build.Add<BlockUpgradeFx>("BlockUpgradeFx", up);
			fx.edgeImg = Host.Build.Sprite("Edge", fx, "upgrade_fx_edge");
			fx.lightImg = Host.Build.Sprite("Light", fx, "upgrade_fx_light");
			fx.arrowImg = Host.Build.Sprite("Arrow", fx, "upgrade_fx_arrow");
			up.blockUpgradeFxObj = Host.Build.Hidden(fx.gameObject);

			up.skillBoard = MakeSkillBoard(up);
			Host.Build.Button("AnimalSelectBtn", up, up, "OnClickAnimalSelect").GetComponent<UISprite>().spriteName = "skill_change_btn";
			up.animalSelectPop = MakeAnimalSelectPop(up);

			up.skillUpgradeConfirmPop = MakeSkillPop<SkillUpgradeConfirmPop>("SkillConfirmPop", up);
			Host.Build.Button("ConfirmBtn", up.skillUpgradeConfirmPop, up, "OnClickSkillConfirm");
			up.skillUpgradeResultPop = MakeSkillPop<SkillUpgradeResultPop>("SkillResultPop", up);
			Host.Build.Button("OkBtn", up.skillUpgradeResultPop, up.skillUpgradeResultPop, "Close");
			return up;
		}

		// The chosen skill animal; its icon is a tap area (its sprite changes with the skill).
		static SkillBoard MakeSkillBoard(UpgradeShopContents up)
		{
			SkillBoard board = Host.Build.Add<SkillBoard>("SkillBoard", up);
			board.animalImg = Host.Build.Sprite("Animal", board);
			board.skillIcon = Host.Build.Trigger("SkillIcon", board, board, "OnClickSkillIcon").GetComponent<UISprite>();
			board.levelLabel = Host.Build.Label("Level", board);
			board.descriptionLabel = Host.Build.Label("Description", board);
			board.upgradeBtn = Host.Build.Button("SkillUpBtn", board, up, "OnClickSkillUpgrade");
			board.upgradeBtnBG = board.upgradeBtn.GetComponent<UISprite>();
			board.upgradeBtnBG.spriteName = "skill_upgrade_btn";
			board.upgradeCostLabel = Host.Build.Label("Cost", board.upgradeBtn);
			board.skillPopObj = SkillText("SkillPop", board, board, "OnFinishedSkillText", out board.skillPopLabel);
			return board;
		}

		// One row per skill, in SkillType order (AnimalSelectPop reads them by index).
		static AnimalSelectPop MakeAnimalSelectPop(UpgradeShopContents up)
		{
			AnimalSelectPop pop = MakePopup<AnimalSelectPop>("AnimalSelectPop", up.transform);
			UIGrid grid = Host.Build.Add<UIGrid>("Grid", pop);
			grid.arrangement = UIGrid.Arrangement.Vertical;
			grid.cellHeight = 110f;
			pop.grid = grid;
			foreach (string name in System.Enum.GetNames(typeof(SkillType)))
			{
				GameObject go = Host.Build.Obj(name, grid, typeof(UISprite));
				go.GetComponent<UISprite>().spriteName = "skill_list_bg";
				SkillListItem item = go.AddComponent<SkillListItem>();
				item.animalImg = Host.Build.Sprite("Animal", item);
				item.skillIcon = Host.Build.Sprite("SkillIcon", item);
				item.descriptionLabel = Host.Build.Label("Description", item);
				item.levelLabel = Host.Build.Label("Level", item);
				go.AddComponent<UIButton>().onClick.Add(Host.Build.Call(up, "OnChangeSkill", item));
			}
			return pop;
		}

		static T MakeSkillPop<T>(string name, UpgradeShopContents up) where T : SkillUpgradeConfirmPop
		{
			T pop = MakePopup<T>(name, up.transform);
			pop.animalImg = Host.Build.Sprite("Animal", pop);
			pop.skillIcon = Host.Build.Sprite("SkillIcon", pop);
			pop.levelLabel = Host.Build.Label("Level", pop);
			pop.descriptionLabel = Host.Build.Label("Description", pop);
			return pop;
		}

		// Gold boosts for diamonds; the rows come from goldItemPrefab (GoldShopContents.Init).
		static GoldShopContents MakeGoldShop(ShopManager shop)
		{
			GoldShopContents gold = Host.Build.Add<GoldShopContents>("GoldShop", shop);
			gold.gameObject.AddComponent<UIScrollView>().panel.baseClipRegion = new Vector4(0f, -227f, 560f, 700f);
			gold.goldItemPrefab = MainPrefabs.GoldItemPrefab;
			gold.goldLabel = goldLabel;
			gold.diaLabel = diaLabel;

			Popup msg = MakePopup<Popup>("DiaMsgPop", gold.transform);
			LocalText("Message", msg, "Not enough diamonds.", "No tienes diamantes suficientes.");
			Host.Build.Button("OkBtn", msg, msg, "Close");
			gold.diaMsgPop = msg;
			return gold;
		}

		// Diamond packs sold through the billing plug-in; the rows come from diaItemPrefab.
		static DiaShopContents MakeDiaShop(ShopManager shop)
		{
			DiaShopContents dia = Host.Build.Add<DiaShopContents>("DiaShop", shop);
			dia.gameObject.AddComponent<UIScrollView>().panel.baseClipRegion = new Vector4(0f, -340f, 560f, 900f);
			dia.diaItemPrefab = MainPrefabs.DiaShopItemPrefab;
			dia.diaLabel = diaLabel;
			return dia;
		}
	}
}
