using System;
using Xunit;

public class GameDataTests
{
	public GameDataTests()
	{
		TestGame.Fresh();
	}

	[Fact]
	public void SaveAndLoadKeepEverything()
	{
		GameData.user.gold = "123456789012345";
		GameData.user.dia = 42;
		GameData.user.tutorialStep = TutorialStep.BossStageStart;
		GameData.user.blockData = GameData.blockInfo.GetBlockData(4);
		GameData.user.LogIn("Ann", "id-7");
		GameData.inGameData.lastStage = 5;
		GameData.inGameData.clearStage = 4;
		GameData.inGameData.lastUseItem[(int)PuzzleItem.Copy] = true;
		GameData.inGameData.maxCombo = 17;
		GameData.inGameData.selectStageData = GameData.stageInfo.GetStageData(5);
		Assert.True(GameData.inGameData.UpdateHighScore("98765432100"));
		Assert.False(GameData.inGameData.UpdateHighScore("98765432099"));
		GameData.troupe.AddAnimal(3, 7);
		GameData.troupe.StartDoubleCatch();
		TroupeData slot = GameData.troupe.GetTroupeData(3);
		slot.level = 2;
		slot.maximumGold = GameData.outputInfo.GetMaxOutput(3, 2);
		slot.currentGold = "1234";
		DateTime lastTime = slot.lastTime, catchEnd = GameData.troupe.endTimeDoubleCatch;

		GameData.SaveAll();
		GameData.LoadAll();

		GameData.User user = GameData.user;
		Assert.Equal((LargeInt)"123456789012345", user.gold);
		Assert.Equal(42, user.dia);
		Assert.Equal(new[] { 0, 1, 0, 0, 0 }, user.skillLevel);
		Assert.Equal(TutorialStep.BossStageStart, user.tutorialStep);
		Assert.Equal(4, user.blockData.level);
		Assert.Equal(22, user.blockData.power);
		Assert.Equal((LargeInt)5000, user.blockData.upgradeCost);
		Assert.False(user.IsLogin);

		GameData.InGameData game = GameData.inGameData;
		Assert.Equal(5, game.lastStage);
		Assert.Equal(4, game.clearStage);
		Assert.Equal(new[] { false, false, true, false }, game.lastUseItem);
		Assert.Equal(17, game.maxCombo);
		Assert.Same(GameData.stageInfo.GetStageData(5), game.selectStageData);
		Assert.Equal((LargeInt)"98765432100", game.hightScore);

		TroupeInfo troupe = GameData.troupe;
		Assert.Equal(3, troupe.list.Count);
		Assert.Null(troupe.list[0]);
		slot = troupe.GetTroupeData(3);
		Assert.Equal(7, slot.animalCnt);
		Assert.Equal(2, slot.level);
		Assert.Equal((LargeInt)GameData.outputInfo.GetMaxOutput(3, 2), slot.maximumGold);
		Assert.Equal((LargeInt)1234, slot.currentGold);
		Assert.Equal(lastTime, slot.lastTime);
		Assert.Equal((LargeInt)(7 * GameData.outputInfo.GetOutput(3)), troupe.totalGoldOutput);
		Assert.Equal((LargeInt)7, troupe.totalAnimalCnt);
		Assert.True(troupe.useDoubleCatch);
		Assert.Equal(catchEnd, troupe.endTimeDoubleCatch);
	}
}
