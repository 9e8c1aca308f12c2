/*
 * Holds the localized strings as one flat array loaded from the file named by
 * LocalLanguage.strFileName, so LoadStr must run before any getter. The enums are absolute indices
 * into that array in consecutive blocks: tutorial 0–26, gold shop 27–29, diamond shop 30–33,
 * skills 34–38, boosters 39–42, misc 43–45.
 */
using UnityEngine;
using LitJson;

public class StrMgr {

	private static string[] strList = null;

	public static void LoadStr()
	{
		TextAsset res = Resources.Load<TextAsset>(LocalLanguage.strFileName);
		strList = JsonMapper.ToObject<string[]>(res.text);
	}

	public static string GetStr(int strIndex)
	{
		return strList[strIndex];
	}

	#region Supply StrIndex Keys
	//튜토리얼 스트링
	public enum TutorialKey {
		Hello_01  = 0,
		Hello_02,
		Hello_03,
		StageOne,
		GameStart,
		InGame_01,
		InGame_02,
		InGame_03,
		InGame_03_2,
		InGame_03_3,
		Troupe_01,
		Troupe_01_2,
		Troupe_02,
		BlockUpgrade_01,
		BlockUpgrade_01_2,
		BlockUpgrade_02,
		BlockUpgrade_02_2,
		BlockUpgrade_03,
		Item_01,
		Item_01_2,
		item_01_3,
		Item_02,
		Star_01,
		Star_01_2,
		Star_01_3,
		Star_01_4,
		Star_01_5
	}

	public static string GetTutorialStr(TutorialKey key)
	{
		return GetStr((int)key);
	}

	//상점 Gold 아이템 스트링
	public enum GoldShopKey {
		DoubleGold = 27,
		DoubleProduction = 28,
		DoubleAnimal = 29,
	}

	public static string GetGoldItemStr(GoldShopKey key)
	{
		return GetStr((int)key);
	}


	//상점 Dia 아이템 스트링
	public enum DiaShopKey {
		Dia10 = 30,
		Dia50,
		Dia100,
		DIa1000
	}

	public static string GetDiaItemStr(DiaShopKey key)
	{
		return GetStr((int)key);
	}


	//스킬 스트링
	public enum SkillKey {
		Skill_01 = 34,
		Skill_02,
		Skill_03,
		Skill_04,
		Skill_05
	}

	/// <summary>
	/// The skill index is an offset from Skill_01 and val fills {0}, e.g. skill 2 reads string 36.
	/// </summary>
	public static string GetSkillDescription(int skillIindex, int val)
	{
		int index = (int)SkillKey.Skill_01 + skillIindex;
		return string.Format(GetStr(index), val);
	}

	//부스터 아이템 스트링
	public enum BoosterItemKey {
		Item_01 = 39,
		Item_02,
		Item_03,
		Item_04
	}

	//기타 스트링
	public enum Etc {
		StageName = 43,
		NoSkill,
		Free,
	}

	#endregion

	/// <summary>
	/// One entry per TutorialKey, 27 in all, so a new tutorial key needs a matching entry here.
	/// </summary>
	private static readonly int[] character_index = new int[]{
		0, 1, 0, 0, 0,
			0, 0, 2, 0, 0,
			0, 2, 0, 0, 0,
			0, 0, 2, 0, 0,
			0, 1, 0, 0, 2,
			2, 2
		};

	public static int GetTutorialCharacterIndex(TutorialKey key)
	{
		return character_index[(int)key];
	}
}
