/*
 * Checks UnoCfg's typed reads of the [app] section, its reload, the precedence of a game-supplied
 * IUnoCfgLoader, recovery from malformed or missing config, and BBRealtimeStopwatch reporting
 * gated by config keys. GameCfgLoader is active in every test of this assembly. Its static Content
 * is set only inside one try block and reset in finally, so elsewhere it defers to the default
 * loader.
 */
using System;
using System.IO;
using System.Linq;
using Talmenix.Uno;
using Talmenix.Uno.Internal;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>
	/// A game's own loader. UnoCfg picks it in every run of this assembly, so it reads Resources
	/// as the default loader does unless a test sets Content.
	/// </summary>
	public class GameCfgLoader : IUnoCfgLoader
	{
		public static string Content;
		/// <summary>
		/// A null Content falls back to DefaultUnoCfgLoader, which reads uno.cfg.txt from
		/// Resources.
		/// </summary>
		public string Load() { return Content ?? new DefaultUnoCfgLoader().Load(); }
	}

	public class ConfigTests : PlayerTest
	{
		[Fact]
		public void PlayerReadsTypedValuesFromResourcesAndReloads()
		{
			// These are the values of the project's shipped config: channel "official" and no
			// for_kids switch.
			Assert.Equal("official", UnoCfg.App.GetString("channel"));
			Assert.False(UnoCfg.App.IsForKids());

			SetConfig("name = kid", "count = 3", "ratio = 1.5", "for_kids = true");
			Assert.Equal("kid", UnoCfg.App.GetString("name"));
			Assert.Equal(3, UnoCfg.App.GetInt("count"));
			Assert.Equal(1.5f, UnoCfg.App.GetFloat("ratio"));
			Assert.True(UnoCfg.App.GetBool("for_kids"));
			Assert.True(UnoCfg.App.IsForKids());
			Assert.True(UnoCfg.App.Has("count"));
			// SetConfig replaces the whole section, so channel is gone. A missing key gives null
			// or 0, but a present non-numeric value throws FormatException.
			Assert.False(UnoCfg.App.Has("channel"));
			Assert.Null(UnoCfg.App.GetString("channel"));
			Assert.Equal(0, UnoCfg.App.GetInt("channel"));
			Assert.Throws<FormatException>(() => UnoCfg.App.GetInt("name"));
		}

		[Fact]
		public void GameLoaderTakesPrecedenceAndBadContentGivesAnEmptyConfig()
		{
			try
			{
				GameCfgLoader.Content = "[app]\nchannel = game";
				UnoCfg.Reload();
				Assert.Equal("game", UnoCfg.App.GetString("channel"));

				// An unclosed section header fails parsing. The exception is logged and the config
				// ends up empty, rather than the reload throwing.
				GameCfgLoader.Content = "[app\nchannel";
				UnoCfg.Reload();
				Assert.False(UnoCfg.App.Has("channel"));
				Assert.Contains(Player.Logs, l => l.StartsWith("Exception: "));
			}
			finally { GameCfgLoader.Content = null; }

			// With the config file deleted, the config is empty and the "no entries" line is
			// logged.
			File.Delete(Path.Combine(Player.DataPath, "Resources", "uno.cfg.txt"));
			UnoCfg.Reload();
			Assert.False(UnoCfg.App.Has("channel"));
			Assert.False(UnoCfg.App.IsForKids());
			Assert.Contains("Log: no entries", Player.Logs);
		}

		[Fact]
		public void StopwatchReportsOnlyWhenItsSectionAndSwitchExist()
		{
			SetConfig("timing = 1");
			// reports clears the log, runs an empty stopwatch and counts its "Log: work" lines, so
			// the result is 0 or 1.
			Func<string, string, int> reports = (section, key) =>
			{
				Player.Logs.Clear();
				using (new BBRealtimeStopwatch("work", section, key)) { }
				return Player.Logs.Count(l => l.StartsWith("Log: work"));
			};
			// The stopwatch reports only when the given section and key both exist (timing is set
			// in app). Null section and key report unconditionally.
			Assert.Equal(1, reports("app", "timing"));
			Assert.Equal(0, reports("app", "other"));
			Assert.Equal(0, reports("debug", "timing"));
			Assert.Equal(1, reports(null, null));
		}
	}
}
