using System;
using Talmenix.Product;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J24: BabyIOS's editor guards; its natives cannot load here.</summary>
	public class IosBridgeTests : PlayerTest
	{
		[Fact]
		public void BabyIOSWrappersReturnEarlyInTheEditor()
		{
			Player.IsEditor = true;
			Assert.Null(BabyIOS.GetAdvertisementData(default(ADType)));
			Assert.False(BabyIOS.IsAppInstalled("com.b"));
			BabyIOS.Eventid("e", true);
			BabyIOS.Eventid("e", null, false);
			BabyIOS.Eventid("e", "l", "", false);
			BabyIOS.ShowToast("t");
			BabyIOS.SetDataWithKeyAndValue("k", "v");
			BabyIOS.ChangeEnterRest("1");
			BabyIOS.RegisterReceiveMemoryWarnningNotification();
			BabyIOS.StartWithTalkingData();
			BabyIOS.StartWithUmeng();

			// On an iPhone the same calls go to the natives, which this machine lacks; so do an analytics event and a switch.
			Player.IsEditor = false;
			Player.Platform = RuntimePlatform.IPhonePlayer;
			Assert.Throws<DllNotFoundException>(() => BabyIOS.Eventid("e", true));
			Assert.Throws<DllNotFoundException>(() => UmengEventStorage.BusCarVerifyPassEvent());
			Assert.Throws<DllNotFoundException>(() => SharedPreferences.GetBannerState());
			Assert.Empty(Player.JavaCalls);
		}
	}
}
