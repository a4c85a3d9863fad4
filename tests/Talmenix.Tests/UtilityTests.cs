/*
 * Checks value helpers with worked examples. Failures are expected to surface as exceptions from
 * ColorUtil, PathUtil and TimeUtil. Xml and Binary utilities instead return null and log a line
 * starting "Exception: ". Random picks are repeated 50 times so a lucky draw can't pass. Files go
 * under Application.persistentDataPath.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Talmenix;
using Talmenix.Uno;
using Talmenix.Uno.LogCat;
using UnityEngine;
using Xunit;
using F = Talmenix.Uno.ColorUtil.Format;

namespace Talmenix.Tests
{
	/// <summary>J15: colours, paths, time stamps, arrays, XML and binary files, stopwatch, method entries.</summary>
	public class UtilityTests : PlayerTest
	{
		[Serializable]
		public class Save { public string Name; public int Stars; }

		[Fact]
		public void ColorsConvertPerFormat()
		{
			var c = new Color32(0x12, 0x34, 0x56, 0x78);
			// With r 0x12, g 0x34, b 0x56, a 0x78, ARGB puts alpha in the top byte and RGBA in the
			// low byte. With no format the result has no alpha byte.
			Assert.Equal(0x78123456u, ColorUtil.Color2Uint(c, F.ARGB));
			Assert.Equal(0x12345678u, ColorUtil.Color2Uint(c, F.RGBA));
			Assert.Equal(0x123456u, ColorUtil.Color2Uint(c));
			foreach (var f in new[] { F.ARGB, F.RGBA })
				Assert.Equal(0x9abcdef0u, ColorUtil.Color2Uint(ColorUtil.Uint2Color(0x9abcdef0u, f), f));
			// Read with the default format, "0x12345678" gives r 0x34, g 0x56, b 0x78 and alpha
			// 0xff, so the leading byte is dropped.
			Assert.Equal(0xff345678u, ColorUtil.Color2Uint(ColorUtil.String2Color("0x12345678"), F.ARGB));
			Assert.Equal(0x78123456u, ColorUtil.Color2Uint(ColorUtil.String2Color("78123456", F.ARGB), F.ARGB));
			Assert.Throws<ArgumentException>(() => ColorUtil.String2Color("0xgreen"));
			// Channels 0x10 and 0x1a count as similar with the default last argument but not with
			// 16. In ARGB a pair that also differs at 0x10 against 0x20 is not similar.
			Assert.True(ColorUtil.UintColorSimilar(0x10101010, 0x1a1a1010, F.RGBA));
			Assert.False(ColorUtil.UintColorSimilar(0x10101010, 0x1a1a1010, F.RGBA, 16));
			Assert.False(ColorUtil.UintColorSimilar(0x10101010, 0x1a1a1020, F.ARGB));
		}

		[Fact]
		public void PathsTimeStampsAndArrays()
		{
			// Build joins the non-empty parts with "/" and turns backslashes into slashes, but a
			// single part comes back unchanged. Combine avoids a double slash, and a second part
			// starting with "/" replaces the first.
			Assert.Equal("a/b/c", PathUtil.Build("a\\b", "", "c"));
			Assert.Equal("a/b", PathUtil.Combine("a/", "b"));
			Assert.Equal("/b", PathUtil.Combine("a", "/b"));
			Assert.Equal("a\\b", PathUtil.Build("a\\b"));
			Assert.Throws<ArgumentNullException>(() => PathUtil.Build(null));
			Assert.Throws<ArgumentNullException>(() => PathUtil.Combine("a", null));

			var day = new DateTime(2020, 1, 17, 8, 30, 15);
			// The round trip keeps the date and time down to the second.
			Assert.Equal(day, TimeUtil.TimeStampFromString(TimeUtil.TimeStampToString(day)));
			Assert.Throws<FormatException>(() => TimeUtil.TimeStampFromString("soon"));

			var a = new[] { 1, 2, 3, 4, 5 };
			Assert.Equal(new[] { 2, 3 }, a.SubArray(1, 2));
			Assert.Equal(new[] { 4, 5 }, a.SubArray(3));
			Assert.Equal("1 2 3 4 5", ArrayExtension.ToString(a));
			Assert.Equal("x-y", new[] { "x", "y" }.ToString("-"));
			Assert.True(ArrayExtension.IsNullOrEmpty<int>(null) && ArrayExtension.IsNullOrEmpty(new int[0]));
			Assert.False(ArrayExtension.IsNullOrEmpty(a));
			for (int i = 0; i < 50; i++)
			{
				// Excluding 1, 2, 4 and 5 leaves only 3. Three distinct picks that avoid 1 and 2
				// can only be 3, 4 and 5.
				Assert.Equal(3, a.GetRandom(1, 2, 4, 5));
				var picked = a.GetRandomArray(3, 1, 2);
				Assert.Equal(new[] { 3, 4, 5 }, picked.OrderBy(x => x));
			}
			// Shuffle reorders in place and keeps the same elements.
			a.Shuffle();
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, a.OrderBy(x => x));
		}

		[Fact]
		public void XmlAndBinaryRoundTripsAndBadInput()
		{
			var save = new Save { Name = "小明", Stars = 3 };
			string xml = XmlUtility.SerializeXml(save), file = Path.Combine(Application.persistentDataPath, "save.xml");
			Assert.Equal("小明", XmlUtility.DeserializeXml<Save>(xml).Name);
			Assert.Equal(3, XmlUtility.DeserializeXml<Save>(Encoding.UTF8.GetBytes(xml)).Stars);
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			Assert.Equal("小明", XmlUtility.DeserializeXml<Save>(doc).Name);
			XmlUtility.SerializeXmlToFile(file, save);
			Assert.Equal("小明", XmlUtility.DeserializeXmlFromFile<Save>(file).Name);
			// A missing file gives null.
			Assert.Null(XmlUtility.DeserializeXmlFromFile<Save>(file + ".none"));

			// The "new" folder does not exist beforehand; reading the file back shows
			// SerializeBinary created it.
			var bin = Path.Combine(Application.persistentDataPath, "new", "save.bin");
			BinaryUtility.SerializeBinary(bin, save);
			Assert.Equal("小明", BinaryUtility.DeserializeBinary<Save>(bin).Name);
			Assert.Equal(3, BinaryUtility.DeserializeBinary<Save>(BinaryUtility.SerializeBinary(save)).Stars);

			Player.Logs.Clear();
			// Each of the three bad calls returns null and logs exactly one exception line.
			Assert.Null(XmlUtility.DeserializeXml<Save>("<Save>"));
			Assert.Null(BinaryUtility.DeserializeBinary<Save>(new byte[] { 1, 2, 3 }));
			Assert.Null(XmlUtility.SerializeXml(null));
			Assert.Equal(3, Player.Logs.Count);
			Assert.All(Player.Logs, l => Assert.StartsWith("Exception: ", l));
		}

		[Fact]
		public void StopwatchLeavesOutPausesAndMethodEntriesAreListed()
		{
			Player.Logs.Clear();
			var watch = new RealtimeStopwatch("load");
			// Load is paused during both sleeps, so its time stays under 0.15 s, while play runs
			// through its 150 ms sleep. Pause after Stop throws, and two "took" lines are logged
			// in all.
			watch.Pause();
			Thread.Sleep(150);
			watch.Resume();
			watch.Pause();
			Thread.Sleep(150);
			watch.Stop();
			Assert.Throws<InvalidOperationException>(() => watch.Pause());
			watch.Dispose();
			using (new RealtimeStopwatch("play")) Thread.Sleep(150);
			var took = Player.Logs.Select(l => double.Parse(Regex.Match(l, @"took: ([\d.]+) seconds\.").Groups[1].Value)).ToArray();
			Assert.Equal(2, took.Length);
			Assert.True(took[0] < 0.15 && took[1] >= 0.15, string.Join(" ", took));
			Assert.StartsWith("Log: load\ntook: ", Player.Logs[0]);

			// ToString joins the three values with ", ".
			Assert.Equal("Open, 1, x", new MethodEntryAttribute("Open", 1, "x").ToString());
		}
	}
}
