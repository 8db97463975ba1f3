// Stand-in for the NGUI plug-in's helpers (NGUITools, NGUIText, NGUIMath) as the game calls them, with the
// extension methods that the game's copy of NGUITools adds to GameObject and Component.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
    static Shader mGray;
    public static Shader grayShader => mGray ?? (mGray = Shader.Find("Unlit/Transparent Colored Gray"));

    // The child at path (names with '/' between) below go; go itself for an empty path.
    public static GameObject FindChild(this GameObject go, string path)
    {
        if (go == null) return null;
        if (string.IsNullOrEmpty(path)) return go;
        Transform t = go.transform.Find(path);
        return t != null ? t.gameObject : null;
    }

    public static GameObject FindChild(this Component c, string path) => c == null ? null : FindChild(c.gameObject, path);

    public static T FindInChild<T>(this GameObject go, string path = null) where T : Component
    {
        GameObject child = FindChild(go, path);
        return child != null ? child.GetComponent<T>() : null;
    }

    public static T FindInChild<T>(this Component c, string path = null) where T : Component => c == null ? null : FindInChild<T>(c.gameObject, path);

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        return comp != null ? comp : go.AddComponent<T>();
    }

    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        Attach(parent, go);
        return go;
    }

    // A new child of parent holding a new T, named after T or as given.
    public static T AddChild<T>(GameObject parent) where T : Component => AddChild<T>(parent, typeof(T).Name);

    public static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = name;
        return go.AddComponent<T>();
    }

    // A copy of prefab under parent, at the parent's origin with scale one and the parent's layer.
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void RemoveComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp != null) Object.Destroy(comp);
    }

    public static void SetActive(this GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetActive(this Component c, bool state = true)
    {
        if (c != null) c.gameObject.SetActive(state);
    }

    public static void NGUISetActive(this Component c, bool state = true) => SetActive(c, state);

    public static bool GetActive(GameObject go) => go != null && go.activeInHierarchy;

    public static List<GameObject> GetChildren(GameObject go)
    {
        var list = new List<GameObject>();
        foreach (Transform t in ChildList(go.transform, false)) list.Add(t.gameObject);
        return list;
    }

    internal static List<Transform> ChildList(Transform parent, bool activeOnly)
    {
        var list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            if (!activeOnly || t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }

    public static void SetLayer(this GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++) SetLayer(go.transform.GetChild(i).gameObject, layer);
    }

    // A disabled button's collider is off, so taps no longer reach it.
    public static void SetButtonEnabled(Component button, bool state)
    {
        if (button == null) return;
        Collider[] cols = button.GetComponents<Collider>();
        Collider col = cols.Length > 0 ? cols[0] : button.gameObject.AddComponent<BoxCollider>();
        col.enabled = state;
    }

    public static void SetSpriteGray(this UISprite sprite, bool gray)
    {
        if (sprite != null) sprite.IsGray = gray;
    }

    // The camera of a layer (its own object's layer here): the UI's event cameras (with a UICamera) first, as NGUI looks.
    public static Camera FindCameraForLayer(this int layer)
    {
        UICamera ui = UICamera.FindCameraForLayer(layer);
        if (ui != null) return ui.GetComponent<Camera>();
        foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
            if (cam.gameObject.layer == layer) return cam;
        return null;
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    // Settings of the label being measured (a label's processedText sets them).
    public static float fontScale = 1f;
    public static int fontSize = 16;

    // Colour codes ([ff0000], [-]) and style codes ([b], [i], [u], [s], [sub], [sup], [url=...]) taken out.
    internal static string StripSymbols(string text)
    {
        if (text == null) return "";
        var sb = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '[')
            {
                int end = text.IndexOf(']', i);
                if (end > i && IsSymbol(text.Substring(i + 1, end - i - 1))) { i = end; continue; }
            }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    static bool IsSymbol(string s)
    {
        if (s == "-" || s == "b" || s == "i" || s == "u" || s == "s" || s == "sub" || s == "sup" || s == "c" || s.StartsWith("url=")) return true;
        if (s.Length > 0 && s[0] == '/') return IsSymbol(s.Substring(1));
        if (s.Length != 6 && s.Length != 8) return false;
        foreach (char c in s) if (!System.Uri.IsHexDigit(c)) return false;
        return true;
    }

    // Every character counted as one square of the font size (there is no font to measure).
    public static Vector2 CalculatePrintedSize(string text)
    {
        string[] lines = StripSymbols(text).Split('\n');
        int longest = 0;
        foreach (string l in lines) longest = System.Math.Max(longest, l.Length);
        float size = fontSize * fontScale;
        return new Vector2(longest * size, lines.Length * size);
    }
}

public static class NGUIMath
{
    // The bounds of the widgets at and below content, relative to relativeTo.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            Vector3 p = relativeTo.InverseTransformPoint(w.transform.position);
            Vector3 a = p - new Vector3(w.width, w.height) * 0.5f, b = p + new Vector3(w.width, w.height) * 0.5f;
            if (!any) { min = a; max = b; any = true; continue; }
            min = new Vector3(Mathf.Min(min.x, a.x), Mathf.Min(min.y, a.y), 0f);
            max = new Vector3(Mathf.Max(max.x, b.x), Mathf.Max(max.y, b.y), 0f);
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
