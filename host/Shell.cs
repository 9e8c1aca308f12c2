// Stand-in for the player's screen and touch input: runs typed lines against the running scenes.
//   tap NAME      touch the first active object whose path is NAME or ends in "/NAME" (or the
//                 tutorial's cover over it), then run one frame so that Start/Update/coroutines
//                 see the touch
//   wait SECONDS  run frames for that many seconds (unscaled: the game's timeScale slows its clock)
//   key NAME      press a key (a KeyCode name, e.g. Escape) and run one frame
//   show [NAME]   print the active objects (under NAME) with their texts ("...") and sprites ([...]),
//                 marked (red), (lifted) above the tutorial's cover, (flashing) (a playing
//                 TweenColor: the hint) or (disabled); last, the music and the effects played
//                 since the last show
//   quit          end the session
// List items are shown and tapped by what they hold: Stage1 (a stage row), Troupe1 (the troupe
// row of animal 1), DiaItem0 (the first diamond pack), DoubleGold (a gold shop row), Block_3_4
// (the block in column 3, row 4); a bar shows its fill, e.g. the monster's HP (75%).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	public class Shell
	{
		public bool Done { get; private set; }

		public string Execute(string line)
		{
			string[] parts = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				return "";
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "tap":
					return Tap(arg);
				case "wait":
					float seconds;
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						return "wait needs a number of seconds";
					Player.Run(seconds);
					return "";
				case "key":
					KeyCode key;
					if (!Enum.TryParse(arg, true, out key))
						return "no key '" + arg + "'";
					Player.PressKey(key);
					Player.Frame();
					return "";
				case "show":
					return Show(arg);
				case "quit":
					Done = true;
					return "";
				default:
					return "commands: tap NAME, wait SECONDS, key NAME, show [NAME], quit";
			}
		}

		string Tap(string name)
		{
			GameObject go = Find(name);
			if (go == null)
				return "no active object '" + name + "'";
			go = CoverOver(go) ?? go;
			UIButton button = go.GetComponent<UIButton>();
			string answer = "tapped " + PathOf(go);
			if (button != null && !button.isEnabled)
				answer += " (disabled)";
			UICamera.Click(go);
			Player.Frame();
			return answer;
		}

		string Show(string name)
		{
			StringBuilder sb = new StringBuilder();
			if (name.Length > 0)
			{
				GameObject go = Find(name);
				if (go == null)
					return "no active object '" + name + "'";
				Print(sb, go.transform, 0, PathOf(go));
			}
			else
			{
				foreach (GameObject root in Player.RootObjects)
					if (root.activeSelf)
						Print(sb, root.transform, 0, NameOf(root));
			}
			sb.Append("music: ").Append(Music()).Append('\n');
			List<string> effects = AudioSource.OneShotsPlayed;
			sb.Append("effects: ").Append(effects.Count > 0 ? string.Join(", ", effects) : "none");
			effects.Clear();
			return sb.ToString();
		}

		// NGUI gives a touch to the topmost collider under it: while a tutorial cover is up, what lies
		// below it gets nothing and the cover takes the touch. The dimming covers (depth 100) lie over
		// the whole screen, the stage select's blank over the stage list, where StageSelectMgr puts it.
		static readonly (string cover, string area)[] Covers =
		{
			("DimCover", null), ("TutorialCover", null), ("TutorialBlank", "StageList"),
		};

		static GameObject CoverOver(GameObject go)
		{
			int depth = Depth(go);
			foreach (var (cover, area) in Covers)
			{
				GameObject coverObj = Find(cover);
				if (coverObj == null || depth >= Depth(coverObj))
					continue;
				GameObject areaObj = area == null ? null : Find(area);
				if (area == null || (areaObj != null && PathOf(go).StartsWith(PathOf(areaObj) + "/")))
					return coverObj;
			}
			return null;
		}

		// A touch target's depth: its own widget's, else the highest of the widgets it holds.
		static int Depth(GameObject go)
		{
			UIWidget widget = go.GetComponent<UIWidget>();
			if (widget != null)
				return widget.depth;
			int depth = int.MinValue;
			foreach (UIWidget child in go.GetComponentsInChildren<UIWidget>())
				depth = Math.Max(depth, child.depth);
			return depth;
		}

		// The first active object in RootObjects order, depth first, whose path is name or ends in it.
		public static GameObject Find(string name)
		{
			if (name.Length == 0)
				return null;
			foreach (GameObject root in Player.RootObjects)
			{
				GameObject found = Find(root.transform, "", name);
				if (found != null)
					return found;
			}
			return null;
		}

		static GameObject Find(Transform t, string parentPath, string name)
		{
			if (!t.gameObject.activeSelf)
				return null;
			string path = parentPath.Length > 0 ? parentPath + "/" + NameOf(t.gameObject) : NameOf(t.gameObject);
			if (path == name || path.EndsWith("/" + name, StringComparison.Ordinal))
				return t.gameObject;
			for (int i = 0; i < t.childCount; i++)
			{
				GameObject found = Find(t.GetChild(i), path, name);
				if (found != null)
					return found;
			}
			return null;
		}

		static void Print(StringBuilder sb, Transform t, int depth, string name)
		{
			sb.Append(' ', depth * 2).Append(name).Append(Details(t.gameObject)).Append('\n');
			List<Transform> children = new List<Transform>();
			for (int i = 0; i < t.childCount; i++)
				if (t.GetChild(i).gameObject.activeSelf)
					children.Add(t.GetChild(i));
			// A list's rows are pooled: shown top to bottom, as on the screen.
			if (t.GetComponent<UIScrollView>() != null)
				children = children.OrderByDescending(child => child.localPosition.y).ToList();
			foreach (Transform child in children)
				Print(sb, child, depth + 1, NameOf(child.gameObject));
		}

		// What the object shows: its label's text or its sprite, whether the tutorial lifts it and
		// whether its button is off.
		static string Details(GameObject go)
		{
			string details = "";
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (label != null && label.enabled)
			{
				details += " \"" + label.text.Replace("\n", "\\n") + "\"";
				if (label.color == Color.red)
					details += " (red)";
			}
			else if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
				details += " [" + sprite.spriteName + "]";
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			if (bar != null)
				details += " (" + Mathf.RoundToInt(bar.value * 100) + "%)";
			// The tutorial lifts what it points at above its dimming cover (depth 100) to 101/102.
			UIWidget widget = go.GetComponent<UIWidget>();
			if (widget != null && widget.enabled && (widget.depth == 101 || widget.depth == 102))
				details += " (lifted)";
			TweenColor flash = go.GetComponent<TweenColor>();
			if (flash != null && flash.enabled)
				details += " (flashing)";
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && !button.isEnabled)
				details += " (disabled)";
			return details;
		}

		static string Music()
		{
			AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
			if (audio != null && audio.bgmSource != null && audio.bgmSource.isPlaying && audio.bgmSource.clip != null)
				return audio.bgmSource.clip.name;
			return "none";
		}

		public static string PathOf(GameObject go)
		{
			List<string> names = new List<string>();
			for (Transform t = go.transform; t != null; t = t.parent)
				names.Insert(0, NameOf(t.gameObject));
			return string.Join("/", names);
		}

		// List rows are named after what they hold; copies lose their "(Clone)".
		public static string NameOf(GameObject go)
		{
			StageListItem stage = go.GetComponent<StageListItem>();
			if (stage != null && stage.GetStageNumber() > 0)
				return "Stage" + stage.GetStageNumber();
			Troupe troupe = go.GetComponent<Troupe>();
			if (troupe != null && troupe.GetData() != null)
				return "Troupe" + troupe.GetData().AnimalID;
			if (go.GetComponent<DiaShopItem>() != null)
				return "DiaItem" + RowIndex<DiaShopItem>(go);
			GAME.Block block = go.GetComponent<GAME.Block>();
			if (block != null && block.X >= 0)
				return "Block_" + block.X + "_" + block.Y;
			GoldItem gold = go.GetComponent<GoldItem>();
			if (gold != null && go.transform.parent != null)
				return gold.Type.ToString();
			return go.name.Replace("(Clone)", "");
		}

		static int RowIndex<T>(GameObject go) where T : Component
		{
			Transform parent = go.transform.parent;
			if (parent == null)
				return 0;
			int index = 0;
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child == go.transform)
					return index;
				if (child.GetComponent<T>() != null)
					index++;
			}
			return index;
		}
	}
}
