// Stand-in for the prefab files the main screen uses: each prefab is built in code, outside the
// running scene, with what its users take from it. The stage rows' animals are GamePrefabs'
// stage animal.
using UnityEngine;

namespace Host
{
	public static class MainPrefabs
	{
		public static GameObject StageListItemPrefab;
		public static GameObject TroupePrefab;
		public static GameObject WakeUpMarkPrefab;
		public static GameObject GoldItemPrefab;
		public static GameObject DiaShopItemPrefab;

		public static void Register()
		{
			StageListItemPrefab = MakeStageListItem();
			TroupePrefab = MakeTroupe();
			WakeUpMarkPrefab = MakeWakeUpMark();
			GoldItemPrefab = MakeGoldItem();
			DiaShopItemPrefab = MakeDiaShopItem();
		}

		// StageListItem.cs: the row's background is bgSprite, the name a label, the animals go under
		// animalSet; StageSelectMgr adds the tap to UIEventTrigger.
		static GameObject MakeStageListItem()
		{
			GameObject go = Player.CreatePrefab("StageListItem");
			StageListItem item = go.AddComponent<StageListItem>();
			item.bgSprite = go.AddComponent<UISprite>();
			item.bgSprite.spriteName = "stage_select_popup_in";
			item.bgSprite.width = 450;
			item.bgSprite.height = 100;
			item.bgSprite.depth = 31;
			go.AddComponent<UIEventTrigger>();
			item.stageNameLabel = Build.Label("Name", go.transform);
			item.stageNameLabel.depth = 32;
			item.animalSet = Build.Obj("Animals", go.transform).transform;
			item.animalSet.localPosition = new Vector3(40f, 0f, 0f);
			return go;
		}

		// Troupe.cs: one row of the troupe with its gold, its animals (TroupeAnimalMgr's 18, each
		// swaying with a TweenRotation), the upgrade button and the awake / asleep effects. TroupeManager
		// adds the row's tap (UIEventTrigger) and the upgrade tap.
		static GameObject MakeTroupe()
		{
			GameObject go = Player.CreatePrefab("Troupe");
			Troupe troupe = go.AddComponent<Troupe>();
			troupe.bgSprite = go.AddComponent<UISprite>();
			troupe.bgSprite.spriteName = "Animal choir_popup_bg";
			troupe.bgSprite.width = 600;
			troupe.bgSprite.height = 190;
			go.AddComponent<UIEventTrigger>();

			troupe.bgEdgeSprite = Build.Sprite("BgEdge", go.transform, "Animal choir_popup_bg_edge");

			troupe.currentGoldLabel = Build.Add<LargeCountingLabel>("CurrentGold", go.transform);
			troupe.currentGoldLabel.label = troupe.currentGoldLabel.gameObject.AddComponent<UILabel>();
			troupe.maximumGoldLabel = Build.Label("MaxGold", go.transform);

			TroupeAnimalMgr animals = Build.Add<TroupeAnimalMgr>("Animals", go.transform);
			animals.countLabel = Build.Label("Count", animals);
			animals.maxIcon = Build.Hidden(Build.Sprite("MaxIcon", animals, "max_icon").gameObject);
			animals.animals = new TroupeAnimal[18];
			for (int i = 0; i < animals.animals.Length; i++)
			{
				TroupeAnimal animal = Build.Add<TroupeAnimal>("Animal" + i, animals);
				animal.sprite = animal.gameObject.AddComponent<UISprite>();
				animal.transform.localPosition = new Vector3(-250f + 28f * i, -40f, 0f);
				TweenRotation sway = animal.gameObject.AddComponent<TweenRotation>();
				sway.from = new Vector3(0f, 0f, -8f);
				sway.to = new Vector3(0f, 0f, 8f);
				sway.duration = 0.5f;
				sway.style = UITweener.Style.PingPong;
				sway.enabled = false;
				animals.animals[i] = animal;
			}
			troupe.animalMgr = animals;

			troupe.upgradeBtn = Build.Button("UpgradeBtn", go.transform, null, null);
			troupe.upgradeBtn.GetComponent<UISprite>().spriteName = "Animal choir_upgrade_btn";
			troupe.newMarkObj = Build.Sprite("NewMark", go.transform, "new_mark").gameObject;

			Trumpet trumpet = Build.Add<Trumpet>("Trumpet", go.transform);
			trumpet.gameObject.AddComponent<UISprite>().spriteName = "trumpet";
			trumpet.playTerm = 1.2f;
			trumpet.noteSet = Build.Obj("Notes", trumpet).transform;
			for (int i = 0; i < 5; i++)
				Build.Sprite("Note" + i, trumpet.noteSet, "music_note").gameObject.AddComponent<MusicNote>();

			troupe.activeEffect = new Troupe.ActiveEffect();
			troupe.activeEffect.blank = OnOff("Blank", go.transform, "Animal choir_blank");
			troupe.activeEffect.light = OnOff("Light", go.transform, "Animal choir_light");
			troupe.activeEffect.trumpet = trumpet;
			troupe.activeEffect.sleepMark = Build.Sprite("SleepMark", go.transform, "sleep_mark").gameObject;
			return go;
		}

		static TweenOnOffPlayer OnOff(string name, Transform parent, string spriteName)
		{
			TweenOnOffPlayer player = Build.Add<TweenOnOffPlayer>(name, parent);
			player.sprite = player.gameObject.AddComponent<UISprite>();
			player.sprite.spriteName = spriteName;
			return player;
		}

		// WakeUpMarkMgr.cs: the mark that follows a full troupe row.
		static GameObject MakeWakeUpMark()
		{
			GameObject go = Player.CreatePrefab("WakeUpMark");
			go.AddComponent<UISprite>().spriteName = "wake_up_mark";
			TweenScale pulse = go.AddComponent<TweenScale>();
			pulse.from = Vector3.one;
			pulse.to = Vector3.one * 1.2f;
			pulse.style = UITweener.Style.PingPong;
			return go;
		}

		// GoldItem.cs: a gold shop row; btn is the row itself (GoldShopContents adds its tap).
		static GameObject MakeGoldItem()
		{
			GameObject go = Player.CreatePrefab("GoldItem");
			go.AddComponent<UISprite>().spriteName = "shop_item_bg";
			GoldItem item = go.AddComponent<GoldItem>();
			item.btn = go.AddComponent<UIButton>();
			item.iconImg = Build.Sprite("Icon", go.transform);
			item.titleImg = Build.Sprite("Title", go.transform);
			item.descriptionLabel = Build.Label("Description", go.transform);
			item.diaImg = Build.Sprite("DiaIcon", go.transform, "dia_icon");
			item.diaLabel = Build.Label("Dia", go.transform);
			item.remainLabel = Build.Label("Remain", go.transform);
			item.remainLabel.enabled = false;
			return go;
		}

		// DiaShopItem.cs: a diamond pack row; btn is the row itself (DiaShopContents adds its tap).
		static GameObject MakeDiaShopItem()
		{
			GameObject go = Player.CreatePrefab("DiaShopItem");
			go.AddComponent<UISprite>().spriteName = "shop_item_bg";
			DiaShopItem item = go.AddComponent<DiaShopItem>();
			item.btn = go.AddComponent<UIButton>();
			item.diaIcon = Build.Sprite("Icon", go.transform);
			item.diaNumFont = Build.Sprite("DiaCount", go.transform);
			item.description = Build.Label("Description", go.transform);
			item.costLabel = Build.Label("Cost", go.transform);
			return go;
		}
	}
}
