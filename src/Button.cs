using UnityEngine;

/// <summary>
/// The game's button: a tap runs onClick (and clickDelegate) only while isEnabled; label,
/// background and highLight are its "label", "background" and "highlight" children unless set.
/// </summary>
public class Button : UIWidgetContainer
{
    public enum ButtonType
    {
        NORMAL,
        NONE,
        None,
        none,
        Null,
        BagComposite,
        BaseGoodsList,
        Glass,
        State,
        Touch,
        itemGoods
    }

    public delegate void ClickDelegate();

    public ButtonType buttonType;
    public ClickDelegate clickDelegate;
    /// <summary>
    /// Set on buttons whose taps are not reported to the rest of the game.
    /// </summary>
    public bool NotNotifyClickStatic;

    private UILabel labelWidget;
    private UISprite backgroundWidget;
    private UISprite highLightWidget;

    public UILabel label
    {
        get
        {
            if (labelWidget == null)
            {
                labelWidget = FindInChild<UILabel>("label");
            }
            return labelWidget;
        }
        set { labelWidget = value; }
    }

    public UISprite background
    {
        get
        {
            if (backgroundWidget == null)
            {
                backgroundWidget = FindInChild<UISprite>("background");
            }
            return backgroundWidget;
        }
        set { backgroundWidget = value; }
    }

    public UISprite highLight
    {
        get
        {
            if (highLightWidget == null)
            {
                highLightWidget = FindInChild<UISprite>("highlight");
            }
            return highLightWidget;
        }
        set { highLightWidget = value; }
    }

    /// <summary>
    /// Whether the button's collider takes taps (NGUITools.SetButtonEnabled sets the same).
    /// </summary>
    public bool isEnabled
    {
        get
        {
            Collider collider = GetComponent<Collider>();
            return collider == null || collider.enabled;
        }
        set
        {
            Collider collider = GetComponent<Collider>();
            if (collider == null)
            {
                collider = gameObject.AddComponent<BoxCollider>();
            }
            collider.enabled = value;
        }
    }

    /// <summary>
    /// Looks the label, background and highlight up again under the button.
    /// </summary>
    public void InitView()
    {
        labelWidget = FindInChild<UILabel>("label");
        backgroundWidget = FindInChild<UISprite>("background");
        highLightWidget = FindInChild<UISprite>("highlight");
    }

    public void SetHighLightState(bool state)
    {
        if (highLight != null)
        {
            highLight.gameObject.SetActive(state);
        }
    }

    protected override void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        base.OnClick();
        if (clickDelegate != null)
        {
            clickDelegate();
        }
    }

    protected override void OnPress(bool isPressed)
    {
        if (isEnabled)
        {
            base.OnPress(isPressed);
        }
    }

    public T FindInChild<T>(string path = null) where T : Component
    {
        if (string.IsNullOrEmpty(path))
        {
            return GetComponent<T>();
        }
        Transform child = transform.Find(path);
        return child == null ? null : child.GetComponent<T>();
    }

    public GameObject FindChild(string path)
    {
        Transform child = transform.Find(path);
        return child == null ? null : child.gameObject;
    }
}
