// Stand-in for the game's GameScene file: builds the puzzle screen in code (GameManager with
// ComboChecker, the board, HUD, popups) and wires its fields, taps and animation ends.
using UnityEngine;
using GAME;

namespace Host
{
	public static partial class GameScene
	{
		public static void Build()
		{
			GameObject sound = Scenes.MakeSoundList();
			GameObject root = Scenes.MakeUIRoot("Game");
			Transform ui = root.transform;

			GameManager gm = Host.Build.Obj("GameManager", ui).AddComponent<GameManager>();
			ComboChecker combo = gm.gameObject.AddComponent<ComboChecker>();

			Host.Build.Sprite("GameBg", ui, "ingame_bg");

			ItemEffectMgr itemEffect = BuildItemEffect(ui);
			BuildBoard(gm, ui, itemEffect);
			BuildHud(gm, combo, ui, itemEffect);
			BuildMonsters(gm, combo, ui);
			BuildEffects(gm, ui);
			BuildPopups(gm, ui);
			BuildTutorial(ui);

			sound.SetActive(true);
			root.SetActive(true);
		}

		// BlockManager makes the 7×7 blocks under itself; hideObj covers them on pause.
		static void BuildBoard(GameManager gm, Transform ui, ItemEffectMgr itemEffect)
		{
			Transform area = Host.Build.Obj("BoardArea", ui).transform;
			area.localPosition = new Vector3(0f, -250f, 0f);

			BlockManager board = Host.Build.Add<BlockManager>("Board", area);
			gm.blockMgr = board;
			board.buffItemEffect = itemEffect;
			board.powerUpIcon = Host.Build.Hidden(Host.Build.Sprite("PowerUpIcon", ui, "item_powerup_icon").gameObject);

			UISprite cover = Host.Build.Sprite("BoardCover", area, "board_cover");
			cover.depth = 60;
			board.hideObj = Host.Build.Hidden(cover.gameObject);

			BlockEffectMgr effects = Host.Build.Add<BlockEffectMgr>("BoardFx", area);
			board.effectMgr = effects;
			effects.removeFxPrefab = GamePrefabs.NormalRemoveFxPrefab;
			effects.easycomboFxPrefab = GamePrefabs.EasyComboFxPrefab;
			effects.powerupFxObjs = new PowerUpFx[3];
			for (int i = 0; i < effects.powerupFxObjs.Length; i++)
			{
				GameObject fx = Host.Build.Hidden(Host.Build.Obj("PowerUpFx" + (i + 1), effects));
				GamePrefabs.FillPowerUpFx(fx);
				effects.powerupFxObjs[i] = fx.GetComponent<PowerUpFx>();
			}

			BombFx bomb = Host.Build.Add<BombFx>("BombFx", effects);
			bomb.linePrefab = GamePrefabs.BombLineFXPrefab;
			bomb.explosionPrefab = GamePrefabs.BombExplosionFXPrefab;
			effects.bombFXMgr = bomb;

			// Hearts fly from the block to the monster, which GetTargetPosition puts at y 580 of the
			// board area's space.
			HeartParticleMgr hearts = Host.Build.Add<HeartParticleMgr>("Hearts", effects);
			GamePrefabs.FillHeart(Host.Build.Hidden(Host.Build.Obj("Heart", hearts)));
			effects.heartMgr = hearts;
		}

		// Both items' buff shows the same glow and stars; ItemEffectMgr counts the overlaps.
		static ItemEffectMgr BuildItemEffect(Transform ui)
		{
			ItemEffectMgr itemEffect = Host.Build.Add<ItemEffectMgr>("ItemEffect", ui);
			itemEffect.transform.localPosition = new Vector3(0f, -250f, 0f);
			Host.Build.Hidden(Host.Build.Sprite("ItemGlow", itemEffect, "item_glow").gameObject);
			ItemStarFx stars = Host.Build.Add<ItemStarFx>("ItemStarFx", itemEffect);
			stars.starPrefab = GamePrefabs.StarPrefab;
			Host.Build.Hidden(stars.gameObject);
			return itemEffect;
		}

		static void BuildHud(GameManager gm, ComboChecker combo, Transform ui, ItemEffectMgr itemEffect)
		{
			Transform hud = Host.Build.Obj("Hud", ui).transform;

			Host.Build.Button("PauseBtn", hud, gm, "OnClickPause").GetComponent<UISprite>().spriteName = "btn_pause";

			Timer timer = Host.Build.Add<Timer>("Timer", hud);
			timer.slider = Slider("TimeBar", timer, "timer_bar_bg", "timer_bar", 720);
			timer.label = Host.Build.Label("Seconds", timer, "30");
			timer.aniObj = Host.Build.Sprite("TimerIcon", timer, "timer_icon").transform;
			gm.timer = timer;

			LargeCountingLabel score = Host.Build.Add<LargeCountingLabel>("Score", hud);
			score.label = score.gameObject.AddComponent<UILabel>();
			gm.scoreLabel = score;

			UISprite warning = Host.Build.Sprite("RedWarning", ui, "red_warning");
			warning.depth = 50;
			gm.redWarning = Host.Build.Hidden(warning.gameObject);

			// The LastPower skill's effect clip ends in LastPowerFXEnd.
			GameObject lastPower = Host.Build.Hidden(Host.Build.Sprite("LastPowerFx", ui, "lastpower_fx").gameObject);
			lastPower.AddComponent<Animator>().AddClip(null, 1.5f, gm.LastPowerFXEnd);
			gm.lastPowerEffect = lastPower;

			combo.comboCountSet = Host.Build.Obj("ComboSet", hud).transform;
			combo.comboCountSet.localPosition = new Vector3(250f, 150f, 0f);
			combo.comboCountPrefab = GamePrefabs.ComboCountPrefab;
			combo.easyComboIcon = Host.Build.Hidden(Host.Build.Sprite("EasyComboIcon", hud, "item_easycombo_icon").gameObject);
			combo.itemEffect = itemEffect;

			FeverEffect fever = Host.Build.Add<FeverEffect>("Fever", ui);
			UILabel feverText = Host.Build.Label("FeverText", fever, "FEVER");
			feverText.depth = 45;
			TweenScale feverScale = feverText.gameObject.AddComponent<TweenScale>();
			feverScale.from = Vector3.one * 2f;
			feverScale.to = Vector3.one;
			feverScale.duration = 0.3f;
			TweenAlpha feverAlpha = feverText.gameObject.AddComponent<TweenAlpha>();
			feverAlpha.from = 1f;
			feverAlpha.to = 0f;
			feverAlpha.delay = 0.8f;
			feverAlpha.duration = 0.4f;
			fever.feverLabel = feverText.gameObject;
			fever.feverBg = Host.Build.Hidden(Host.Build.Sprite("FeverBg", fever, "fever_bg").gameObject);
			combo.feverEffect = fever;
		}

		// A slider with background and foreground widgets, as AnimalHPBar and Timer read them.
		static UISlider Slider(string name, Component parent, string bg, string fg, int width)
		{
			UISlider slider = Host.Build.Add<UISlider>(name, parent);
			UISprite back = Host.Build.Sprite(name + "Back", slider, bg);
			back.width = width;
			UISprite front = Host.Build.Sprite(name + "Fill", slider, fg);
			front.width = width;
			front.depth = back.depth + 1;
			slider.backgroundWidget = back;
			slider.foregroundWidget = front;
			return slider;
		}

		static void BuildPopups(GameManager gm, Transform ui)
		{
			Popup pause = MakePopup<Popup>("PausePopup", ui);
			pause.buttonX = Host.Build.Button("ResumeBtn", pause.board, gm, "OnClickResume");
			Host.Build.Button("EndGameBtn", pause.board, gm, "OnClickEndGame");
			Host.Build.Button("GoMainBtn", pause.board, gm, "OnClickGoToMain");
			gm.pausePop = pause;

			// GameManager sets the yes / no calls each time it opens this one.
			ConfirmPopup confirm = MakePopup<ConfirmPopup>("ConfirmPopup", ui);
			confirm.contentLabel = Host.Build.Label("Content", confirm.board, "Leave this game?");
			confirm.confirmBtn = Host.Build.Button("ConfirmYesBtn", confirm.board, null, null);
			confirm.cancelBtn = Host.Build.Button("ConfirmNoBtn", confirm.board, null, null);
			confirm.buttonX = confirm.cancelBtn;
			gm.confirmPop = confirm;

			ConfirmPopup highscore = MakePopup<ConfirmPopup>("HighscorePopup", ui);
			Host.Build.Label("Title", highscore.board, "NEW BEST SCORE");
			highscore.contentLabel = Host.Build.Label("Content", highscore.board);
			highscore.confirmBtn = Host.Build.Button("HighscoreOkBtn", highscore.board, highscore, "Close");
			highscore.confirmBtn.onClick.Add(Host.Build.Call(gm, "PopupResult"));
			highscore.cancelBtn = highscore.confirmBtn;
			highscore.buttonX = highscore.confirmBtn;
			gm.highscorePop = highscore;

			ResultPopup result = MakePopup<ResultPopup>("ResultPopup", ui);
			result.countingLabel = Host.Build.Add<LargeCountingLabel>("ResultScore", result.board);
			result.countingLabel.label = result.countingLabel.gameObject.AddComponent<UILabel>();
			result.bestScore = Host.Build.Label("BestScore", result.board);
			Transform animals = Host.Build.Obj("Animals", result.board).transform;
			result.animals = new ResultWindowAnimal[3];
			for (int i = 0; i < result.animals.Length; i++)
			{
				ResultWindowAnimal animal = Host.Build.Add<ResultWindowAnimal>("Animal" + (i + 1), animals);
				animal.transform.localPosition = new Vector3(-200f + 200f * i, 0f, 0f);
				animal.animalSprite = Host.Build.Sprite("Sprite", animal);
				animal.label = Host.Build.Label("Count", animal);
				animal.newIcon = Host.Build.Sprite("NewMark", animal, "icon_new");
				animal.maxIcon = Host.Build.Sprite("MaxMark", animal, "icon_max");
				result.animals[i] = animal;
			}
			result.buttonX = Host.Build.Button("ResultOkBtn", result.board, gm, "OnClickResultOkBtn");
			Host.Build.Button("ResultTroupeBtn", result.board, gm, "GoToTroupe");
			Host.Build.Button("ResultMainBtn", result.board, gm, "GoToMain");
			gm.resultPopup = result;
		}

		// Popup.cs: its own tweens (Init reads them for the show / hide time), a dim background,
		// the board the content sits on.
		static T MakePopup<T>(string name, Transform ui) where T : Popup
		{
			GameObject go = Host.Build.Hidden(Host.Build.Obj(name, ui));
			T popup = go.AddComponent<T>();
			TweenScale scale = go.AddComponent<TweenScale>();
			scale.from = Vector3.one * 0.8f;
			scale.to = Vector3.one;
			scale.duration = 0.2f;
			scale.enabled = false;
			UISprite dim = Host.Build.Sprite(name + "Dim", ui, "popup_dim");
			dim.depth = 70;
			popup.backgroundObj = Host.Build.Hidden(dim.gameObject);
			popup.board = Host.Build.Sprite("Panel", go.transform, "popup_board");
			popup.board.depth = 71;
			return popup;
		}
	}
}
