// The host's part of a run: a player pointed at Assets/, the objects a scene would hold, frames.
using System;
using System.IO;
using Talmenix.Product;
using Talmenix.Uno;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Walks up from the folder the program runs from, one parent at a time, and returns the first
	/// Assets folder that holds Resources/uno.cfg.txt; if the walk passes the file system root with
	/// no match, it throws.
	/// </summary>
	static string FindAssets()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			var assets = Path.Combine(dir.FullName, "Assets");
			if (File.Exists(Path.Combine(assets, "Resources", "uno.cfg.txt"))) return assets;
		}
		throw new DirectoryNotFoundException("Assets/Resources/uno.cfg.txt not found above " + AppContext.BaseDirectory);
	}

	static void Main()
	{
		Player.DataPath = FindAssets();
		Player.PersistentDataPath = Path.Combine(Path.GetTempPath(), "talmenix-example");
		Console.WriteLine("uno.cfg [app] channel = " + UnoCfg.App.GetString("channel")
			+ ", root_download_name = " + UnoCfg.App.GetString("root_download_name"));

		var owner = new GameObject("TimerOwner");
		// The loop below runs 60 frames of 1/60 s, one second in all, which is long enough to
		// cover this 0.5 s timeout.
		TimerSystem.Timeout(owner, 0.5f, () => Console.WriteLine("TimerSystem timeout fired at t = " + Time.time.ToString("F2") + " s"));

		var windowObject = new GameObject("Window");
		var content = new GameObject("Content");
		content.transform.SetParent(windowObject.transform);
		// The content starts at scale zero and the window object starts inactive, so the lines
		// printed below show what Open and the frames change.
		content.transform.localScale = Vector3.zero;
		windowObject.SetActive(false);
		var window = windowObject.AddComponent<ProductBasicWindow>();
		window.windowContent = content.transform;
		window.OnOpenComplete += (s, e) => Console.WriteLine("ProductBasicWindow opened at t = " + Time.time.ToString("F2")
			+ " s, content scale " + content.transform.localScale);
		window.Open();
		Console.WriteLine("ProductBasicWindow.Open: active " + windowObject.activeSelf + ", content scale " + content.transform.localScale);

		for (int i = 0; i < 60; i++)
		{
			Player.Frame(1f / 60f);
			// i == 9 is the tenth frame, about 10/60 ≈ 0.17 s into the loop.
			if (i == 9) Console.WriteLine("after 10 frames: content scale " + content.transform.localScale);
		}
		Console.WriteLine("after 1 s: window open " + window.IsOpen + ", content scale " + content.transform.localScale);
	}
}
