using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class TableTests
{
	public TableTests()
	{
		TestGame.Fresh();
	}

	[Theory]
	[InlineData(SkillType.AddTime, 0, 0, "")]
	[InlineData(SkillType.CriticalChance, 2, 1500, "Critical hit chance of 80 per thousand.")]
	[InlineData(SkillType.BlockPower, 5, -1, "Raises block power by 250 per thousand.")]
	public void SkillCostsAndDescriptions(SkillType type, int level, int cost, string description)
	{
		StrMgr.LoadStr();

		Assert.Equal(5, GameData.skillInfo.MaxLevel);
		Assert.Equal(cost, GameData.skillInfo.GetUpgradeCost(type, level));
		Assert.Equal(description, GameData.skillInfo.GetDescription(type, level));
	}

	[Theory]
	[InlineData(1, 0, 50, 2000, 2960)]
	[InlineData(1, 1, 50, 2400, 4380)]
	public void OutputRatesCapsAndUpgrades(int animalID, int level, int output, int maxOutput, int upgradeCost)
	{
		Assert.Equal(10, GameData.outputInfo.MaxLevel);
		Assert.Equal(output, GameData.outputInfo.GetOutput(animalID));
		Assert.Equal(maxOutput, GameData.outputInfo.GetMaxOutput(animalID, level));
		Assert.Equal(upgradeCost, GameData.outputInfo.GetupgradeCost(animalID, level));
	}

	[Theory]
	[InlineData(PuzzleItem.PowerUp, 5, 130)]
	[InlineData(PuzzleItem.Bomb, 6, 230)]
	public void BoosterCosts(PuzzleItem item, int stage, int cost)
	{
		Assert.Equal(4, GameData.itemInfo.list.Length);
		Assert.Equal(item, GameData.itemInfo.list[(int)item].itemType);
		Assert.Equal(cost, GameData.itemInfo.GetItemCost((int)item, stage));
	}

	[Fact]
	public void StagesReachEveryRule()
	{
		GameData.StageInfo stages = GameData.stageInfo;
		Assert.Equal(1, stages.startStageNumber);
		Assert.InRange(stages.maxStageNumber, 6, 8);
		Assert.True(stages.GetStageData(5).IsBossStage);

		var own = new HashSet<int>();
		foreach (GameData.StageData stage in stages.list) {
			Assert.Same(stage, stages.GetStageData(stage.StageNumber));
			Assert.InRange(stage.animalIDs.Length, 1, 3);
			Assert.Equal(stage.animalIDs.Length, stage.animalIDs.Distinct().Count());
			Assert.Equal(stage.animalIDs.Length, stage.appearanceChances.Length);
			Assert.True(own.Add(stage.animalIDs.Last()));
			foreach (int id in stage.animalIDs) {
				MonsterData animal = GameData.monsterInfo.GetMonsterData(id);
				Assert.Equal(id, animal.Id);
				Assert.Equal(stage.IsBossStage, animal.IsBoss);
				Assert.Equal(animal.IsBoss, id > 40);
			}
		}

		int[] yielded = stages.list.SelectMany(s => s.animalIDs).ToArray();
		for (int i = 0; i < GameData.skillInfo.AnimalIDs.Length; i++) {
			int id = GameData.skillInfo.AnimalIDs[i];
			Assert.Contains(id, yielded);
			Assert.Equal((SkillType)i, SkillListItem.str_to_skillType[GameData.monsterInfo.GetMonsterData(id).SkillName]);
		}
		Assert.Equal(5, GameData.skillInfo.AnimalIDs.Length);
	}

	[Theory]
	[InlineData("Text/English")]
	[InlineData("Text/Spanish")]
	public void TextsFillStrMgrsBlocks(string path)
	{
		string[] texts = JsonMapper.ToObject<string[]>(Resources.Load<TextAsset>(path).text);

		Assert.Equal(46, texts.Length);
		Assert.All(texts, t => Assert.False(string.IsNullOrWhiteSpace(t)));
		for (int i = 0; i < 5; i++)
			Assert.Contains("{0}", texts[(int)StrMgr.SkillKey.Skill_01 + i]);
		Assert.Contains("{0}", texts[(int)StrMgr.Etc.StageName]);
	}
}
