using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using Host;
using LitJson;
using UnityEngine;
using Xunit;

// Jobs 1–3 and 7–16 (title, main screen, stage select, troupe, shop, options, tutorial, languages,
// saving, achievements, ready screen), played through the start program's shell: taps, waits, and
// what the screen then shows.
[Collection("Scenes")]
public class MainJobTests
{
	readonly Shell shell = new Shell();

	string Do(string line)
	{
		return shell.Execute(line);
	}

	bool Shown(string name)
	{
		return Shell.Find(name) != null;
	}

	string Text(string name)
	{
		return Shell.Find(name).GetComponent<UILabel>().text.Trim();
	}

	string Sprite(string name)
	{
		return Shell.Find(name).GetComponent<UISprite>().spriteName;
	}

	string Music()
	{
		string shown = Do("show");
		int start = shown.LastIndexOf("music: ") + 7;
		return shown.Substring(start, shown.IndexOf('\n', start) - start);
	}

	string Speech()
	{
		Do("wait 0.6");
		return Text("Bubble/Speech");
	}

	static string Tutorial(StrMgr.TutorialKey key)
	{
		return StrMgr.GetTutorialStr(key);
	}

	static string Output(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

	// A new player who has done the tutorial (unless setup says otherwise), with what setup adds;
	// nothing left from earlier tests.
	static void Fresh(Action setup)
	{
		TestGame.Fresh();
		StrMgr.LoadStr();
		MainManager.status = MainStatus.Main;
		MainManager.isPopupAD = false;
		PlayGamesPlatform.Instance.SignOut();
		GameData.user.tutorialStep = TutorialStep.Complete;
		if (setup != null) setup();
		GameData.SaveAll();
	}

	// Started the way a player starts: title (logo, sign-in), a touch, the main screen.
	void FromTitle(Action setup = null)
	{
		Fresh(setup);
		Restart();
	}

	// A new start of the program on the same saved data.
	void Restart()
	{
		Player.Reset();
		PlayGamesPlatform.Instance.SignOut();
		Scenes.Start("TitleScene");
		Do("wait 1.2");
		Do("tap TouchArea");
		Do("wait 1.2");
	}

	// Straight into the main screen with what setup left in memory (as after a game).
	void AtMain(Action setup)
	{
		Fresh(setup);
		Scenes.RegisterAll();
		Application.LoadLevel("MainScene");
		Do("wait 1.2");
	}

	static void AddAnimal(int id, int count, double hoursAgo)
	{
		GameData.troupe.AddAnimal(id, count);
		GameData.troupe.GetTroupeData(id).lastTime = DateTime.Now.AddHours(-hoursAgo);
	}

	[Fact]
	public void Job01_Title_TouchWorksOnceLoaded_EscapeQuits()
	{
		Fresh(null);
		Scenes.Start("TitleScene");
		Assert.True(Shown("Logo"));
		Do("tap TouchArea");
		Do("wait 1.2");
		Assert.False(Shown("Main"));
		Assert.True(GameData.IsLoaded);
		Assert.True(Shown("DRARIRAInapp"));
		Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
		Assert.False(Shown("Logo"));
		Assert.True(Shown("TitleImage"));
		Assert.Equal("Touch the screen", Text("TouchScreen"));

		// Two touches before the main scene has loaded load it once.
		UICamera.Click(Shell.Find("TouchArea"));
		Do("tap TouchArea");
		Do("wait 0.5");
		Assert.True(Shown("Main/GameStartBtn"));
		Assert.False(Shown("Title"));
		Assert.Single(Do("show").Split('\n'), line => line == "Main");

		Player.Reset();
		Scenes.Start("TitleScene");
		Do("key Escape");
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void Job02_Main_LabelsMusicMarksAdsAndButtons()
	{
		string log = Output(() => AtMain(() =>
		{
			GameData.user.gold = 4321;
			GameData.user.dia = 7;
			AddAnimal(1, 2, 0);
			MainManager.isPopupAD = true;
		}));
		Assert.Contains("[Ad] interstitial shown", log);
		Assert.Equal("4.321 K", Text("GoldLabel"));
		Assert.Equal("7", Text("DiaLabel"));
		Assert.Equal("BGM_MAIN", Music());
		Assert.True(Shown("TroupeBtn/NewMark"));
		Assert.False(Shown("TroupeBtn/FullMark"));

		// The troupe fills up meanwhile; the next check, 30 s on, shows the mark.
		GameData.troupe.GetTroupeData(1).lastTime = DateTime.Now.AddDays(-30);
		Do("wait 30");
		Assert.True(Shown("TroupeBtn/FullMark"));

		Assert.Contains("[Ad] interstitial shown", Output(() => Do("tap RankingBtn")));
		Do("tap GoldPlusBtn");
		Assert.True(Shown("ShopPop/GoldShop"));
		Do("tap DiaPlusBtn");
		Assert.True(Shown("ShopPop/DiaShop"));
		Assert.False(Shown("ShopPop/GoldShop"));
		Do("tap ShopPop/CloseBtn");

		Do("tap OptionBtn");
		Do("tap ResetBtn");
		Do("wait 1.2");
		Assert.Equal("1.000 K", Text("GoldLabel"));
		Assert.Equal(TutorialStep.Beginning, GameData.user.tutorialStep);
		Assert.Null(GameData.troupe.GetTroupeData(1));
	}

	[Fact]
	public void Job03_StageSelect_UnlockedStages_CostCheck_StartPays()
	{
		int cost2 = GameData.stageInfo.GetStageData(2).gold;
		int cost3 = GameData.stageInfo.GetStageData(3).gold;
		FromTitle(() =>
		{
			GameData.inGameData.clearStage = 2;
			GameData.user.gold = cost3 - 1;
		});
		Do("tap GameStartBtn");
		Assert.True(Shown("StageList/Stage3"));
		Assert.False(Shown("StageList/Stage4"));
		Assert.False(Shown("ReadyPop/Boosters"));

		Do("tap Stage3");
		Do("wait 1.1");
		Assert.Equal(cost3.ToString(), Text("StageCost"));
		Assert.Contains("(red)", Do("show StageCost"));
		Assert.Contains("tapped Main/ReadyPop/StartBtn (disabled)", Do("tap StartBtn"));
		Assert.False(Shown("Game"));

		Do("tap Stage2");
		Do("wait 1.1");
		Assert.DoesNotContain("(red)", Do("show StageCost"));
		Do("tap StartBtn");
		Assert.True(Shown("Game"));
		Assert.Equal((LargeInt)(cost3 - 1 - cost2), GameData.user.gold);
		Assert.Equal(2, GameData.inGameData.lastStage);
		Assert.Contains("\"gold\":\"" + (cost3 - 1 - cost2) + "\"", PlayerPrefs.GetString("User"));
	}

	[Fact]
	public void Job03_StageSelect_BoostersFromStage5AddTheirCost()
	{
		int stageCost = GameData.stageInfo.GetStageData(6).gold;
		int powerUpCost = GameData.itemInfo.GetItemCost((int)PuzzleItem.PowerUp, 6);
		int bombCost = GameData.itemInfo.GetItemCost((int)PuzzleItem.Bomb, 6);
		int gold = stageCost + powerUpCost + bombCost - 1;
		FromTitle(() =>
		{
			GameData.inGameData.clearStage = 5;
			GameData.inGameData.lastStage = 6;
			GameData.user.gold = gold;
		});
		Do("tap GameStartBtn");
		Assert.True(Shown("ReadyPop/Boosters"));
		Do("tap PowerUpItem");
		Do("wait 1.1");
		Assert.True(Shown("PowerUpItem/Select"));
		Assert.Equal(StrMgr.GetStr(39), Text("Boosters/Content"));
		Assert.Equal(new LargeInt(gold - powerUpCost).ToSympleString().Trim(), Text("GoldLabel"));

		// Two boosters leave too little for the stage: the cost turns red, start is off.
		Do("tap BombItem");
		Assert.Contains("(red)", Do("show StageCost"));
		Assert.Contains("(disabled)", Do("tap StartBtn"));

		Do("tap BombItem");
		Do("tap StartBtn");
		Assert.True(Shown("Game"));
		Assert.Equal((LargeInt)(gold - stageCost - powerUpCost), GameData.user.gold);
		Assert.True(GameData.inGameData.lastUseItem[(int)PuzzleItem.PowerUp]);
	}

	[Fact]
	public void Job03_StageSelect_BoosterKeptAcrossALowStageIsGiven()
	{
		FromTitle(() =>
		{
			GameData.inGameData.clearStage = 6;
			GameData.user.gold = 2000;
		});
		Do("tap GameStartBtn");
		Do("tap Stage7");
		Do("tap PowerUpItem");
		Do("tap Stage3");
		Do("tap Stage7");
		Do("tap StartBtn");
		Assert.True(Shown("Game"));
		Assert.True(GameData.inGameData.lastUseItem[(int)PuzzleItem.PowerUp]);
	}

	[Fact]
	public void Job07_Troupe_HarvestWakeUpgradeAndMarks()
	{
		FromTitle(() =>
		{
			GameData.user.gold = 10000;
			AddAnimal(1, 3, 1);
			AddAnimal(2, 1, 1000);
		});
		Do("tap TroupeBtn");
		Do("wait 1");
		Assert.Equal("BGM_TROUPE", Music());
		Assert.True(Shown("Troupe1/NewMark"));
		Assert.True(Shown("Troupe2/SleepMark"));
		Assert.False(Shown("Troupe1/SleepMark"));
		Assert.Contains("WakeUpMark", Do("show WakeUpMarks"));

		LargeInt before = GameData.user.gold;
		Do("tap Troupe1");
		Assert.True(GameData.user.gold > before);
		Assert.False(Shown("Troupe1/NewMark"));
		Do("tap Troupe2");
		Assert.False(Shown("Troupe2/SleepMark"));
		Assert.True(GameData.user.gold >= before + GameData.troupe.GetTroupeData(2).maximumGold);

		// Bought at once, while the gold label still counts that harvest up: it ends on what is left.
		TroupeData data = GameData.troupe.GetTroupeData(1);
		int cost = GameData.outputInfo.GetupgradeCost(1, 0);
		int next = GameData.outputInfo.GetMaxOutput(1, 1);
		before = GameData.user.gold;
		Do("tap Troupe1/UpgradeBtn");
		Assert.Equal("Bunny", Text("UpgradePop/Name"));
		Do("tap LevelUpBtn");
		Assert.Equal(new LargeInt(cost).ToSympleString().Trim(), Text("UpgradeConfirmPop/Cost"));
		Do("tap UpgradeConfirmPop/ConfirmBtn");
		Assert.True(Shown("UpgradeResultPop"));
		Assert.Equal(new LargeInt(next).ToSympleString().Trim(), Text("UpgradeResultPop/ResultGold"));
		Assert.Equal(1, data.level);
		Assert.Equal(before - cost, GameData.user.gold);

		Do("tap UpgradeResultPop/OkBtn");
		Do("wait 1.1");
		Assert.Equal((before - cost).ToSympleString().Trim(), Text("GoldLabel"));
		Do("tap TroupePop/CloseBtn");
		Assert.Equal("BGM_MAIN", Music());
	}

	[Fact]
	public void Job07_Troupe_SevenFullRowsEachGetAWakeUpMark()
	{
		FromTitle(() =>
		{
			foreach (int id in new[] { 1, 2, 3, 4, 5, 6, 41 })
				AddAnimal(id, 1, 1000);
		});
		Do("tap TroupeBtn");
		Do("wait 1");
		Assert.True(Shown("Troupe41/SleepMark"));
		Assert.Equal(7, Do("show WakeUpMarks").Split("WakeUpMark(").Length - 1);
	}

	[Fact]
	public void Job08_ShopUpgrade_BlockToMax_SkillUpgrade_ChangeSkillAnimal()
	{
		int max = GameData.blockInfo.MaxLevel;
		FromTitle(() =>
		{
			GameData.user.gold = 1000000;
			GameData.user.blockData = GameData.blockInfo.GetBlockData(max - 1);
			GameData.user.skillLevel[(int)SkillType.AddTime] = 1;
			GameData.user.skillLevel[(int)SkillType.CriticalChance] = 1;
		});
		Do("tap ShopBtn");
		Assert.Equal("Lv." + (max - 1), Text("BlockLevel"));
		Do("tap BlockUpBtn");
		Assert.Equal("Lv." + max, Text("BlockLevel"));
		Assert.Equal("MAX", Text("BlockNextPower"));
		Assert.Contains("(disabled)", Do("tap BlockUpBtn"));
		Assert.Equal(max, GameData.user.blockData.level);

		Assert.Equal("animal_02", Sprite("SkillBoard/Animal"));
		Assert.Equal("1", Text("SkillBoard/Level"));
		Do("tap SkillUpBtn");
		Assert.True(Shown("SkillConfirmPop"));
		Do("tap SkillConfirmPop/ConfirmBtn");
		Assert.Equal("2", Text("SkillResultPop/Level"));
		Assert.Equal("2", Text("SkillBoard/Level"));
		Assert.Equal(2, GameData.user.skillLevel[(int)SkillType.AddTime]);
		Do("tap SkillResultPop/OkBtn");

		Do("tap AnimalSelectBtn");
		Assert.False(Shown("Grid/BlockPower"));
		Do("tap Grid/CriticalChance");
		Assert.False(Shown("AnimalSelectPop"));
		Assert.Equal("animal_03", Sprite("SkillBoard/Animal"));
		Assert.Equal("skill_critical chance_green", Sprite("SkillBoard/SkillIcon"));
		Assert.Equal(3, PlayerPrefs.GetInt("LastSkillAnimalID"));
	}

	[Fact]
	public void Job09_ShopGold_BoostsForDiamonds_RefusedRefund_TroupeShowsDouble()
	{
		FromTitle(() =>
		{
			GameData.user.dia = 100;
			AddAnimal(1, 2, 10);
		});
		Do("tap GoldPlusBtn");
		Do("tap DoubleGold");
		Do("wait 1.1");
		Assert.Equal("2.000 K", Text("GoldLabel"));
		Assert.Equal(90, GameData.user.dia);

		// The 1000 earned before is banked once at the single rate, then doubling starts.
		Do("tap DoubleProduction");
		Do("wait 1.1");
		Assert.Equal((LargeInt)3000, GameData.user.gold);
		Assert.Equal(70, GameData.user.dia);
		Assert.Contains("DoubleProduction [shop_item_bg] (disabled)", Do("show GoldShop"));
		Assert.Matches("^(10:00|09:[0-5][0-9])$", Text("DoubleProduction/Remain"));
		Do("tap DoubleProduction");
		Assert.Equal(70, GameData.user.dia);

		// Doubling past the cap is refused and the diamonds come back.
		GameData.user.gold = GameData.User.GetMaxGold();
		Do("tap DoubleGold");
		Assert.Equal(70, GameData.user.dia);
		Assert.Equal(GameData.User.GetMaxGold(), GameData.user.gold);

		GameData.user.dia = 5;
		Do("tap DoubleAnimal");
		Assert.True(Shown("DiaMsgPop"));
		Assert.Equal(5, GameData.user.dia);
		Do("tap DiaMsgPop/OkBtn");
		Assert.False(Shown("DiaMsgPop"));

		// Double production shows in the troupe as twice the output, harvesting all is off.
		Do("tap ShopPop/CloseBtn");
		Do("tap TroupeBtn");
		Assert.Equal((GameData.troupe.totalGoldOutput * 2).ToSympleString(), Shell.Find("GoldOutput").GetComponent<UILabel>().text);
		Assert.Contains("(disabled)", Do("show GetGoldAllBtn"));
	}

	[Fact]
	public void Job10_ShopDiamonds_PurchaseUnpaid_NextTapWorksAgain()
	{
		FromTitle(() => GameData.user.dia = 3);
		Do("tap DiaPlusBtn");
		string log = Output(() =>
		{
			Do("tap DiaItem0");
			Do("wait 0.5");
			Do("tap DiaItem1");
			Do("wait 0.5");
		});
		Assert.Equal(2, log.Split("purchaseFailedEvent").Length - 1);
		Assert.Equal(3, GameData.user.dia);
		Assert.Equal("3", Text("DiaLabel"));
	}

	[Fact]
	public void Job11_Options_MusicAndEffectsKeptAcrossStarts_Exit()
	{
		FromTitle();
		Do("tap OptionBtn");
		Do("tap BGMBtn");
		Assert.Equal("none", Music());
		Do("tap EFXBtn");
		Assert.Equal("bgm_off", Sprite("BGMBtn/Switch"));
		Assert.Equal("efx_off", Sprite("EFXBtn/Switch"));

		Restart();
		Assert.Equal("none", Music());
		Do("tap OptionBtn");
		Assert.Equal("bgm_off", Sprite("BGMBtn/Switch"));
		Assert.Equal("efx_off", Sprite("EFXBtn/Switch"));
		Assert.False(AudioManager.Instance.IsEFXOn);
		Do("tap BGMBtn");
		Assert.Equal("BGM_MAIN", Music());
		Do("tap ExitBtn");
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void Job12_Tutorial_BeginningToStageOne()
	{
		FromTitle(() => GameData.user.tutorialStep = TutorialStep.Beginning);
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Hello_01), Speech());
		Do("tap Bubble");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Hello_02), Speech());
		Do("tap Bubble");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Hello_03), Speech());
		Assert.True(Shown("Tutorial/TouchMark"));
		Do("tap GameStartBtn");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.StageOne), Speech());
		Do("tap Stage1");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.GameStart), Speech());
		Assert.Contains("\"tutorialStep\":" + (int)TutorialStep.NotStart, PlayerPrefs.GetString("User"));
	}

	[Fact]
	public void Job12_Tutorial_TroupeOpensOnTheFirstAnimal()
	{
		AtMain(() =>
		{
			GameData.user.tutorialStep = TutorialStep.TroupeStart;
			AddAnimal(1, 1, 1);
		});
		Assert.True(Shown("TroupePop/TroupeList/Troupe1"));
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Troupe_01_2), Speech());
		Do("tap Bubble");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Troupe_02), Speech());
		Assert.Equal(TutorialStep.TroupeFullGold, GameData.user.tutorialStep);
	}

	[Fact]
	public void Job12_Tutorial_TroupeToBlockUpgradeToBoss()
	{
		FromTitle(() =>
		{
			GameData.user.tutorialStep = TutorialStep.TroupeFullGold;
			GameData.user.gold = 5000;
			GameData.inGameData.clearStage = 4;
			AddAnimal(1, 1, 1);
		});
		Do("tap TroupeBtn");
		Do("wait 1");
		Do("tap Troupe1");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.BlockUpgrade_01), Speech());
		Do("tap Bubble");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.BlockUpgrade_01_2), Speech());
		Assert.Equal(TutorialStep.BlockUpgradeStart, GameData.user.tutorialStep);

		Do("tap TroupePop/CloseBtn");
		Do("tap ShopBtn");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.BlockUpgrade_02), Speech());
		Do("tap Bubble");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.BlockUpgrade_02_2), Speech());
		Do("tap BlockUpBtn");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.BlockUpgrade_03), Speech());
		Assert.Equal(TutorialStep.BlockUpgradeComplete, GameData.user.tutorialStep);
		Do("tap Bubble");
		Do("tap ShopPop/CloseBtn");

		Do("tap GameStartBtn");
		Do("tap Stage5");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Item_01), Speech());
		Assert.Equal(TutorialStep.BossStageStart, GameData.user.tutorialStep);
		Do("tap Bubble");
		Do("wait 0.6");
		Do("tap Bubble");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.item_01_3), Speech());
		Assert.Equal(StrMgr.GetStr(45), Text("PowerUpItem/Cost"));
		Do("tap PowerUpItem");
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Item_02), Speech());
	}

	// The system language is read once per run, so each language gets a run of the start program.
	static string RunHost(string lang, string input)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Shell).Assembly.Location + "\"");
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.UseShellExecute = false;
		info.Environment.Remove("LANGUAGE");
		info.Environment.Remove("LC_ALL");
		info.Environment["LANG"] = lang;
		info.Environment["UNITY_PLAYERPREFS"] = Path.Combine(Path.GetTempPath(), "tests-lang-" + Guid.NewGuid().ToString("N") + ".json");
		using (Process host = Process.Start(info))
		{
			host.StandardInput.Write(input);
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			File.Delete(info.Environment["UNITY_PLAYERPREFS"]);
			return output;
		}
	}

	[Fact]
	public void Job13_Languages_SpanishWhenTheSystemIsSpanish()
	{
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Text");
		string[] spanish = JsonMapper.ToObject<string[]>(File.ReadAllText(Path.Combine(dir, "Spanish.json")));
		string[] english = JsonMapper.ToObject<string[]>(File.ReadAllText(Path.Combine(dir, "English.json")));
		const string input = "wait 1.2\nshow Title\ntap TouchArea\nwait 1.2\nshow Tutorial\ntap Bubble\nwait 0.5\ntap Bubble\nwait 0.5\ntap GameStartBtn\nshow ReadyPop\nquit\n";

		string es = RunHost("es_ES.UTF-8", input);
		Assert.Contains("TouchScreen \"Toca la pantalla\"", es);
		Assert.Contains("[title_Spanish]", es);
		Assert.Contains("Speech \"" + spanish[0] + "\"", es);
		Assert.Contains("CostTitle \"Coste\"", es);

		string en = RunHost("en_US.UTF-8", input);
		Assert.Contains("TouchScreen \"Touch the screen\"", en);
		Assert.Contains("Speech \"" + english[0] + "\"", en);
		Assert.Contains("[ready_start_btn_English]", en);
	}

	[Fact]
	public void Job14_Saving_StateSurvivesARestart_ResetStartsOver()
	{
		FromTitle(() =>
		{
			GameData.user.gold = 5000;
			GameData.user.dia = 12;
			GameData.inGameData.clearStage = 3;
			AddAnimal(1, 2, 0);
		});
		int cost = GameData.user.blockData.upgradeCost.ToInt();
		Do("tap ShopBtn");
		Do("tap BlockUpBtn");
		Do("tap ShopPop/CloseBtn");
		Do("tap OptionBtn");
		Do("tap BGMBtn");
		Do("tap OptionPop/CloseBtn");

		Restart();
		Assert.Equal(new LargeInt(5000 - cost).ToSympleString().Trim(), Text("GoldLabel"));
		Assert.True(Shown("TroupeBtn/NewMark"));
		Assert.Equal("12", Text("DiaLabel"));
		Assert.Equal("none", Music());
		Assert.False(Shown("Tutorial/Bubble"));
		Do("tap GameStartBtn");
		Assert.True(Shown("Stage4"));
		Do("tap ReadyPop/CloseBtn");
		Do("tap ShopBtn");
		Assert.Equal("Lv.2", Text("BlockLevel"));
		Do("tap ShopPop/CloseBtn");
		Do("tap TroupeBtn");
		Do("wait 0.5");
		Assert.True(Shown("Troupe1"));
		Do("tap TroupePop/CloseBtn");

		Do("tap OptionBtn");
		Do("tap ResetBtn");
		Restart();
		Assert.Equal("1.000 K", Text("GoldLabel"));
		Assert.Equal(Tutorial(StrMgr.TutorialKey.Hello_01), Speech());
	}

	[Fact]
	public void Job15_Achievements_ReportedWhileSignedIn()
	{
		FromTitle(() => GameData.user.gold = 5000);
		Do("tap ShopBtn");
		Do("tap BlockUpBtn");
		Do("tap ShopPop/CloseBtn");
		Assert.Contains("achievement achieve_block_upgrade_10: 10%", Output(() => Do("tap AchievementBtn")));

		Do("tap OptionBtn");
		Do("tap SignOutBtn");
		Do("tap OptionPop/CloseBtn");
		Assert.False(PlayGamesPlatform.Instance.localUser.authenticated);
		Assert.Contains("not signed in", Output(() => Do("tap AchievementBtn")));
	}

	// Reset data keeps the sign-in: a star animal caught afterwards is still reported.
	[Fact]
	public void Job15_Achievements_StillReportedAfterReset()
	{
		FromTitle();
		Do("tap OptionBtn");
		Do("tap ResetBtn");
		Do("wait 1.2");
		GameData.troupe.AddAnimal(41, 1);
		Assert.Contains("achievement achieve_star_animal_50: 2%", Output(PlayGamesPlatform.Instance.ShowAchievementsUI));
	}

	[Fact]
	public void Job16_ReadyScreen_PagesCloseToTitleStartToGame()
	{
		Fresh(null);
		Scenes.Start("ReadyScene");
		Assert.True(Shown("Popup/ItemSelect"));
		Do("tap StageSelectBtn");
		Assert.True(Shown("Popup/StageSelect"));
		Assert.False(Shown("Popup/ItemSelect"));
		Do("tap CloseBtn");
		Assert.True(Shown("Popup/ItemSelect"));
		Do("tap CloseBtn");
		Assert.True(Shown("TitleUI"));
		Assert.False(Shown("Ready"));

		// Back on the title once signed in: loading ends and a touch is taken.
		Do("wait 1.2");
		Player.Reset();
		Scenes.Start("ReadyScene");
		Do("tap CloseBtn");
		Do("wait 1.2");
		Assert.True(Shown("TouchScreen"));

		Player.Reset();
		Scenes.Start("ReadyScene");
		Do("tap StageSelectBtn");
		Do("tap StartBtn");
		Assert.True(Shown("Game"));
	}
}
