/*
 * Holds the game's tables and the player's saved state. LoadAll reads the tables from Resources
 * (outputInfo, monsterInfo and skillInfo before the troupe, whose slots read them while loading),
 * then the saved user, in-game data and troupe, each kept in PlayerPrefs as JSON under its own key.
 * In that JSON a LargeInt is its digit string, a DateTime is in round-trip form and a stage is its
 * number in the stage table.
 */
using System;
using System.Globalization;
using UnityEngine;
using LitJson;

public static class GameData {
	private const string USER_KEY = "User";
	private const string IN_GAME_DATA_KEY = "InGameData";

	public static User user;
	public static InGameData inGameData;
	public static TroupeInfo troupe;

	public static StageInfo stageInfo;
	public static SkillInfo skillInfo;
	public static MonsterInfo monsterInfo;
	public static OutputInfo outputInfo;
	public static BlockInfo blockInfo;
	public static ItemInfo itemInfo;

	private static bool isLoaded;
	public static bool IsLoaded {
		get { return isLoaded; }
	}

	static GameData() {
		JsonMapper.RegisterExporter<LargeInt>((value, writer) => writer.Write(value.ToString()));
		JsonMapper.RegisterImporter<string, LargeInt>(value => new LargeInt(value));

		JsonMapper.RegisterExporter<DateTime>((value, writer) => writer.Write(value.ToString("o", CultureInfo.InvariantCulture)));
		JsonMapper.RegisterImporter<string, DateTime>(value => DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));

		JsonMapper.RegisterExporter<StageData>((value, writer) => writer.Write(value.StageNumber));
		JsonMapper.RegisterImporter<int, StageData>(value => stageInfo.GetStageData(value));
	}

	public static void LoadAll() {
		outputInfo = new OutputInfo();
		outputInfo.MakeDefaultData();
		monsterInfo = new MonsterInfo();
		monsterInfo.Load();
		skillInfo = new SkillInfo();
		skillInfo.Load();
		stageInfo = new StageInfo();
		stageInfo.Load();
		blockInfo = new BlockInfo();
		blockInfo.Load();
		itemInfo = new ItemInfo();
		itemInfo.Load();

		user = Load<User>(USER_KEY);
		inGameData = Load<InGameData>(IN_GAME_DATA_KEY);
		troupe = new TroupeInfo();
		troupe.Load();

		isLoaded = true;
	}

	public static void SaveAll() {
		user.Save();
		inGameData.Save();
		troupe.Save();
	}

	/// <summary>
	/// Starts the player over; the tables and the sign-in stay. Nothing is written until the next save.
	/// </summary>
	public static void ResetData() {
		User signedIn = user;
		user = new User();
		if (signedIn.IsLogin) {
			user.LogIn(signedIn.userName, signedIn.userID);
		}
		inGameData = new InGameData();
		troupe = new TroupeInfo();
	}

	/// <summary>
	/// Reads the JSON kept under key; a key never saved gives a new T.
	/// </summary>
	public static T Load<T>(string key) where T : new() {
		string json = PlayerPrefs.GetString(key, string.Empty);
		if (json.Length == 0) {
			return new T();
		}

		return JsonMapper.ToObject<T>(json);
	}

	public static void Save<T>(string key, T data) {
		PlayerPrefs.SetString(key, JsonMapper.ToJson(data));
		PlayerPrefs.Save();
	}

	public class User {
		private const int START_GOLD = 1000;
		private const string MAX_GOLD = "999999999999999";

		public LargeInt gold = START_GOLD;
		public int dia;
		/// <summary>
		/// Indexed by SkillType; 0 means not learned.
		/// </summary>
		public int[] skillLevel = new int[Enum.GetNames(typeof(SkillType)).Length];
		public TutorialStep tutorialStep = TutorialStep.Beginning;
		public BlockData blockData = blockInfo.GetBlockData(1);

		public string userName;
		public string userID;

		/// <summary>
		/// Signed in this run; not kept, since sign-in runs at every start.
		/// </summary>
		private bool isLogin;
		public bool IsLogin {
			get { return isLogin; }
		}

		public void LogIn(string userName, string id) {
			this.userName = userName;
			userID = id;
			isLogin = true;
		}

		public void LogOut() {
			userName = null;
			userID = null;
			isLogin = false;
		}

		public void Save() {
			GameData.Save<User>(USER_KEY, this);
		}

		/// <summary>
		/// The most gold the shop's gold boosters work up to.
		/// </summary>
		public static LargeInt GetMaxGold() {
			return new LargeInt(MAX_GOLD);
		}
	}

	public class InGameData {
		/// <summary>
		/// The running game's block power (skills included) and the PowerUp booster's extra.
		/// </summary>
		public int blockPower;
		public int blockItemPower;

		public int lastStage = stageInfo.startStageNumber;
		public int clearStage = stageInfo.startStageNumber - 1;
		/// <summary>
		/// Boosters chosen for the next game, indexed by PuzzleItem.
		/// </summary>
		public bool[] lastUseItem = new bool[Enum.GetNames(typeof(PuzzleItem)).Length];
		public LargeInt hightScore = 0;
		public int maxCombo;
		public StageData selectStageData;

		/// <summary>
		/// Keeps and saves score when it beats the high score; returns whether it did.
		/// </summary>
		public bool UpdateHighScore(LargeInt score) {
			if (score > hightScore) {
				hightScore = score;
				Save();
				return true;
			}

			return false;
		}

		public void DisableItem() {
			for (int i = 0; i < lastUseItem.Length; i++) {
				lastUseItem[i] = false;
			}
		}

		public void Save() {
			GameData.Save<InGameData>(IN_GAME_DATA_KEY, this);
		}
	}

	/// <summary>
	/// One stage of Data/StageData. The last of animalIDs is the stage's own animal and
	/// appearanceChances weighs each id; gold is what entering costs.
	/// </summary>
	public class StageData {
		public int StageNumber;
		public bool IsBossStage;
		public int[] animalIDs;
		public int[] appearanceChances;
		public int gold;
		public LargeInt animalHP = 0;

		public bool IsSelect;

		public string StageName {
			get { return string.Format(StrMgr.GetStr((int)StrMgr.Etc.StageName), StageNumber); }
		}

		public LargeInt GetAnimalHP() {
			return new LargeInt(animalHP);
		}
	}

	/// <summary>
	/// The stages of Data/StageData, numbered one after another.
	/// </summary>
	public class StageInfo {
		public StageData[] list;

		public int startStageNumber {
			get { return list[0].StageNumber; }
		}

		public int maxStageNumber {
			get { return list[list.Length - 1].StageNumber; }
		}

		public StageData GetStageData(int number) {
			return list[number - startStageNumber];
		}

		public void Load() {
			StageInfo info;
			if (JsonFileData.LoadData<StageInfo>("Data/StageData", out info)) {
				list = info.list;
			}
		}
	}

	/// <summary>
	/// The block levels of Data/BlockData, from level 1 up.
	/// </summary>
	public class BlockInfo {
		public BlockData[] list;

		public int MaxLevel {
			get { return list.Length; }
		}

		public BlockData GetBlockData(int level) {
			return list[level - 1];
		}

		public void Load() {
			BlockInfo info;
			if (JsonFileData.LoadData<BlockInfo>("Data/BlockData", out info)) {
				list = info.list;
			}
		}
	}

	/// <summary>
	/// One booster of Data/ItemData: cost at the first stage, costPerStage more for each stage
	/// after it.
	/// </summary>
	public class ItemData {
		public PuzzleItem itemType;
		public int cost;
		public int costPerStage;
	}

	/// <summary>
	/// The boosters of Data/ItemData, in PuzzleItem order.
	/// </summary>
	public class ItemInfo {
		public ItemData[] list;

		public int GetItemCost(int index, int stageNumber) {
			ItemData data = list[index];
			return data.cost + data.costPerStage * (stageNumber - stageInfo.startStageNumber);
		}

		public void Load() {
			ItemInfo info;
			if (JsonFileData.LoadData<ItemInfo>("Data/ItemData", out info)) {
				list = info.list;
			}
		}
	}
}
