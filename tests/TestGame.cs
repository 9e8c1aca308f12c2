using System;
using System.IO;
using UnityEngine;

// PlayerPrefs and scene objects are shared by the whole process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
	static string prefsPath;

	static TestGame()
	{
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => DeletePrefs();
	}

	static void DeletePrefs()
	{
		if (prefsPath != null)
			File.Delete(prefsPath);
	}

	// A new game each time: an empty scene, a PlayerPrefs file of its own and the tables loaded.
	public static void Fresh()
	{
		Player.Reset();
		DeletePrefs();
		prefsPath = Path.Combine(Path.GetTempPath(), "tests-playerprefs-" + Guid.NewGuid().ToString("N") + ".json");
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsPath);
		GameData.LoadAll();
	}
}
