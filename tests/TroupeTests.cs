using System;
using Xunit;

public class TroupeTests
{
	public TroupeTests()
	{
		TestGame.Fresh();
	}

	// Animal 1 makes 50 gold an hour each and holds up to 2000.
	[Theory]
	[InlineData(2, 3.0, "300")]
	[InlineData(2, 30.0, "2000")]
	public void GoldAccruesPerHourUpToTheCap(int count, double hours, string gold)
	{
		GameData.troupe.AddAnimal(1, count);
		TroupeData data = GameData.troupe.GetTroupeData(1);
		DateTime later = data.lastTime.AddHours(hours);

		Assert.Equal((LargeInt)gold, data.GetGold(later));
		Assert.Equal((LargeInt)0, data.GetGold(later));
		// A slot holds at most 50 animals.
		Assert.Equal(50 - count, GameData.troupe.AddAnimal(1, 60));
	}

	// Animal 2 holds up to 2200 gold.
	[Theory]
	[InlineData("200", false)]
	[InlineData("2199", false)]
	[InlineData("2200", true)]
	public void FullOnlyAtTheCap(string gold, bool full)
	{
		GameData.troupe.AddAnimal(2, 1);
		TroupeData data = GameData.troupe.GetTroupeData(2);
		data.currentGold = gold;

		Assert.Equal((LargeInt)2200, data.maximumGold);
		Assert.Equal(full, data.IsFull(data.lastTime));
		Assert.Equal(full ? 1 : 0, GameData.troupe.GetFullTroupeCount());
	}

	[Fact]
	public void HarvestPaysTheUser()
	{
		GameData.troupe.AddAnimal(1, 2);
		GameData.troupe.AddAnimal(2, 1);
		TroupeData one = GameData.troupe.GetTroupeData(1), two = GameData.troupe.GetTroupeData(2);
		LargeInt start = GameData.user.gold;

		one.lastTime = DateTime.Now.AddHours(-2);
		GameData.troupe.GetGold(1);
		Assert.Equal(start + 200, GameData.user.gold);

		DateTime now = DateTime.Now;
		one.lastTime = two.lastTime = now.AddHours(-1);
		GameData.troupe.GetGoldAll(now);
		Assert.Equal(start + 200 + 100 + 51, GameData.user.gold);

		// While double production runs, only the double harvest pays, twice over.
		GameData.troupe.useDoubleProduction = true;
		one.lastTime = two.lastTime = DateTime.Now.AddHours(-1);
		GameData.troupe.GetGold(1);
		GameData.troupe.GetGoldAll();
		Assert.Equal(start + 351, GameData.user.gold);
		GameData.troupe.GetDoubleGoldAll(one.lastTime.AddHours(1));
		Assert.Equal(start + 351 + 302, GameData.user.gold);
	}
}
