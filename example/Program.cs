// The start: does the engine's part for the game's menus and no more. A 768x1280 portrait screen,
// the boot scene's one object (kAdvManager and kSceneManager, wired as the scene wires them), then
// frames at a fixed step, driven by one command a line from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	const float Step = 1f / 30f;

	static void Main()
	{
		Screen.width = 768;
		Screen.height = 1280;
		Screen.orientation = ScreenOrientation.Portrait;
		GameObject manager = new GameObject("kSceneManager");
		kAdvManager advManager = manager.AddComponent<kAdvManager>();
		kSceneManager sceneManager = manager.AddComponent<kSceneManager>();
		typeof(kSceneManager).GetField("_advManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sceneManager, advManager);
		Host.Frame(Step);
		Print();

		for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] n = words.Skip(1).Select(float.Parse).ToArray();
			switch (words.Length == 0 ? "" : words[0])
			{
				case "tap":
					Touch(TouchPhase.Began, n[0], n[1]);
					Touch(TouchPhase.Ended, n[0], n[1]);
					break;
				case "drag":
					Touch(TouchPhase.Began, n[0], n[1]);
					Touch(TouchPhase.Moved, n[2], n[3]);
					Touch(TouchPhase.Ended, n[2], n[3]);
					break;
				case "back":
					Host.Key(KeyCode.Escape);
					Host.Frame(Step);
					break;
				case "wait":
					Host.Run(n[0], Step);
					break;
				default:
					Console.WriteLine("commands: tap X Y | drag X1 Y1 X2 Y2 | back | wait S | quit");
					continue;
			}
			Print();
		}
	}

	// X and Y from the top-left, as the layouts are written; the device's touches start bottom-left.
	static void Touch(TouchPhase phase, float x, float y)
	{
		Host.Touch(phase, x, Screen.height - y);
		Host.Frame(Step);
	}

	// What the last frame drew, in draw order, then what the command asked of the plug-in and logged.
	static void Print()
	{
		Console.WriteLine("drawn:");
		foreach (Drawn d in Host.drawn) Console.WriteLine("  " + d);
		foreach (string call in Host.calls) Console.WriteLine("plug-in: " + call);
		foreach (string log in Host.logs) Console.WriteLine("log: " + log);
		foreach (string level in Host.levels) Console.WriteLine("level asked for: " + level + " (the Unity scene is not part of the project)");
		Host.calls.Clear();
		Host.logs.Clear();
		Host.levels.Clear();
	}
}
