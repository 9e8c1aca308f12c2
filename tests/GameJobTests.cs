using System.Collections.Generic;
using GAME;
using Host;
using UnityEngine;
using Xunit;

// Jobs 4 (puzzle game), 5 (pause), 6 (boss stage) and the in-game tutorial step, played through the
// start program's shell: taps on what the screen shows, waits, and what the screen then shows.
[Collection("Scenes")]
public class GameJobTests
{
	Shell shell;
	GameManager game;

	// A fresh player on the given stage, past Ready/Go.
	void StartGame(int stage, TutorialStep step = TutorialStep.Complete, int blockLevel = 1)
	{
		TestGame.Fresh();
		GameData.user.tutorialStep = step;
		GameData.user.blockData = GameData.blockInfo.GetBlockData(blockLevel);
		GameData.user.Save();
		GameData.inGameData.lastStage = stage;
		GameData.inGameData.Save();
		Scenes.Start("GameScene");
		shell = new Shell();
		game = Object.FindObjectOfType<GameManager>();
		Wait(2.5f);
	}

	void Wait(float seconds)
	{
		shell.Execute("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	string Tap(GameObject go)
	{
		return shell.Execute("tap " + Shell.PathOf(go));
	}

	string Show(string name = "")
	{
		return shell.Execute("show " + name);
	}

	Monster CurrentMonster { get { return game.monsterMgr.CurrentMonster; } }

	int Combo { get { return game.GetComponent<ComboChecker>().ComboCnt; } }

	// A group of 3+ like blocks on the board, as the player would pick it.
	Block Group()
	{
		foreach (Block block in game.blockMgr.GetBlocks())
			if (!block.IsItem && block.sameSymbolList != null && block.sameSymbolList.Count >= 3)
				return block;
		return null;
	}

	Block Single()
	{
		foreach (Block block in game.blockMgr.GetBlocks())
			if (!block.IsItem && block.sameSymbolList != null && block.sameSymbolList.Count < 3)
				return block;
		return null;
	}

	// Taps groups until the current animal is caught.
	void CatchOne()
	{
		for (int i = 0; i < 60 && CurrentMonster != null; i++)
		{
			Block group = Group();
			if (group != null) Tap(group.gameObject);
			Wait(0.4f);
		}
		Assert.Null(CurrentMonster);
	}

	[Fact]
	public void MatchScoresAndHitsMonster_CombosRise_TwoMissesResetCombo()
	{
		StartGame(1);
		Assert.Contains("Seconds \"2", Show("Timer"));
		Assert.Contains("Sprite [animal_01]", Show("Monsters"));

		Block group = Group();
		int count = group.sameSymbolList.Count;
		string answer = Tap(group.gameObject);
		Assert.StartsWith("tapped Game/BoardArea/Board/", answer);
		Wait(1.2f);
		int damage = count * GameData.user.blockData.power;
		Assert.Contains("Score \"" + damage + " ", Show("Hud/Score"));
		Assert.Equal(300 - damage, int.Parse(CurrentMonster.HP.ToString()));
		Assert.Equal(1, Combo);

		// Two matches within the combo delay, then two misses.
		Tap(Group().gameObject);
		Wait(0.4f);
		Tap(Group().gameObject);
		Assert.Contains("\"X 3\"", Show("ComboSet"));
		Assert.Equal(3, Combo);
		Wait(0.4f);
		Tap(Single().gameObject);
		Assert.Equal(3, Combo);
		Tap(Single().gameObject);
		Assert.Equal(0, Combo);

		// A new run of combos: the count for 7 is the first one used above, back from its pool.
		for (int i = 0; i < 40 && Combo < 7; i++)
		{
			Block next = Group();
			if (next != null) Tap(next.gameObject);
			Wait(0.4f);
		}
		Assert.Contains("\"X 7\"", Show("ComboSet"));
	}

	[Fact]
	public void CatchThenTimeUp_HighscoreResultAndTroupeKeepTheAnimal()
	{
		StartGame(1);
		CatchOne();
		Wait(3f);
		Assert.NotNull(CurrentMonster);   // the next animal came
		for (int i = 0; i < 80 && !Show().Contains("RedWarning"); i++)
			Wait(0.5f);
		Assert.True(game.timer.Second <= 5f && game.timer.Second > 0f);
		Wait(7f);
		string screen = Show();
		Assert.Contains("TimeUp [time_up]", screen);
		Assert.Contains("HighscoreOkBtn", screen);

		shell.Execute("tap HighscoreOkBtn");
		Wait(1.5f);
		screen = Show("ResultPopup");
		Assert.Contains("Animal1", screen);
		Assert.Contains("NewMark [icon_new]", screen);
		Assert.DoesNotContain("Animal2", screen);
		Assert.True(GameData.troupe.GetTroupeData(1).animalCnt >= 1);
		Assert.Equal(1, GameData.inGameData.clearStage);
		Assert.True(GameData.inGameData.maxCombo >= 1);

		Assert.StartsWith("tapped", shell.Execute("tap ResultOkBtn"));
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Equal(MainStatus.Troupe, MainManager.status);
	}

	[Fact]
	public void PauseHidesBoardStopsClock_ResumeAndEndGameGoToReady()
	{
		StartGame(1);
		shell.Execute("tap PauseBtn");
		string screen = Show();
		Assert.Contains("BoardCover", screen);
		Assert.Contains("ResumeBtn", screen);
		string clock = Show("Timer/Seconds");
		Wait(3f);
		Assert.Equal(clock, Show("Timer/Seconds"));
		Tap(Group().gameObject);
		Assert.Equal(0, Combo);

		shell.Execute("tap ResumeBtn");
		shell.Execute("tap PauseBtn");   // again at once, while the popup is still closing
		Wait(0.5f);
		Assert.Contains("ResumeBtn", Show());
		shell.Execute("tap ResumeBtn");
		Wait(0.5f);
		Assert.DoesNotContain("BoardCover", Show());
		Wait(2f);
		Assert.NotEqual(clock, Show("Timer/Seconds"));

		shell.Execute("key Escape");
		Assert.Contains("PausePopup", Show());
		shell.Execute("tap EndGameBtn");
		Assert.Contains("ConfirmPopup", Show());
		shell.Execute("tap ConfirmNoBtn");
		Wait(0.5f);
		Assert.DoesNotContain("BoardCover", Show());

		shell.Execute("tap PauseBtn");
		shell.Execute("tap EndGameBtn");
		shell.Execute("tap ConfirmYesBtn");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Equal(MainStatus.Ready, MainManager.status);
	}

	[Fact]
	public void BossNotCaughtGetsAngry()
	{
		StartGame(5);
		Assert.Contains("Sprite [animal_41]", Show("Monsters"));
		Assert.DoesNotContain("AngryMark", Show());
		Wait(32f);
		string screen = Show();
		Assert.Contains("AngryMark [emoticon_angry]", screen);
		Assert.Contains("TimeUp", screen);
		Assert.Equal(0, GameData.inGameData.clearStage);
	}

	[Fact]
	public void BossCaughtEndsTheGameAtOnce()
	{
		StartGame(5, TutorialStep.Complete, 10);
		CatchOne();
		Wait(4f);
		string screen = Show();
		Assert.Contains("Clear [stage_clear]", screen);
		Assert.DoesNotContain("AngryMark", screen);
		Assert.True(Time.time < 20f);
		Assert.Equal(5, GameData.inGameData.clearStage);
		Assert.Equal(1, GameData.troupe.GetTroupeData(41).animalCnt);
	}

	[Fact]
	public void TutorialFirstGame_TapTheShownGroupStartsTheClock()
	{
		StartGame(1, TutorialStep.NotStart);
		Assert.Contains(StrMgr.GetTutorialStr(StrMgr.TutorialKey.InGame_01), Show("TutorialBubble"));
		shell.Execute("tap TutorialBubble");
		Wait(1f);
		shell.Execute("tap TutorialBubble");
		Wait(1f);
		Assert.Contains(StrMgr.GetTutorialStr(StrMgr.TutorialKey.InGame_03), Show("TutorialBubble"));
		Assert.Contains("TouchMark", Show("TutorialInGame"));
		string clock = Show("Timer/Seconds");

		List<Block> shown = new List<Block>(), other = new List<Block>();
		foreach (Block block in game.blockMgr.GetBlocks())
			(block.sprite.depth == 101 ? shown : other).Add(block);
		Assert.True(shown.Count >= 3);

		// A block the lesson doesn't lift lies under the cover: the lesson still waits.
		Assert.StartsWith("tapped Game/TutorialInGame/TutorialCover", Tap(other[0].gameObject));
		Wait(1f);
		Assert.Equal(TutorialStep.NotStart, GameData.user.tutorialStep);
		Assert.Contains(StrMgr.GetTutorialStr(StrMgr.TutorialKey.InGame_03), Show("TutorialBubble"));
		Tap(shown[0].gameObject);
		Wait(1f);
		Assert.Equal(TutorialStep.TroupeStart, GameData.user.tutorialStep);
		Assert.Contains(StrMgr.GetTutorialStr(StrMgr.TutorialKey.InGame_03_2), Show("TutorialBubble"));
		Assert.Equal(clock, Show("Timer/Seconds"));

		shell.Execute("tap TutorialBubble");
		Wait(1f);
		shell.Execute("tap TutorialBubble");
		Wait(2f);
		Assert.DoesNotContain("TutorialBubble", Show());
		Assert.NotEqual(clock, Show("Timer/Seconds"));
		Assert.Equal(150, int.Parse(CurrentMonster.MaxHP.ToString()));
	}
}
