/*
 * Checks AppSettings storage and the providers that persist it. Typed values set on the shared
 * AppSettings.Current instance must read back after Player.Reset, and missing keys must give the
 * caller's default. KeyChainPrefs in the editor goes to AppSettings. AppSettingsPersistantProvider
 * writes a file with a backup. PriveLixAppSettingsPersistantProvider on Android keeps its own file
 * through Java calls, answered here from a dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Talmenix.Product;
using Talmenix.Uno;
using Talmenix.Uno.AssetBundleManager;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	public class SettingsTests : PlayerTest
	{
		[Fact]
		public void SettingsKeepTypedValuesAcrossRuns()
		{
			var settings = AppSettings.Current;
			var seen = new List<int>();
			// Each OnSave reads "gone", so seen shows one save per call and the value at that
			// moment. Four sets give -1 each, setting "gone" gives 1, and deleting it gives -1.
			EventHandler count = (s, e) => seen.Add(settings.GetInt("gone", -1));
			settings.OnSave += count;
			try
			{
				settings.SetValue("name", "kid");
				settings.SetValue("level", 3);
				settings.SetValue("volume", 0.5f);
				settings.SetValue("music", true);
				settings.SetValue("gone", 1);
				settings.DeleteKey("gone");
				// double is refused before any save, so seen gets no entry for it.
				Assert.Throws<NotSupportedException>(() => settings.SetValue("x", 1.0));
				Assert.Equal(new[] { -1, -1, -1, -1, 1, -1 }, seen);
				Assert.True(settings.Save(null));
			}
			finally { settings.OnSave -= count; }

			// The same settings object, read after Player.Reset, returns each value with its type.
			Player.Reset();
			Assert.Equal("kid", settings.GetObject<string>("name"));
			Assert.Equal(3, settings.GetInt("level"));
			Assert.Equal(0.5f, settings.GetFloat("volume"));
			Assert.True(settings.GetBool("music"));
			Assert.False(settings.HasKey("gone"));
			Assert.Throws<NotSupportedException>(() => settings.GetObject<double>("x"));
		}

		[Fact]
		public void MissingKeysGiveTheDefaults()
		{
			var settings = AppSettings.Current;
			Assert.Equal("d", settings.GetString("none", "d"));
			Assert.Equal(7, settings.GetInt("none", 7));
			Assert.Equal(2.5f, settings.GetFloat("none", 2.5f));
			Assert.True(settings.GetBool("none", true));
			Assert.Equal(5, settings.GetObject<int>("lives", 5));
			Assert.Equal("http://cdn.vendor.example/", TalmenixSigner.NowStandbyDomainUrl);
		}

		[Fact]
		public void KeyChainInTheEditorGoesToSettings()
		{
			// In the editor the key chain calls go through AppSettings and make no Java calls.
			Player.IsEditor = true;
			KeyChainPrefs.SetKeyChain("uid", "42");
			Assert.Equal("42", AppSettings.Current.GetString("uid"));
			Assert.Equal("42", KeyChainPrefs.GetKeyChain("uid"));
			KeyChainPrefs.DeleteKeyChain("uid");
			Assert.False(AppSettings.Current.HasKey("uid"));
			Assert.Empty(Player.JavaCalls);
		}

		[Fact]
		public void SettingsFileKeepsABackup()
		{
			var provider = new AppSettingsPersistantProvider();
			var path = provider.FilePaths.Single();
			Assert.Null(provider.Load(path));
			// The first save has nothing to back up. The second keeps "one" as the backup,
			// readable with fromBackup.
			Assert.True(provider.Save(path, Bytes("one")));
			Assert.True(provider.Save(path, Bytes("two")));
			Assert.Equal("two", Text(provider.Load(path)));
			Assert.Equal("one", Text(provider.Load(path, fromBackup: true)));
		}

		[Fact]
		public void AndroidKeepsSettingsInTheFilesFolder()
		{
			var files = new Dictionary<string, byte[]>();
			Player.Platform = RuntimePlatform.Android;
			// Mimics the files-dir calls over the dictionary; methods other than the three named
			// return null.
			Player.JavaHandler = c =>
			{
				var name = (string)c.Args[0];
				if (c.Method == "isExistInFilesDir") return files.ContainsKey(name);
				if (c.Method == "readFromFilesDir") return files[name];
				if (c.Method == "writeToFilesDir") files[name] = (byte[])c.Args[1];
				return null;
			};
			var provider = new PriveLixAppSettingsPersistantProvider();
			var paths = provider.FilePaths;
			// The Android provider lists its own ".appsettings" first, then the plain provider's
			// file path.
			Assert.Equal(new[] { ".appsettings", new AppSettingsPersistantProvider().FilePaths[0] }, paths);

			Assert.Null(provider.Load(".appsettings"));
			Assert.True(provider.Save(".appsettings", Bytes("one")));
			Assert.True(provider.Save(".appsettings", Bytes("two")));
			Assert.Equal("two", Text(provider.Load(".appsettings")));
			Assert.Equal("one", Text(provider.Load(".appsettings", fromBackup: true)));
			// Load asks existence. Save "one" asks existence, then writes. Save "two" asks
			// existence, reads the old bytes and writes them to ".appsettings.bak" before writing
			// the new bytes.
			Assert.Equal(new[] { "isExistInFilesDir", "isExistInFilesDir", "writeToFilesDir",
				"isExistInFilesDir", "readFromFilesDir", "writeToFilesDir", "writeToFilesDir" },
				Player.JavaCalls.Take(7).Select(c => c.Method));
			Assert.Equal(".appsettings.bak", Player.JavaCalls[5].Args[0]);

			Player.JavaCalls.Clear();
			// Any path other than ".appsettings" goes to disk, with no Java calls.
			Assert.True(provider.Save(paths[1], Bytes("disk")));
			Assert.Equal("disk", File.ReadAllText(paths[1]));
			Assert.Empty(Player.JavaCalls);
		}

		static byte[] Bytes(string text) { return Encoding.UTF8.GetBytes(text); }
		static string Text(byte[] bytes) { return Encoding.UTF8.GetString(bytes); }
	}
}
