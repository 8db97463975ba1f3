// Stand-in for the NGUI plug-in's widgets (UIRect, UIWidget, UILabel, UIBasicSprite, UISprite, UITexture,
// UIAtlas, UISpriteData, UIPanel, UIRQControl): plain components that keep what the game sets; nothing is
// drawn. A dump shows a label's text and a sprite's name.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject => gameObject;
    public Transform cachedTransform => transform;
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public AspectRatioSource keepAspectRatio;
    public float aspectRatio = 1f;
    int mWidth = 100, mHeight = 100;

    public override float alpha { get => color.a; set => color.a = value; }
    public int width { get => mWidth; set { mWidth = value; if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(value / aspectRatio); } }
    public int height { get => mHeight; set { mHeight = value; if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(value * aspectRatio); } }
    public Vector2 localSize => new Vector2(mWidth, mHeight);
    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
    // Without art there is no pixel size to take: the widget keeps its size.
    public virtual void MakePixelPerfect() { }
    public void ResizeCollider()
    {
        foreach (BoxCollider box in GetComponents<BoxCollider>()) box.size = new Vector3(mWidth, mHeight, box.size.z);
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text = "";
    public int fontSize = 16;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public int maxLineCount;
    public Overflow overflowMethod;
    public NGUIText.Alignment alignment;
    public Object trueTypeFont;
    public UIFont bitmapFont;
    public Object ambigiousFont { get => bitmapFont != null ? bitmapFont : trueTypeFont; set { bitmapFont = value as UIFont; trueTypeFont = bitmapFont != null ? null : value; } }
    // The text as printed: colour and style markup taken out.
    public string processedText { get { NGUIText.fontScale = 1f; NGUIText.fontSize = fontSize; return NGUIText.StripSymbols(text); } }
    // Lays the text out again at once (nothing to lay out here).
    public void Update() { }
    public override string DumpState() => "\"" + text + "\"";
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public Type type;
    public float fillAmount = 1f;
    public bool invert;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
    // Drawn in grey (the game greys out what cannot be used).
    public bool IsGray;
    public UISpriteData GetAtlasSprite() => atlas != null ? atlas.GetSprite(spriteName) : null;
    public override string DumpState() => spriteName + (IsGray ? " gray" : "");
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UISpriteData
{
    public int width, height;
}

public class UIFont : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
    // There is no art: every named sprite is a blank one, and the atlas lists none.
    public UISpriteData GetSprite(string name) => string.IsNullOrEmpty(name) ? null : new UISpriteData();
    public List<string> GetListOfSprites() => new List<string>();
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    public int depth;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion = new Vector4(0, 0, 300, 200);
    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
    public Vector4 clipRange { get => new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); set { baseClipRegion = new Vector4(value.x - clipOffset.x, value.y - clipOffset.y, value.z, value.w); } }
    public Vector4 finalClipRegion => clipRange;
    public float height => baseClipRegion.w;
    public Vector2 GetViewSize() => new Vector2(baseClipRegion.z, baseClipRegion.w);
    // Bottom-left, top-left, top-right and bottom-right of the clipped area, in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
            return new[] { transform.TransformPoint(new Vector3(x0, y0)), transform.TransformPoint(new Vector3(x0, y1)),
                transform.TransformPoint(new Vector3(x1, y1)), transform.TransformPoint(new Vector3(x1, y0)) };
        }
    }
}

// Keeps an effect's render queue above the widget bg; with nothing drawn it only holds the setting.
public class UIRQControl : MonoBehaviour
{
    public UIWidget bg;
}
