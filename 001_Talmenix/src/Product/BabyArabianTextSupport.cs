/*
 * Keeps a UI Text showing Arabic correctly: text assigned through the text property is reshaped
 * with ArabicFixer and stored in fixedStr, and the component breaks it into lines itself. Awake
 * forces right alignment and overflow modes and lays out the text once. Update then lays it out
 * again only when fixedStr or the label's generation settings differ from the cached pair. Outside
 * the editor, the component removes itself unless the language is "ar".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;
using Talmenix.Uno;

namespace Talmenix.Product
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Text))]
    public class BabyArabianTextSupport : MonoBehaviour
    {
        [Tooltip("自动将设置的阿拉伯文字进行一次修复")]
        public bool autoTextFix = true;

        private string fixedStr;

        private Text label;

        private string cachedStr;
        private TextGenerationSettings cachedSettings;

        public string text
        {
            get { return fixedStr; }
            set
            {
                // A null value is treated as empty before fixing. When autoTextFix is off, the
                // value is stored as given, including null.
                if (autoTextFix) fixedStr = ArabicFixer.Fix(value ?? string.Empty);
                else fixedStr = value;
            }
        }

        private void Awake()
        {
            // Only this component is destroyed, not the Text. In edit mode it stays whatever the
            // language. The return keeps the rest of Awake from running on a destroyed component.
            if (Application.isPlaying && LazyEasyAccess<BasicEntry>.Ins.GetLanguage() != "ar")
            {
                Destroy(this);
                return;
            }

            label = GetComponent<Text>();

            // 调整字体对齐方式
            if ((int) label.alignment%3 == 0)
            {
                label.alignment = label.alignment + 2;
            }
            // With both overflow modes set, Unity never wraps or clips on its own, so the only
            // line breaks are the ones SplitStringToMultiLine inserts.
            label.horizontalOverflow = HorizontalWrapMode.Overflow;
            label.verticalOverflow = VerticalWrapMode.Overflow;
            label.resizeTextForBestFit = false; // 不支持BestFit选项．　当选择BestFit后，在5.0的Unity里backing with Text 属性值会变更为０

            // 对内容进行处理
            TextGenerationSettings settings = label.GetGenerationSettings(label.rectTransform.rect.size);

            SplitStringToMultiLine(fixedStr, settings);

            // 记录初始化时的一些数据
            cachedStr = fixedStr;
            cachedSettings = settings;
        }

        private void Update()
        {
            UnityPlayerUpdate();
        }

        private void UnityPlayerUpdate()
        {
            TextGenerationSettings settings = label.GetGenerationSettings(label.rectTransform.rect.size);

            // 内容修改或者设置更改　 就进行重绘处理
            if (cachedStr != fixedStr || !settings.Equals(cachedSettings))
            {
                SplitStringToMultiLine(fixedStr, settings);

                // 记录初始化时的一些数据
                cachedStr = fixedStr;
                cachedSettings = settings;
            }
        }

        /// <summary>
        /// Wraps the string into lines that fit the rect width and writes the result to label.text.
        /// An empty or null string returns early, so the label keeps whatever text it had before.
        /// </summary>
        private void SplitStringToMultiLine(string str, TextGenerationSettings settings)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            float rectWidth = label.rectTransform.rect.size.x;
            TextGenerator txtGen = label.cachedTextGenerator;
            // Preferred width is in pixels, so it is divided by pixelsPerUnit to compare it with
            // the rect width.
            float textWidth = txtGen.GetPreferredWidth(str, settings) / label.pixelsPerUnit;
            if (textWidth > rectWidth)
            {
                List<string> lines = new List<string>();
                string[] words = str.Split(' ');
                int size = words.Length;
                int i = 0;
                // Lines are cut from the tail of the word list. Each pass takes the longest suffix
                // of the remaining words that fits, adds it to lines, and then shrinks size to
                // where that suffix began. For example, with words A B C D and room for two: "A B
                // C D" and "B C D" are too wide, so "C D" is added first, then "A B", giving "C
                // D\nA B". A single word is accepted even if it is too wide, which guarantees that
                // size shrinks every pass.
                while (size > 0)
                {
                    for (; i < size; i++)
                    {
                        string line = string.Join(" ", words, i, size - i);
                        if (size - i == 1 || txtGen.GetPreferredWidth(line, settings) / label.pixelsPerUnit < rectWidth)
                        {
                            lines.Add(line);
                            size = i;
                            i = 0;
                            break;
                        }
                    }
                }

                label.text = string.Join("\n", lines.ToArray());
            }
            else
            {
                // This writes fixedStr rather than str. The two are the same value on every call
                // made here.
                label.text = fixedStr;
            }
        }
    }
}
