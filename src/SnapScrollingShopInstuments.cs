using UnityEngine;

public class SnapScrollingShopInstuments : MonoBehaviour
{
    // The list's content, moved by its ScrollRect; its children are the items, itemSpacing apart.
    public RectTransform content;
    public float itemSpacing;

    public int selectedInstID
    {
        get { return Mathf.Clamp(Mathf.RoundToInt(-content.anchoredPosition.x / itemSpacing), 0, content.childCount - 1); }
    }
}
