using Talmenix.Product;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>The example's run: a value from uno.cfg, a timer firing, a window scaling open.</summary>
	public class ExampleTests : PlayerTest
	{
		[Fact]
		public void ConfigTimerAndWindowWorkAsFramesPass()
		{
			Assert.Equal("talmenix", UnoCfg.App.GetString("root_download_name"));

			var owner = new GameObject("owner");
			int fired = 0;
			TimerSystem.Timeout(owner, 0.5f, () => fired++);

			var windowObject = new GameObject("window");
			var content = new GameObject("content");
			content.transform.SetParent(windowObject.transform);
			content.transform.localScale = Vector3.zero;
			windowObject.SetActive(false);
			var window = windowObject.AddComponent<ProductBasicWindow>();
			window.windowContent = content.transform;
			window.Open();

			Player.Frames(60);
			Assert.Equal(1, fired);
			Assert.True(windowObject.activeSelf);
			Assert.Equal(Vector3.one, content.transform.localScale);
		}
	}
}
