using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talmenix.Tests
{
	/// <summary>
	/// Each test is one run of a desktop player: a fresh data folder holding a copy of the
	/// project's Assets/, a fresh persistent folder, and uno.cfg read again. HTTP goes through a
	/// proxy on 127.0.0.1 only, where a test puts the vendor's server stand-in.
	/// </summary>
	public abstract class PlayerTest : IDisposable
	{
		protected static readonly WebProxy Proxy = UseProxy();
		protected readonly string Root = Path.Combine(Path.GetTempPath(), "talmenix-test-" + Guid.NewGuid().ToString("N"));

		static WebProxy UseProxy()
		{
			var proxy = new WebProxy("http://127.0.0.1:9");
			HttpClient.DefaultProxy = proxy;
			WebRequest.DefaultWebProxy = proxy;
			return proxy;
		}

		/// <summary>A fresh player process has recorded no main thread yet; this test process keeps ThreadHelper's statics.</summary>
		static void ForgetMainThread()
		{
			typeof(ThreadHelper).GetField("mainThread", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		protected PlayerTest()
		{
			Player.Reset();
			ForgetMainThread();
			Player.DataPath = Path.Combine(Root, "Assets");
			Player.PersistentDataPath = Path.Combine(Root, "persistent");
			CopyDirectory(RepoAssets, Player.DataPath);
			UnoCfg.Reload();
		}

		public static string RepoAssets
		{
			get
			{
				for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				{
					var assets = Path.Combine(dir.FullName, "Assets");
					if (File.Exists(Path.Combine(assets, "Resources", "uno.cfg.txt"))) return assets;
				}
				throw new DirectoryNotFoundException("Assets/");
			}
		}

		static void CopyDirectory(string from, string to)
		{
			foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				var target = Path.Combine(to, Path.GetRelativePath(from, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
		}

		/// <summary>Replaces uno.cfg's [app] section with these lines and reads it again.</summary>
		protected void SetConfig(params string[] appLines)
		{
			File.WriteAllText(Path.Combine(Player.DataPath, "Resources", "uno.cfg.txt"), "[app]\n" + string.Join("\n", appLines) + "\n");
			UnoCfg.Reload();
		}

		/// <summary>Writes a silent 16-bit mono .wav of that length under Resources.</summary>
		protected void WriteWav(string resourcePath, float seconds)
		{
			int rate = 8000, dataSize = (int)(rate * seconds) * 2;
			var path = Path.Combine(Player.DataPath, "Resources", resourcePath);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (var w = new BinaryWriter(File.Create(path)))
			{
				w.Write("RIFF".ToCharArray()); w.Write(36 + dataSize); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
				w.Write("data".ToCharArray()); w.Write(dataSize); w.Write(new byte[dataSize]);
			}
		}

		public void Dispose()
		{
			Player.Reset();
			ForgetMainThread();
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}
}
