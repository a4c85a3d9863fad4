/*
 * Checks ad records parsed from a game's JSON, the two helpers that choose ads from them, and
 * GCJsonHelper on good and bad input. Parse goes through the same JsonUtility wrapper the game
 * uses, so the field mapping under test is the game's own. The Ads fixture holds one ad for each
 * mediaType 3, 2 and 1, and the tests derive variants of it by text replacement.
 */
using System.Linq;
using Talmenix.Product;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J17: ad data from the JSON a game receives, its priorities, GCJsonHelper.</summary>
	public class AdDataTests : PlayerTest
	{
		/// <summary>
		/// FromJson is invoked by reflection because the test cannot name the wrapper type; single
		/// quotes become double quotes so fixtures need no escaping.
		/// </summary>
		static BabyAdvertismentData[] Parse(string json)
		{
			// The game's own route: JsonUtility into BabyAdvertismentDataArrayWrapper (internal to the game's assembly).
			var wrapper = typeof(BabyAdvertismentData).Assembly.GetType("Talmenix.Product.BabyAdvertismentDataArrayWrapper");
			var w = typeof(JsonUtility).GetMethod("FromJson").MakeGenericMethod(wrapper).Invoke(null, new object[] { "{\"array\":" + json.Replace('\'', '"') + "}" });
			return (BabyAdvertismentData[])wrapper.GetField("array").GetValue(w);
		}

		/// <summary>
		/// Replacing "'1'" or "'2'" touches only the mediaType values here, since no other value is
		/// exactly one of those digits.
		/// </summary>
		const string Ads = "[{'adID':'o1','adType':'selfad','mediaType':'3','localImagePath':'a.png'}," +
			"{'adId':'n2','adID':'o2','adType':'selfad','mediaType':'2','iconPath':'http://i/2.png','localImagePath':'b.png'}," +
			"{'adID':'d3','adType':'default','mediaType':'1','localImagePath':'img/d.png'}]";

		[Fact]
		public void AdsFromJsonArePickedAndSortedByPriority()
		{
			var ads = Parse(Ads);
			// n2 shows that adId wins over adID when both are given; the next line shows iconPath
			// winning over localImagePath and the default ad's relative path being placed under
			// streamingAssetsPath.
			Assert.Equal(new[] { "o1", "n2", "d3" }, ads.Select(a => a.AdID));
			Assert.Equal(new[] { "a.png", "http://i/2.png", Application.streamingAssetsPath + "/img/d.png" }, ads.Select(a => a.LocalImagePath));

			Assert.Equal("d3", BabyAdDataHelper.StartUpData(ads).Single().AdID);
			// The default-type ad is left out, and mediaType 2 sorts before mediaType 3.
			Assert.Equal(new[] { "n2", "o1" }, BabyAdDataHelper.SortBBData(ads).Select(a => a.AdID));

			// An entry of adType 'ad' is preferred by StartUpData over the mediaType 1 ad and is
			// the only one SortBBData keeps.
			var withAd = Parse(Ads.Replace("]", ",{'adID':'x','adType':'ad','mediaType':'3'}]"));
			Assert.Equal("x", BabyAdDataHelper.StartUpData(withAd).Single().AdID);
			Assert.Equal(new[] { "x" }, BabyAdDataHelper.SortBBData(withAd).Select(a => a.AdID));
		}

		[Fact]
		public void StartUpDataFallsFromIndependentToAllAgeToOneAge()
		{
			Assert.Equal("n2", BabyAdDataHelper.StartUpData(Parse(Ads.Replace("'1'", "'9'"))).Single().AdID);
			Assert.Equal("o1", BabyAdDataHelper.StartUpData(Parse(Ads.Replace("'1'", "'9'").Replace("'2'", "'9'"))).Single().AdID);
			// When no ad has a wanted mediaType, the result is an array holding one null rather
			// than an empty array; a null input gives null and logs an error.
			Assert.Null(BabyAdDataHelper.StartUpData(Parse("[{'adType':'selfad','mediaType':'9'}]")).Single());
			Assert.Null(BabyAdDataHelper.StartUpData(null));
			Assert.Contains("Error: StartUpData null ", Player.Logs);
		}

		[Fact]
		public void GCJsonHelperReadsArraysAndSingleObjectsAndGivesNullOtherwise()
		{
			var goods = GCJsonHelper.FromJson<GoodData>("[{\"id\":\"g1\",\"price\":\"6\"},{\"id\":\"g2\"}]");
			Assert.Equal(new[] { "g1", "g2" }, goods.Select(g => g.ID));
			Assert.Equal("6", goods[0].Price);
			Assert.Equal("g3", GCJsonHelper.FromJson<GoodData>("{\"id\":\"g3\"}").Single().ID);
			// Empty input, unclosed or truncated JSON and an empty array all give null, and at
			// least one of them is logged as an exception.
			foreach (var bad in new[] { null, "", "[", "[]", "{\"id\":" })
			{
				Assert.Null(GCJsonHelper.FromJson<GoodData>(bad));
			}
			Assert.Contains(Player.Logs, l => l.StartsWith("Exception: "));
		}
	}
}
