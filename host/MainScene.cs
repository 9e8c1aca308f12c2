// Stand-in for the game's MainScene file: builds the main screen in code. MainManager sits on the
// root "Main" with the gold and diamond labels, the main buttons and the four popups (ready, shop,
// troupe, options; each in its own MainScene*.cs part), and the first-run tutorial on top. The one
// gold label and the one diamond label are the ones every screen below points at.
using UnityEngine;

namespace Host
{
	public static partial class MainScene
	{
		static MainManager main;
		static LargeCountingLabel goldLabel;
		static CountingLabel diaLabel;
		static GameObject gameStartBtn;
		static GameObject shopBtn;
		static GameObject blockUpgradeBtn;

		public static void Build()
		{
			GameObject sound = Scenes.MakeSoundList();
			GameObject root = Scenes.MakeUIRoot("Main");
			main = root.AddComponent<MainManager>();

			MakeBackground(root.transform);
			MakeTopBar(root.transform);
			MakeButtons(root.transform);
			main.readyPop = MakeReadyPop(root.transform);
			main.shopPop = MakeShop(root.transform);
			main.troupePop = MakeTroupe(root.transform);
			main.optionPop = MakeOptions(root.transform);
			MakeTutorial(root.transform);

			sound.SetActive(true);
			root.SetActive(true);
		}

		// Sky and village: drifting clouds, twinkling stars and the chimney's smoke.
		static void MakeBackground(Transform parent)
		{
			UISprite bg = Host.Build.Sprite("Background", parent, "main_bg");
			Cloud cloud = Host.Build.Add<Cloud>("Clouds", bg);
			for (int i = 1; i <= 3; i++)
				Host.Build.Sprite("Cloud" + i, cloud, "cloud_0" + i).enabled = false;
			for (int i = 1; i <= 2; i++)
			{
				UISprite star = Host.Build.Sprite("Twinkle" + i, bg, "twinkle_star");
				TweenAlpha fade = star.gameObject.AddComponent<TweenAlpha>();
				fade.from = 0.3f;
				fade.to = 1f;
				fade.style = UITweener.Style.PingPong;
				star.gameObject.AddComponent<Twinkle>();
			}
			UISprite smoke = Host.Build.Sprite("Smoke", bg, "smoke_01");
			UISpriteAnimation anim = smoke.gameObject.AddComponent<UISpriteAnimation>();
			anim.spriteNames = new string[] { "smoke_01", "smoke_02", "smoke_03", "smoke_04" };
			anim.framesPerSecond = 6;
			smoke.gameObject.AddComponent<SmokeFX>();
		}

		static void MakeTopBar(Transform parent)
		{
			Transform bar = Host.Build.Obj("TopBar", parent).transform;
			goldLabel = Host.Build.Add<LargeCountingLabel>("GoldLabel", bar);
			goldLabel.label = goldLabel.gameObject.AddComponent<UILabel>();
			main.goldLabel = goldLabel;
			Host.Build.Button("GoldPlusBtn", bar, main, "OnClickGoldPlus");
			diaLabel = Host.Build.Add<CountingLabel>("DiaLabel", bar);
			diaLabel.label = diaLabel.gameObject.AddComponent<UILabel>();
			main.diaLabel = diaLabel;
			Host.Build.Button("DiaPlusBtn", bar, main, "OnClickDiaPlus");
		}

		static void MakeButtons(Transform parent)
		{
			UIButton start = Host.Build.Button("GameStartBtn", parent, main, "GameStart");
			start.gameObject.AddComponent<LocalBtn>().spriteName = "main_start_btn";
			gameStartBtn = start.gameObject;

			shopBtn = Host.Build.Button("ShopBtn", parent, main, "OnClickShop").gameObject;
			shopBtn.GetComponent<UISprite>().spriteName = "main_shop_btn";

			UIButton troupe = Host.Build.Button("TroupeBtn", parent, main, "OnClickTroupe");
			troupe.GetComponent<UISprite>().spriteName = "main_troupe_btn";
			// The full-troupe mark bounces in when it shows.
			UISprite full = Host.Build.Sprite("FullMark", troupe, "exclamation_mark");
			TweenScale bounce = full.gameObject.AddComponent<TweenScale>();
			bounce.from = Vector3.one * 1.5f;
			bounce.to = Vector3.one;
			bounce.duration = 0.3f;
			full.gameObject.AddComponent<TweenerPlayOneshot>();
			main.exclamationMark = Host.Build.Hidden(full.gameObject);
			main.newAnimalMark = Host.Build.Hidden(Host.Build.Sprite("NewMark", troupe, "new_mark").gameObject);

			Host.Build.Button("OptionBtn", parent, main, "OnClickOption").GetComponent<UISprite>().spriteName = "main_option_btn";
			Host.Build.Button("RankingBtn", parent, main, "OnClickRanking").GetComponent<UISprite>().spriteName = "main_ranking_btn";
			Host.Build.Button("AchievementBtn", parent, main, "OnClickAchievement").GetComponent<UISprite>().spriteName = "main_achievement_btn";
		}

		// A popup (hidden until popped) with its dimmed background, its board and its close button
		// (the popup's own Close unless another call is given).
		internal static T MakePopup<T>(string name, Transform parent, MonoBehaviour closeTarget = null, string closeMethod = "Close") where T : Popup
		{
			T pop = Host.Build.Add<T>(name, parent);
			Host.Build.Hidden(pop.gameObject);
			pop.backgroundObj = Host.Build.Hidden(Host.Build.Sprite("Bg", pop, "popup_dim").gameObject);
			pop.board = Host.Build.Sprite("Board", pop, "popup_board");
			pop.buttonX = Host.Build.Button("CloseBtn", pop, closeTarget != null ? closeTarget : pop, closeMethod);
			return pop;
		}

		static void OnTap(GameObject go, MonoBehaviour target, string method)
		{
			UIEventTrigger trigger = go.GetComponent<UIEventTrigger>();
			if (trigger == null) trigger = go.AddComponent<UIEventTrigger>();
			trigger.onClick.Add(Host.Build.Call(target, method));
		}

		static UILabel LocalText(string name, Component parent, string english, string spanish)
		{
			UILabel label = Host.Build.Label(name, parent, english);
			label.gameObject.AddComponent<LocalLabel>().text = new string[] { english, spanish };
			return label;
		}

		static LargeCountingLabel CountingGold(string name, Component parent)
		{
			LargeCountingLabel counter = Host.Build.Add<LargeCountingLabel>(name, parent);
			counter.label = counter.gameObject.AddComponent<UILabel>();
			return counter;
		}

		// A text that shows for a moment when its object is enabled (TweenerPlayOneshot replays the
		// fade) and then tells target.method, which hides it.
		static GameObject SkillText(string name, Component parent, MonoBehaviour target, string method, out UILabel text)
		{
			UISprite bg = Host.Build.Sprite(name, parent, "skill_text_bg");
			text = Host.Build.Label("Text", bg);
			TweenAlpha fade = bg.gameObject.AddComponent<TweenAlpha>();
			fade.from = 1f;
			fade.to = 0f;
			fade.delay = 1.5f;
			fade.duration = 0.5f;
			fade.onFinished.Add(Host.Build.Call(target, method));
			bg.gameObject.AddComponent<TweenerPlayOneshot>();
			return Host.Build.Hidden(bg.gameObject);
		}

		// The ready popup: StageSelectMgr on the popup with the stage list, the boosters, the entry
		// cost and the start button.
		static Popup MakeReadyPop(Transform parent)
		{
			Popup pop = MakePopup<Popup>("ReadyPop", parent);
			StageSelectMgr stage = pop.gameObject.AddComponent<StageSelectMgr>();
			pop.buttonX.onClick.Clear();
			pop.buttonX.onClick.Add(Host.Build.Call(stage, "OnClose"));
			OnTap(pop.backgroundObj, stage, "OnClose");
			LocalText("Title", pop, "Select a stage", "Elige una fase");

			stage.stageListItemPrefab = MainPrefabs.StageListItemPrefab;
			stage.animalPrefab = GamePrefabs.StageAnimalPrefab;
			stage.goldLabel = goldLabel;

			InfinityScrollView list = Host.Build.Add<InfinityScrollView>("StageList", pop);
			list.panel.baseClipRegion = new Vector4(0f, 0f, 450f, 880f);
			UIProgressBar bar = Host.Build.Add<UIProgressBar>("ScrollBar", pop);
			bar.foregroundWidget = Host.Build.Sprite("Thumb", bar, "scroll_thumb");
			list.verticalScrollBar = bar;
			stage.scrollView = list;

			stage.boosterItemMgr = MakeBoosters(pop, stage);

			LocalText("CostTitle", pop, "Cost", "Coste");
			stage.stageGoldLabel = CountingGold("StageCost", pop);
			UIButton start = Host.Build.Button("StartBtn", pop, stage, "OnClickGameStart");
			start.gameObject.AddComponent<LocalBtn>().spriteName = "ready_start_btn";
			stage.startBtn = start;
			UISprite blank = Host.Build.Sprite("TutorialBlank", pop, "tutorial_blank");
			blank.depth = 40;   // over the stage rows
			stage.tutorialBlank = Host.Build.Hidden(blank.gameObject);
			return pop;
		}

		// Four boosters in PuzzleItem order, the text about the last one touched, and the popup for a
		// start the gold does not cover.
		static BoosterItemMgr MakeBoosters(Popup pop, StageSelectMgr stage)
		{
			BoosterItemMgr mgr = Host.Build.Add<BoosterItemMgr>("Boosters", pop);
			mgr.goldLabel = goldLabel;
			mgr.contentBG = Host.Build.Sprite("ContentBg", mgr, "item_content_bg");
			mgr.contentBG.depth = 32;
			mgr.itemContentLabel = Host.Build.Label("Content", mgr);
			mgr.itemContentLabel.depth = 33;

			string[] names = System.Enum.GetNames(typeof(PuzzleItem));
			mgr.items = new BoosterItemUI[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				GameObject go = Host.Build.Obj(names[i] + "Item", mgr, typeof(UISprite));
				BoosterItemUI item = go.AddComponent<BoosterItemUI>();
				item.itemImg = go.GetComponent<UISprite>();
				item.itemImg.spriteName = "item_" + names[i].ToLower();
				item.itemImg.depth = 34;
				item.selectImg = Host.Build.Sprite("Select", item, "item_select");
				item.selectImg.depth = 35;
				Host.Build.Hidden(item.selectImg.gameObject);
				item.itemCostLabel = Host.Build.Label("Cost", item);
				go.AddComponent<UIButton>().onClick.Add(Host.Build.Call(stage, "OnClickItem", item));
				mgr.items[i] = item;
			}

			ConfirmPopup confirm = MakePopup<ConfirmPopup>("ConfirmPop", pop.transform);
			confirm.contentLabel = LocalText("Content", confirm, "Not enough gold for the boosters.", "No tienes oro suficiente para los potenciadores.");
			confirm.confirmBtn = Host.Build.Button("OkBtn", confirm, confirm, "Close");
			confirm.cancelBtn = confirm.buttonX;
			mgr.confirmPopup = confirm;
			return mgr;
		}
	}
}
