// Stand-in for the game's MainScene file, its troupe: TroupeManager with the list of troupe rows,
// the gold burst, the wake-up marks and the upgrade popups (upgrade → confirm → result, side by
// side so that closing one leaves the next up).
using UnityEngine;

namespace Host
{
	public static partial class MainScene
	{
		static TroupeManager MakeTroupe(Transform parent)
		{
			TroupeManager troupe = MakePopup<TroupeManager>("TroupePop", parent, main, "OnCloseTroupe");
			OnTap(troupe.backgroundObj, main, "OnCloseTroupe");
			LocalText("Title", troupe, "Animal troupe", "Tropa de animales");
			troupe.totalAnimalLabel = Host.Build.Label("TotalAnimals", troupe);
			troupe.goldOutputLabel = Host.Build.Label("GoldOutput", troupe);
			troupe.goldLabel = goldLabel;
			troupe.troupePrefab = MainPrefabs.TroupePrefab;

			// Tall enough to hold every stage's row at once.
			InfinityScrollView list = Host.Build.Add<InfinityScrollView>("TroupeList", troupe);
			list.panel.baseClipRegion = new Vector4(0f, 0f, 600f, 1600f);
			troupe.scrollView = list;
			troupe.troupeSet = list.transform;

			UIButton all = Host.Build.Button("GetGoldAllBtn", troupe, troupe, "OnClickGetGoldAll");
			all.gameObject.AddComponent<LocalBtn>().spriteName = "troupe_get_all_btn";
			troupe.getGoldAllBtn = all;

			troupe.goldBombObj = MakeGoldsBomb(troupe);

			WakeUpMarkMgr wake = Host.Build.Add<WakeUpMarkMgr>("WakeUpMarks", troupe);
			wake.wakeUpPrefab = MainPrefabs.WakeUpMarkPrefab;

			troupe.upgradePop = MakeTroupeUpgrade(troupe);
			return troupe;
		}

		// Coins bursting out: the sprite animation and a fade, whose end hides it (GoldsBomb).
		static GameObject MakeGoldsBomb(TroupeManager troupe)
		{
			UISprite sprite = Host.Build.Sprite("GoldsBomb", troupe, "coin_ani_01");
			GoldsBomb bomb = sprite.gameObject.AddComponent<GoldsBomb>();
			bomb.sprite = sprite;
			bomb.ani = sprite.gameObject.AddComponent<UISpriteAnimation>();
			bomb.ani.spriteNames = new string[] { "coin_ani_01", "coin_ani_02", "coin_ani_03", "coin_ani_04", "coin_ani_05" };
			bomb.ani.framesPerSecond = 10;
			bomb.ani.loop = false;
			bomb.twAlpha = sprite.gameObject.AddComponent<TweenAlpha>();
			bomb.twAlpha.from = 1f;
			bomb.twAlpha.to = 0f;
			bomb.twAlpha.duration = 0.8f;
			return Host.Build.Hidden(sprite.gameObject);
		}

		static TroupeUpgradePop MakeTroupeUpgrade(TroupeManager troupe)
		{
			TroupeUpgradePop up = MakePopup<TroupeUpgradePop>("UpgradePop", troupe.transform);
			up.animalImg = Host.Build.Sprite("Animal", up);
			up.nameLabel = Host.Build.Label("Name", up);
			LocalText("MaxGoldTitle", up, "Max gold", "Oro máximo");
			up.maxGoldLabel = Host.Build.Label("MaxGold", up);
			LocalText("OutputTitle", up, "Gold per hour", "Oro por hora");
			up.outputLabel = Host.Build.Label("Output", up);
			up.skillIcon = Host.Build.Trigger("SkillIcon", up, up, "OnClickSkill").GetComponent<UISprite>();
			up.skillPopObj = SkillText("SkillPop", up, up, "OnFinishedSkillText", out up.skillDescriptionLabel);
			up.upBtn = Host.Build.Button("LevelUpBtn", up, up, "OnClickUpgrade");

			TroupeUpgradeConfirmPop confirm = MakePopup<TroupeUpgradeConfirmPop>("UpgradeConfirmPop", troupe.transform);
			confirm.currentMaxGoldLabel = Host.Build.Label("MaxGold", confirm);
			confirm.nextMaxGoldLabel = Host.Build.Label("NextMaxGold", confirm);
			confirm.upgradeCostLabel = Host.Build.Label("Cost", confirm);
			confirm.upgradeBtn = Host.Build.Button("ConfirmBtn", confirm, confirm, "OnClickUpgrade");
			confirm.firstPop = up;

			TroupeUpgradeResult result = MakePopup<TroupeUpgradeResult>("UpgradeResultPop", troupe.transform);
			result.beforeGoldLabel = Host.Build.Label("BeforeGold", result);
			result.resultGoldLabel = Host.Build.Label("ResultGold", result);
			Host.Build.Button("OkBtn", result, result, "Close");
			confirm.resultPop = result;

			up.confirmPop = confirm;
			return up;
		}
	}
}
