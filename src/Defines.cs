/*
 * Shared enums and callbacks of the game's screens.
 */
using UnityEngine;

/// <summary>
/// Order fixed by SkillInfo's tables, the skill icon names and StrMgr.SkillKey; user.skillLevel is
/// indexed by it.
/// </summary>
public enum SkillType {
	AddTime,
	CriticalChance,
	CriticalPower,
	LastPower,
	BlockPower
}

/// <summary>
/// Boosters in the order of the booster buttons and inGameData.lastUseItem.
/// </summary>
public enum PuzzleItem {
	PowerUp,
	Bomb,
	Copy,
	EasyCombo
}

/// <summary>
/// Block symbols; the names are also sprite names. The four plain symbols come first
/// (Block.RandomSymbol draws 0..3); an item block is 8 + (int)PuzzleItem. Everything from Item_O on
/// is an item, and Item_O itself is never drawn, so each value keeps one name.
/// </summary>
public enum SYMBOL {
	Blue,
	Red,
	Green,
	Yellow,
	Item_O,
	PowerUp = 8,
	Bomb,
	Copy,
	EasyCombo
}

/// <summary>
/// First-run tutorial, in the order it runs; a new user starts at Beginning.
/// </summary>
public enum TutorialStep {
	Beginning,
	NotStart,
	TroupeStart,
	TroupeFullGold,
	BlockUpgradeStart,
	BlockUpgradeWait,
	BlockUpgradeComplete,
	BossStageStart,
	BossStageNoneClear,
	Complete
}

/// <summary>
/// What the main scene opens when it starts.
/// </summary>
public enum MainStatus {
	Main,
	Ready,
	Troupe
}

public enum GoldShopItemType {
	DoubleGold,
	DoubleProduction,
	DoubleAnimal
}

public delegate void DamageEventListener(GAME.DamageEffect damageEffect);

public delegate void EventListener(GameObject obj);
