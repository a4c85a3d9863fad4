using UnityEngine;

public static class ComponentExtension {
    /// <summary>
    /// The component's RectTransform, or null when its object has a plain Transform.
    /// </summary>
    public static RectTransform GetRectTransform(this Component component) {
        return component.GetComponent<RectTransform>();
    }
}
