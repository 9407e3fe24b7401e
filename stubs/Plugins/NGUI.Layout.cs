// Stand-in for NGUI's layout components (UIGrid, UITable, UIAnchor, UIStretch), written from how
// the game calls them. UIGrid and UITable lay their active children out on Start, on Reposition()
// and on the Update after repositionNow is set: the grid in fixed cells (row by row, or column by
// column), the table in rows of `columns` cells sized by each child's widget bounds. UIAnchor and
// UIStretch only keep the camera and settings the game gives them: there is no screen to fit.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    /// <summary>Horizontal fills rows left to right, Vertical fills columns top to bottom.</summary>
    public Arrangement arrangement = Arrangement.Horizontal;

    /// <summary>Cells in a row (or column) before the next one starts; 0 = no limit.</summary>
    public int maxPerLine;

    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public OnReposition onReposition;

    protected void Start()
    {
        Reposition();
    }

    protected void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Puts active child i in cell i: cell (0,0) at the grid's origin, rows going down.</summary>
    public void Reposition()
    {
        int line = 0;
        int index = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * index, -cellHeight * line, z)
                : new Vector3(cellWidth * line, -cellHeight * index, z);
            if (++index >= maxPerLine && maxPerLine > 0)
            {
                index = 0;
                ++line;
            }
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>Cells in a row before the next row starts; 0 = all in one row.</summary>
    public int columns = 1;

    public bool repositionNow;

    protected void Start()
    {
        Reposition();
    }

    protected void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// Lays active children out left to right in rows, each top-left corner at the running offset:
    /// a child is as wide and tall as its widgets, a row as tall as its tallest child.
    /// </summary>
    public void Reposition()
    {
        float x = 0f;
        float y = 0f;
        float rowHeight = 0f;
        int column = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
            Vector3 size = b.size;
            Vector3 center = b.center;
            float left = center.x - size.x * 0.5f;
            float top = center.y + size.y * 0.5f;
            child.localPosition = new Vector3(x - left, -y - top, child.localPosition.z);
            x += size.x;
            rowHeight = Mathf.Max(rowHeight, size.y);
            if (columns > 0 && ++column >= columns)
            {
                column = 0;
                x = 0f;
                y += rowHeight;
                rowHeight = 0f;
            }
        }
    }
}

/// <summary>Keeps an object at a side of the screen; here it only holds its camera.</summary>
public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

/// <summary>Stretches an object with the screen; here it only holds its settings.</summary>
public class UIStretch : MonoBehaviour
{
    public enum Style
    {
        None,
        BasedOnWidth,
    }

    public Style style = Style.None;
    public Camera uiCamera;

    /// <summary>A field, not a property: the game writes its x and y in place.</summary>
    public Vector2 relativeSize = new Vector2(1f, 1f);
}
