// Stand-in for the NGUI plug-in (customised, as this game used it): widgets keep what is set
// (text, sprite names, colour, alpha, size, depth, pivot) and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public bool autoResizeBoxCollider;

    public float alpha { get { return color.a; } set { color.a = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public virtual Material material { get; set; }
    public virtual Shader shader { get; set; }

    /// <summary>The nearest widget or panel above this one.</summary>
    public MonoBehaviour parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                MonoBehaviour rect = (MonoBehaviour)t.GetComponent<UIWidget>() ?? t.GetComponent<UIPanel>();
                if (rect != null) return rect;
            }
            return null;
        }
    }

    public virtual void MakePixelPerfect() { }
    public void SetDimensions(int w, int h) { width = w; height = h; }
    public void UpdateAnchors() { }
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) box.size = new Vector3(width, height, box.size.z);
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Flip flip = Flip.Nothing;
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName = string.Empty;
    public UIAtlas atlas;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
    /// <summary>The game's own addition: the texture is let go when the widget is destroyed.</summary>
    public bool AutoRelease { get; set; }
    public void ClearTexture() { mainTexture = null; }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Crispness { Never, OnDesktop, Always }

    public string text = string.Empty;
    public UIFont bitmapFont;
    public int fontSize = 16;
    public int spacingX;
    public int spacingY;
    public float floatSpacingY;
    public bool useFloatSpacing;
    public int maxLineCount;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;

    public void UpdateNGUIText() { }

    /// <summary>The url of the [url=...] link under a world position: with no font metrics here, the label's first
    /// link (a line's link is hit wherever the line is touched).</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        System.Text.RegularExpressions.Match link = System.Text.RegularExpressions.Regex.Match(text ?? string.Empty, @"\[url=([^\]]*)\]");
        return link.Success ? link.Groups[1].Value : null;
    }
    /// <summary>No font metrics here: the text is taken as it is and as fitting.</summary>
    public bool Wrap(string text, out string final, int height) { final = text; return true; }
}

public class UIFont : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = string.Empty;
}

public class UIAnchor : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
    string mValue = string.Empty;
    public UILabel label;
    /// <summary>The typed text, which its label shows.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? string.Empty;
            if (label != null) label.text = mValue;
        }
    }
    public bool selectAllTextOnFocus = true;
    public bool isSelected { get; set; }
}
