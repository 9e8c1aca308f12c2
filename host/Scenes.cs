// Stand-in for Unity's build settings: the game's four scenes by name and the prefabs they use, and
// the start of the player at one of them.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static readonly string[] Names = { "TitleScene", "MainScene", "GameScene", "ReadyScene" };

		public static void RegisterAll()
		{
			Player.RegisterScene("TitleScene", TitleScene.Build);
			Player.RegisterScene("MainScene", MainScene.Build);
			Player.RegisterScene("GameScene", GameScene.Build);
			Player.RegisterScene("ReadyScene", ReadyScene.Build);
			GamePrefabs.Register();
			MainPrefabs.Register();
		}

		// Registers everything and opens the scene, then runs its first frame (Start). A start past
		// the title first loads what the title would have: the strings and the game data.
		public static void Start(string scene)
		{
			RegisterAll();
			if (scene != "TitleScene")
			{
				StrMgr.LoadStr();
				GameData.LoadAll();
			}
			Application.LoadLevel(scene);
			Player.Frame();
		}

		// The sound holder each scene carries (the first one kept lives on, later copies go), with a
		// placeholder clip named after each of its fields. Made inactive: the builder activates it.
		public static GameObject MakeSoundList()
		{
			GameObject go = new GameObject("SoundList");
			go.SetActive(false);
			SoundList list = go.AddComponent<SoundList>();
			foreach (FieldInfo field in typeof(SoundList).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (field.FieldType == typeof(AudioClip))
					field.SetValue(list, new AudioClip(field.Name));
			return go;
		}

		// The UI root with its camera sized to the game's 640×1136 screen.
		public static GameObject MakeUIRoot(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			Build.Obj("Camera", go.transform, typeof(Camera));
			go.AddComponent<SetUIResolution>();
			return go;
		}
	}
}
