/*
 * Shows a temporary full-screen notice when the back button is pressed. The notice is a
 * screen-space overlay canvas with a semi-transparent white cover and centred black text, and it
 * is destroyed three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talmenix.Product
{
    /// <summary>
    /// 相应谷歌返回功能,估计是.
    /// 测试小弱提示未实现,提醒问题.
    /// </summary>
    public class BabyEscapeEmpty : BabyEscapeModuleBase
    {
        private GameObject warningObj;

        public override void OnEscapeClick()
        {
            // This stops a second press from stacking another notice while one is visible. Once
            // the object is destroyed, Unity's overloaded null check reports it as null, so a
            // later press can show the notice again.
            if (warningObj != null)
            {
                return;
            }

            GameObject newWarningObj = new GameObject("[BabyEscapeWarning]");
            Canvas canvas = newWarningObj.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;

            CanvasScaler scaler = newWarningObj.AddComponent<CanvasScaler>();
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            scaler.referenceResolution = new Vector2(1366, 768);
            scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            // A match value of 1 scales the canvas by screen height against the 768 reference
            // height.
            scaler.matchWidthOrHeight = 1;

            GameObject image = new GameObject("Image");
            image.transform.SetParent(newWarningObj.transform);
            RectTransform imageRect = image.AddComponent<RectTransform>();
            // The anchors span 0 to 1 and the offsets are zero, so the cover stretches over the
            // whole canvas. The text below copies these values to fill the cover.
            imageRect.offsetMax = Vector2.zero;
            imageRect.offsetMin = Vector2.zero;
            imageRect.anchorMin = Vector2.zero;
            imageRect.anchorMax = Vector2.one;
            imageRect.pivot = Vector2.one * 0.5f;
            Image coverImage = image.AddComponent<Image>();
            coverImage.color = new Color(1, 1, 1, 0.65f);

            GameObject text = new GameObject("Text");
            text.transform.SetParent(image.transform);
            RectTransform textRect = text.AddComponent<RectTransform>();
            textRect.offsetMax = Vector2.zero;
            textRect.offsetMin = Vector2.zero;
            textRect.anchorMin = imageRect.anchorMin;
            textRect.anchorMax = imageRect.anchorMax;
            textRect.pivot = imageRect.pivot;
            Text label = text.AddComponent<Text>();
            label.text = "当前谷歌返回功能未实现!\n请参照GoogleChannelBackExample编写对应返回功能!";
            label.fontSize = 30;
            label.alignment = TextAnchor.MiddleCenter;
            label.color = Color.black;
            label.font = Resources.GetBuiltinResource<Font>("Arial.ttf");

            this.warningObj = newWarningObj;

            // The name string must match DestroyWarningObj exactly. Invoke calls the method by
            // name and fails silently if it is renamed.
            Invoke("DestroyWarningObj", 3);
        }

        private void DestroyWarningObj()
        {
            Destroy(this.warningObj);
        }
    }
}
