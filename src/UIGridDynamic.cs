using UnityEngine;

/// <summary>
/// A one-column grid of rows of different heights (chat lines, notice paragraphs): Reposition
/// stacks the children from the top, each as tall as its widgets, and then calls onReposition.
/// </summary>
public class UIGridDynamic : UIGrid
{
    public override void Reposition()
    {
        repositionNow = false;
        BetterList<Transform> list = GetChildList();
        float y = 0f;
        for (int i = 0; i < list.size; ++i)
        {
            Transform child = list[i];
            child.localPosition = new Vector3(child.localPosition.x, y, child.localPosition.z);
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child);
            float height = bounds.size.y > 0f ? bounds.size.y : cellHeight;
            y -= height;
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
