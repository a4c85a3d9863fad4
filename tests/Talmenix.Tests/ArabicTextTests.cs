/*
 * Checks BabyArabianTextSupport on a Text. In Arabic it fixes the text with ArabicFixer, breaks it
 * into lines to fit the label's width, and right-aligns it with both overflows on. In any other
 * language it removes itself. Widths follow the plain metrics of 10 px per character at font size
 * 20.
 */
using ArabicSupport;
using Talmenix.Product;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talmenix.Tests
{
	public class ArabicTextTests : PlayerTest
	{
		// Six five-letter words: 35 characters, 350 px at font size 20.
		const string Words = "كتابي قلمها بيتنا شمسه قمرنا نجمها";

		/// <summary>A 200 px wide label on a canvas: 19 characters fit at font size 20.</summary>
		static Text Label()
		{
			var canvas = new GameObject("Canvas").AddComponent<Canvas>();
			var go = new GameObject("label");
			go.transform.SetParent(canvas.transform);
			var label = go.AddComponent<Text>();
			label.fontSize = 20;
			label.rectTransform.sizeDelta = new Vector2(200, 50);
			return label;
		}

		[Fact]
		public void WideTextSplitsFromTheEndAndRedrawsOnChange()
		{
			Player.Language = SystemLanguage.Arabic;
			var label = Label();
			var support = label.gameObject.AddComponent<BabyArabianTextSupport>();
			support.text = Words;
			Player.Frame();
			var v = ArabicFixer.Fix(Words).Split(' ');
			// Three five-letter words with two spaces take 170 px and four would take 230, so each
			// line holds three words, with the later words on the first line.
			Assert.Equal(string.Join(" ", v, 3, 3) + "\n" + string.Join(" ", v, 0, 3), label.text);
			Assert.Equal(TextAnchor.UpperRight, label.alignment);
			Assert.Equal(HorizontalWrapMode.Overflow, label.horizontalOverflow);
			Assert.Equal(VerticalWrapMode.Overflow, label.verticalOverflow);

			// At 400 px all 350 px fit, so on the next frame the text goes back to a single line.
			label.rectTransform.sizeDelta = new Vector2(400, 50);
			Player.Frame();
			Assert.Equal(ArabicFixer.Fix(Words), label.text);

			// With autoTextFix off, the text is copied to the label unchanged.
			support.autoTextFix = false;
			support.text = "plain";
			Player.Frame();
			Assert.Equal("plain", label.text);
		}

		[Fact]
		public void OtherLanguageRemovesTheSupport()
		{
			var label = Label();
			label.text = "hello";
			label.gameObject.AddComponent<BabyArabianTextSupport>();
			// The language is not set to Arabic here, so on this frame the component removes
			// itself and leaves the text and alignment as they were.
			Player.Frame();
			Assert.Null(label.GetComponent<BabyArabianTextSupport>());
			Assert.Equal("hello", label.text);
			Assert.Equal(TextAnchor.UpperLeft, label.alignment);
		}
	}
}
