// Stand-in for Unity's player: `dotnet run --project host [SCENE]` opens TitleScene (or the scene
// named) and then reads commands from standard input (see Shell) until quit, the end of input or
// the game quitting. Settings come from the environment: UNITY_PLAYERPREFS is the PlayerPrefs file
// (default ./PlayerPrefs.json) and LANG (e.g. es_ES.UTF-8) the system language.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "TitleScene";
			if (Array.IndexOf(Scenes.Names, scene) < 0)
			{
				Console.Error.WriteLine("usage: Host [" + string.Join("|", Scenes.Names) + "]");
				return 1;
			}

			Scenes.Start(scene);
			Shell shell = new Shell();
			while (!shell.Done && !Player.QuitRequested)
			{
				Console.Write("> ");
				string line = Console.ReadLine();
				if (line == null)
					break;
				// Typed lines echo on a terminal; piped ones are echoed so the session reads the same.
				if (Console.IsInputRedirected)
					Console.WriteLine(line);
				string answer = shell.Execute(line);
				if (answer.Length > 0)
					Console.WriteLine(answer);
			}
			Console.WriteLine();
			return 0;
		}
	}
}
