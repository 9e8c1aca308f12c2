// Stand-in for the game's GameScene file, its monsters with their HP bar, damage
// numbers, Ready/Go, the endings, the penguin's catch and the in-game tutorial.
using UnityEngine;
using GAME;

namespace Host
{
	public static partial class GameScene
	{
		static void BuildMonsters(GameManager gm, ComboChecker combo, Transform ui)
		{
			Transform area = Host.Build.Obj("MonsterArea", ui).transform;
			area.localPosition = new Vector3(0f, 330f, 0f);

			MonsterMgr monsters = Host.Build.Add<MonsterMgr>("Monsters", area);
			monsters.monsterPrefab = GamePrefabs.MonsterPrefab;
			monsters.angryEmoticon = Host.Build.Hidden(Host.Build.Sprite("AngryMark", area, "emoticon_angry").gameObject);
			monsters.heartEmoticon = Host.Build.Hidden(Host.Build.Sprite("HeartMark", area, "emoticon_heart").gameObject);
			monsters.monNameLabel = Host.Build.Label("MonsterName", area);

			AnimalHPBar hpBar = Host.Build.Add<AnimalHPBar>("HPBar", area);
			hpBar.transform.localPosition = new Vector3(0f, -150f, 0f);
			hpBar.slider = Slider("HPGauge", hpBar, "hp_bar_bg", "hp_bar", 500);
			hpBar.slider.value = 0f;
			hpBar.animationObj = Host.Build.Hidden(Host.Build.Sprite("HitSpark", hpBar, "hp_bar_spark").gameObject);
			monsters.hpBar = hpBar;
			gm.monsterMgr = monsters;

			DamageEffectManager damages = Host.Build.Add<DamageEffectManager>("Damages", area);
			damages.damagePrefab = GamePrefabs.DamageEffectPrefab;
			damages.heartEffect = Host.Build.Hidden(Host.Build.Sprite("HeartEffect", area, "heart_effect").gameObject);
			damages.comboChecker = combo;
			gm.dmgMgr = damages;

			// The penguin runs in, takes the caught animal and leaves; its steps are timed by
			// CatchFXMgr's own routine, which then brings the next animal.
			CatchFXMgr catchFx = Host.Build.Add<CatchFXMgr>("CatchFx", area);
			catchFx.widget = catchFx.gameObject.AddComponent<UIWidget>();
			catchFx.penguinPrefab = GamePrefabs.PenguinPrefab;
			catchFx.monMgr = monsters;
			GameObject lines = Host.Build.Obj("WindLines", catchFx);
			for (int i = 0; i < 3; i++)
			{
				UISprite line = Host.Build.Sprite("WindLine" + (i + 1), lines.transform, "wind_line");
				line.transform.localPosition = new Vector3(-600f + 400f * i, -60f + 60f * i, 0f);
				line.gameObject.AddComponent<WindLine>();
			}
			Host.Build.Sprite("WindLineStar", lines.transform, "wind_star").gameObject.AddComponent<WindLineStar>();
			catchFx.lineFxObj = lines;
			catchFx.catchEmoticon = Host.Build.Hidden(Host.Build.Sprite("CatchMark", catchFx, "emoticon_catch").gameObject);
			catchFx.dustObj = Host.Build.Hidden(Host.Build.Sprite("Dust", catchFx, "catch_dust").gameObject);

			CatchTxtFX catchText = Host.Build.Add<CatchTxtFX>("CatchText", ui);
			catchText.hideSprite = Host.Build.Sprite("Dim", catchText, "catch_dim");
			catchText.getSprite = Host.Build.Sprite("Get", catchText, "catch_get");
			catchText.animalSprite = Host.Build.Sprite("Animal", catchText, "catch_animal");
			Host.Build.Hidden(catchText.gameObject);
			catchFx.txtFx = catchText;
			Host.Build.Hidden(catchFx.gameObject);
			gm.catchFx = catchFx;
		}

		// The clip's keys: "Ready" drops in, then "Go" takes its place.
		static void ShowReadyGo(ReadyGo ready, bool showGo)
		{
			ready.readySprite.gameObject.SetActive(!showGo);
			ready.goSprite.gameObject.SetActive(showGo);
		}

		static void BuildEffects(GameManager gm, Transform ui)
		{
			// Ready/Go: the clip played when it is shown calls GameStart, then End.
			ReadyGo ready = Host.Build.Add<ReadyGo>("ReadyGo", ui);
			ready.sprite = ready.gameObject.AddComponent<UISprite>();
			ready.readySprite = Host.Build.Sprite("Ready", ready, "ready");
			ready.goSprite = Host.Build.Sprite("Go", ready, "go");
			Animator readyAnim = ready.gameObject.AddComponent<Animator>();
			readyAnim.AddClip(null, 0f, () => ShowReadyGo(ready, false));
			readyAnim.AddClip(null, 1f, () => ShowReadyGo(ready, true));
			readyAnim.AddClip(null, 1.5f, ready.GameStart);
			readyAnim.AddClip(null, 2f, ready.End);
			Host.Build.Hidden(ready.gameObject);
			gm.readyAni = ready;

			EndingMgr ending = Host.Build.Add<EndingMgr>("Ending", ui);

			// Time up: slides in (then TimeUp.EndTweenPosition), grows (then the high-score check).
			TimeUp timeUp = Host.Build.Add<TimeUp>("TimeUp", ending);
			timeUp.gameObject.AddComponent<UISprite>().spriteName = "time_up";
			timeUp.twPosition = timeUp.gameObject.AddComponent<TweenPosition>();
			timeUp.twPosition.from = new Vector3(0f, 800f, 0f);
			timeUp.twPosition.to = Vector3.zero;
			timeUp.twPosition.duration = 0.5f;
			timeUp.twPosition.enabled = false;
			timeUp.twPosition.onFinished.Add(Host.Build.Call(timeUp, "EndTweenPosition"));
			timeUp.twScale = timeUp.gameObject.AddComponent<TweenScale>();
			timeUp.twScale.from = Vector3.one;
			timeUp.twScale.to = Vector3.one * 1.2f;
			timeUp.twScale.duration = 0.5f;
			timeUp.twScale.enabled = false;
			timeUp.twScale.onFinished.Add(Host.Build.Call(gm, "HighscoreCheck"));
			timeUp.blockMgr = gm.blockMgr;
			ending.timeUp = Host.Build.Hidden(timeUp.gameObject);

			// Clear (the boss caught): its clip ends in the high-score check.
			GameObject clear = Host.Build.Sprite("Clear", ending, "stage_clear").gameObject;
			clear.AddComponent<Animator>().AddClip(null, 1f, gm.HighscoreCheck);
			ending.clear = Host.Build.Hidden(clear);
			gm.endingMgr = ending;
		}

		// TutorialInGameMgr: the bubble (a tap on it moves on), the cover behind lifted widgets and
		// the hand that points at the group to tap; Init hides them.
		static void BuildTutorial(Transform ui)
		{
			TutorialInGameMgr tutorial = Host.Build.Add<TutorialInGameMgr>("TutorialInGame", ui);

			UISprite cover = Host.Build.Sprite("TutorialCover", tutorial, "tutorial_dim");
			cover.depth = 100;
			tutorial.dimCover = cover.gameObject;

			TutorialBubble bubble = Host.Build.Add<TutorialBubble>("TutorialBubble", tutorial);
			bubble.gameObject.AddComponent<UISprite>().spriteName = "tutorial_bubble";
			bubble.gameObject.AddComponent<UIEventTrigger>();
			bubble.transform.localPosition = new Vector3(0f, -400f, 0f);
			bubble.speechLabel = Host.Build.Label("Speech", bubble);
			bubble.characterSprite = Host.Build.Sprite("Character", bubble, "tutorial_character");
			bubble.touchFXObj = Host.Build.Sprite("TouchNext", bubble, "tutorial_touch").gameObject;
			foreach (UIWidget widget in bubble.GetComponentsInChildren<UIWidget>(true))
				widget.depth = 110;
			tutorial.bubble = bubble;

			UISprite hand = Host.Build.Sprite("TouchMark", tutorial, "tutorial_hand");
			hand.depth = 120;
			tutorial.touchMark = hand.transform;
		}
	}
}
