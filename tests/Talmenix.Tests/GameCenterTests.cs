/*
 * Tests PluginGameCenter on Android: the Java calls it makes, how it parses goods JSON, and how
 * Java replies reach the game's delegates. Until a test sets JavaHandler, every Java call answers
 * null, so the device reads as not logged in and with no goods. got collects each delegate call,
 * tagged by its source.
 */
using System.Collections.Generic;
using System.Linq;
using Talmenix.Product;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J21: PluginGameCenter on an Android device that answers unpaid and not logged in.</summary>
	public class GameCenterTests : PlayerTest
	{
		readonly List<string> got = new List<string>();

		public GameCenterTests() { Player.Platform = RuntimePlatform.Android; }

		[Fact]
		public void LoginGoodsAndPaymentsAnswerTheGameOnce()
		{
			// setUserCallback queries isLoginLY and answers at once ("user 0" here). UserCallback
			// then forwards the reply "1".
			PluginGameCenter.setUserCallback(s => got.Add("user " + s));
			PluginGameCenter.UserCallback("1");
			// A null reply gives a null list. Later each JSON entry becomes a goods item with
			// missing fields empty, and a parsed name and price are logged at error level.
			Assert.Null(PluginGameCenter.GetGoodsData());
			Player.JavaHandler = c => c.Method == "getLYGoodsData" ? "[{\"id\":\"g1\",\"goodName\":\"Star\",\"price\":\"6\"},{\"id\":\"g2\"}]" : null;
			Assert.Equal(new[] { "g1 Star 6", "g2  " }, PluginGameCenter.GetGoodsData().Select(g => g.ID + " " + g.GoodName + " " + g.Price));
			Assert.Contains("Error: GetGoodsData,name:Star,price:6", Player.Logs);

			PluginGameCenter.Pay("g1", s => got.Add("pay " + s));
			PluginGameCenter.CheckPay("g1", s => got.Add("check " + s));
			PluginGameCenter.PostGoodsData(s => got.Add("post " + s));
			PluginGameCenter.ShowUserInfo();
			// The expected calls appear in the order made, and the two GetGoodsData calls account
			// for both getLYGoodsData entries.
			Assert.Equal("isLoginLY();getLYGoodsData();getLYGoodsData();launchLYGameCenter(g1);checkLYPay(g1);postLYGoodsList();launchLYGameCenter()", SwitchTests.Sent(null));
			// Only the first reply, "0", reaches each pay, check and post delegate. The "1" round
			// reaches none, so each delegate answers once.
			foreach (var reply in new[] { "0", "1" })
			{
				PluginGameCenter.PayCallback(reply);
				PluginGameCenter.CheckPayCallback(reply);
				PluginGameCenter.PostGoodsDataCallback(reply);
			}
			Assert.Equal(new[] { "user 0", "user 1", "pay 0", "check 0", "post 0" }, got);
		}

		[Fact]
		public void ALoggedInDeviceAnswersOneAndANewRequestReplacesTheWaitingCallback()
		{
			Player.JavaHandler = c => c.Method == "isLoginLY" ? (object)true : null;
			PluginGameCenter.setUserCallback(s => got.Add("user " + s));
			// A second request before any reply replaces the waiting delegate, so only the b
			// delegates hear the reply.
			PluginGameCenter.Pay("a", s => got.Add("a " + s));
			PluginGameCenter.Pay("b", s => got.Add("b " + s));
			PluginGameCenter.CheckPay("a", s => got.Add("ca " + s));
			PluginGameCenter.CheckPay("b", s => got.Add("cb " + s));
			PluginGameCenter.PayCallback("1");
			PluginGameCenter.CheckPayCallback("1");
			Assert.Equal(new[] { "user 1", "b 1", "cb 1" }, got);
		}
	}
}
