// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel), written
// from how the game calls them: plain MonoBehaviours that keep the data the game sets (text,
// sprite name, texture, sizes, depth, colour, alpha, panel anchors and clipping). Nothing is drawn.
using UnityEngine;

/// <summary>Base of widgets and panels: alpha and the four anchor offsets.</summary>
public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side of the rectangle's anchoring; the game reads and moves its offset.</summary>
    [System.Serializable]
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
}

/// <summary>A rectangle of the UI with a size, a depth and a colour.</summary>
public class UIWidget : UIRect
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int width = 100;
    public int height = 100;
    public int depth;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Would size the widget to its art; there is no art here, so the size is kept.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public bool applyGradient;
    public Color gradientTop = new Color(1f, 1f, 1f, 1f);
    public Color gradientBottom = new Color(1f, 1f, 1f, 1f);
}

public class UISprite : UIWidget
{
    /// <summary>How a side of a sliced sprite is drawn.</summary>
    public enum AdvancedType
    {
        Sliced,
        Invisible,
    }

    public string spriteName;
    public float fillAmount = 1f;
    public AdvancedType rightType = AdvancedType.Sliced;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>A clipping panel: alpha for all its widgets, a clip region and its scroll offset.</summary>
public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    /// <summary>Raised when the clip offset changes.</summary>
    public OnClippingMoved onClipMove;

    /// <summary>Clip rectangle as set in the editor: x, y = centre, z, w = size.</summary>
    public Vector4 baseClipRegion;

    [SerializeField]
    private float m_alpha = 1f;

    [SerializeField]
    private Vector2 m_clipOffset;

    public override float alpha
    {
        get { return m_alpha; }
        set { m_alpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return m_clipOffset; }
        set
        {
            if (m_clipOffset.x == value.x && m_clipOffset.y == value.y)
            {
                return;
            }
            m_clipOffset = value;
            if (onClipMove != null)
            {
                onClipMove(this);
            }
        }
    }

    /// <summary>The clip region moved by the clip offset.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            return new Vector4(baseClipRegion.x + m_clipOffset.x, baseClipRegion.y + m_clipOffset.y,
                baseClipRegion.z, baseClipRegion.w);
        }
    }
}
