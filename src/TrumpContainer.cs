/*
 * Shows one trump item slot as a clickable NGUI button. initContainer builds it once by finding or
 * creating child sprites for the background, icon, colour border and highlight, collecting
 * optional parts, and attaching a collider and a SimpleRepeatButton. setTrumpId and setTrumpVO
 * then fill or clear the slot, and setOtherActive decides which parts are visible. Pressing and
 * holding opens trump tips with the data last passed to the repeat button, and releasing closes
 * them. Selection, graying and the HP bar are set independently afterwards.
 */
using System;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.module.test;
using com.game.vo;

using UnityEngine;
using com.game.consts;
using Com.Game.Module.Tips;
using System.Collections.Generic;

public class TrumpContainer : Button
{
	public const string ICON_ASSIST = "zhuzhenzhong";
    public const string ICON_CHUZHAN = "chuzhan";

    /// <summary>
    /// Makes initContainer run its setup only once. Later calls only return this.
    /// </summary>
    protected bool _isInit;
    

    [HideInInspector]
    public UISprite spriteBackground;

    [HideInInspector]
    public UISprite spriteIcon;

    [HideInInspector]
    protected UISprite spriteColorBorder;

    [HideInInspector]
    public UISprite spriteHightlight;

    [HideInInspector]
    public UISprite spriteSelect;

    public UISlider sld_hp;

    public UISprite quality;

    public GameObject lv;

    public GameObject stars;

    public UILabel dead;

    //tag
    private UISprite tagSprite;

    SimpleRepeatButton repeatBtn;

    public TrumpVo trumpVo;

    /// <summary>
    /// This drag hint label is visible only while the slot is empty.
    /// </summary>
    public UILabel lab_dragDesc;
    bool _tipsActive = true;

    /// <summary>
    /// 初始化容器
    /// </summary>
    /// <param name="tipsHoldTime">tips触发时间，默认0.5    </param>
    /// <returns></returns>
    public TrumpContainer initContainer(float tipsHoldTime = 0.5f)
    {
        // This must run before setTrumpId, setTrumpVO or setTipsData, because repeatBtn is
        // assigned only here and those methods call it.
        if (!_isInit)
        {
            //背景
            GameObject containerBG = NGUITools.FindChild(this.gameObject, ItemContainer.IC_BACKGROUND);
            if (containerBG == null)
            {
                containerBG = new GameObject(ItemContainer.IC_BACKGROUND);
                containerBG.transform.parent = this.gameObject.transform;
                containerBG.transform.localPosition = Vector3.zero;
                containerBG.transform.localScale = Vector3.one;
            }

            this.spriteBackground = containerBG.GetComponent<UISprite>();
            if (this.spriteBackground == null)
            {
                this.spriteBackground = containerBG.AddComponent<UISprite>();
                // New sprites get increasing depths so they stack bottom to top: background 2000,
                // icon 2002, border 2005, highlight 2007. Quality uses 2050 and stars use 2060.
                this.spriteBackground.depth = 2000;
                this.spriteBackground.type = UIBasicSprite.Type.Sliced;
                this.spriteBackground.SetDimensions(90, 90);
                this.spriteBackground.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                this.spriteBackground.spriteName = "frame_item";
            }

            //iocn 图标
            GameObject containerIcon = NGUITools.FindChild(this.gameObject, ItemContainer.IC_ICON);
            if (containerIcon == null)
            {
                containerIcon = new GameObject(ItemContainer.IC_ICON);
                containerIcon.transform.parent = this.gameObject.transform;
                containerIcon.transform.localPosition = Vector3.zero;
                containerIcon.transform.localScale = Vector3.one;
            }
            this.spriteIcon = containerIcon.GetComponent<UISprite>();
            
            if (this.spriteIcon == null)
            {
                this.spriteIcon = containerIcon.AddComponent<UISprite>();
                this.spriteIcon.depth = 2002;
                this.spriteIcon.SetDimensions(80, 80);
            }

            tagSprite = NGUITools.FindInChild<UISprite>(gameObject,"tag");

            //颜色边框
            GameObject containerColorBorder = NGUITools.FindChild(this.gameObject, ItemContainer.IC_COLOR_BORDER);
            if (containerColorBorder == null)
            {
                containerColorBorder = new GameObject(ItemContainer.IC_COLOR_BORDER);
                containerColorBorder.transform.parent = this.gameObject.transform;
                containerColorBorder.transform.localPosition = Vector3.zero;
                containerColorBorder.transform.localScale = Vector3.one;
            }

            this.spriteColorBorder = containerColorBorder.GetComponent<UISprite>();
             if (this.spriteColorBorder == null)
            {
                this.spriteColorBorder = containerColorBorder.AddComponent<UISprite>();
                this.spriteColorBorder.depth = 2005;
                this.spriteColorBorder.type = UIBasicSprite.Type.Sliced;
                this.spriteColorBorder.SetDimensions(90, 90);
             }

            GameObject containerHighLight = NGUITools.FindChild(this.gameObject, ItemContainer.IC_HIGHTLIGHT);
            if (containerHighLight == null)
            {
                containerHighLight = new GameObject(ItemContainer.IC_HIGHTLIGHT);
                containerHighLight.transform.parent = this.gameObject.transform;
                containerHighLight.transform.localPosition = Vector3.zero;
                containerHighLight.transform.localScale = Vector3.one;
            }

            this.spriteHightlight = containerHighLight.GetComponent<UISprite>();
            if (this.spriteHightlight == null)
            {
                this.spriteHightlight = containerHighLight.AddComponent<UISprite>();
                this.spriteHightlight.depth = 2007;
                this.spriteHightlight.type = UIBasicSprite.Type.Sliced;
                this.spriteHightlight.SetDimensions(105, 105);
                this.spriteHightlight.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                this.spriteHightlight.spriteName = "frame_item_Selected";
            }
            
            // The highlight is handed to the Button base through highLight and starts hidden.
            this.highLight = this.spriteHightlight;
            NGUITools.SetActive(this.spriteHightlight, false);
            this.sld_hp = FindInChild<UISlider>("sld_hp");
            if (this.sld_hp != null)
            {
                this.sld_hp.SetActive(false);
            }

            this.spriteSelect = FindInChild<UISprite>("select");
            this.quality = FindInChild<UISprite>("five");
            if (this.quality != null)
            {
                this.quality.depth = 2050;
            }
            this.stars = FindChild("stars");
            this.lv = FindChild("lv");
            
            this.dead = FindInChild<UILabel>("dead");
            
            containerBG.SetActive(true);
            this.lab_dragDesc = FindInChild<UILabel>("dragDesc");
            // The slot starts in the empty state, with icon and border hidden and the drag hint
            // shown.
            setOtherActive(false);

            var boxCollider = this.gameObject.GetComponent<BoxCollider>();
            // A collider is added only when none exists, at 100 by 100, so the slot can receive
            // presses.
            if (boxCollider == null)
            {
                boxCollider = NGUITools.AddMissingComponent<BoxCollider>(this.gameObject);
                boxCollider.center = Vector3.zero;
                boxCollider.size = new Vector3(100, 100);
            }
            repeatBtn = NGUITools.AddMissingComponent<SimpleRepeatButton>( gameObject );
            repeatBtn.onRepeatPress = OnTrumpRepeatePress;
            repeatBtn.onRelease = OnTrumpRelease;
            // The press callback fires once the hold lasts tipsHoldTime, which defaults to 0.5.
            repeatBtn.holdTime = tipsHoldTime;

            _isInit = true;
        }

        return this;
    }

    public void setTrumpId(uint trumpID)
    {
        // An id of 0 means an empty slot: the icon is hidden and the tips data is cleared, so
        // pressing opens nothing.
        if (trumpID != 0)
        {
            setOtherActive(true);
            Singleton<ItemManager>.Instance.InitItem(this.gameObject, trumpID, ItemType.Trump);
            repeatBtn.SetData(trumpID);
        }
        else
        {
            setOtherActive(false);
            repeatBtn.SetData(null);
        }
        
    }

    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="trumpVo"></param>
    public void setTrumpVO(TrumpVo trumpVo, bool showOther = false)
    {
        this.trumpVo = trumpVo;
        // The extra parts are shown only when showOther is true and trumpVo is non-null, because
        // setOtherActive combines both flags.
        setOtherActive(trumpVo!= null, showOther);
        if (trumpVo != null)
        {
            Singleton<ItemManager>.Instance.InitItem(gameObject, trumpVo.trumpId, ItemType.Trump);
            spriteColorBorder.spriteName = TrumpLogic.GetTrumpColorBorder( trumpVo.pTrump.quality);
           
            if (showOther)
            {
                // The level text sits in a label named lv inside the lv object. The quality sprite
                // shows the trump's attribute type image.
                NGUITools.FindInChild<UILabel>(lv, "lv").text = trumpVo.pTrump.level.ToString();
                quality.spriteName = UIUtils.GetAttTypeImageName(trumpVo.SysTrump.type);
            }
        }

        // The repeat button gets the TrumpVo, or null, so the tips show this trump's data.
        repeatBtn.SetData(trumpVo);
        updateTag(trumpVo);

    }

    /// <summary>
    /// 根据数据修改上方icon
    /// </summary>
    /// <param name="trumpVo"></param>
    private void updateTag(TrumpVo trumpVo)
    {
        // Nothing happens when the slot has no tag child.
        if (tagSprite != null)
        {
            bool btnEnable = true;
            if (trumpVo == null)
            {
                NGUITools.SetActive(tagSprite, false);
                // For a null trump the method returns early, so the tag's collider keeps its
                // previous enabled state.
                return;
            }

            if (trumpVo.isAssist())
            {
                //辅助图标
                NGUITools.SetActive(tagSprite, true);
                tagSprite.spriteName = ICON_ASSIST;
                // An assist trump shows the assist icon and disables the tag's collider. Any other
                // trump re-enables it.
                btnEnable = false;
            }
            else
            {
                NGUITools.SetActive(tagSprite, false);
            }

            BoxCollider box = NGUITools.FindInChild<BoxCollider>(gameObject, "tag");
            if(box != null)
				box.enabled = btnEnable;
        }
    }

    public void setTipsData(object data)
    {
        repeatBtn.SetData(data);
    }

    /// <summary>
    ///              关闭Tips
    /// </summary>
    /// <param name="go"></param>
    /// <param name="data"></param>
    private void OnTrumpRelease(GameObject go, object data)
    {
        Singleton<Assets.Scripts.com.game.module.Tips.TrumpTipsView>.Instance.CloseView();
    }

    private void OnTrumpRepeatePress(GameObject go, object data)
    {
        // Tips open only when setTipsActive has not turned them off and the slot holds data.
        if (_tipsActive && data != null)
        {
            Singleton<TipsManager>.Instance.openTrumpTips( data, go.GetComponent<Button>(), PopupRule.A_AutoRule );
        }
    }

    void setStars(GameObject go, uint star)
    {
        List<UISprite> starList = new List<UISprite>();
        // The star children are named star0 to star6. A value of 3 shows star0 to star2, and any
        // value of 7 or more shows all seven.
        for (int i = 0; i < 7; i++)
        {
            starList.Add(go.FindInChild<UISprite>("star" + i));
        }

        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].depth = 2000 + 60;
            NGUITools.SetActive(starList[i], i < star);
        }
    }

    /// <summary>
    /// 附加信息
    /// </summary>
    /// <param name="other"></param>
    private void setOtherActive(bool icon, bool other = false)
    {
        NGUITools.SetActive(this.spriteIcon, icon);
        NGUITools.SetActive(this.spriteColorBorder, icon);

        // Extra parts can only be visible when the icon is, so other is forced to false for an
        // empty slot.
        other = icon && other;
        
        if (this.quality != null)
        {
            NGUITools.SetActive(this.quality, other);
        }

        if (this.stars != null)
        {
            // Stars are always hidden here, whatever the flags.
            stars.SetActive(false);
        }
        if (this.lv != null)
        {
            lv.SetActive(other);
        }
        // The HP slider and dead label are only hidden here, never shown. setHpRate is what turns
        // them on.
        if (this.sld_hp != null && !other)
        {
            sld_hp.SetActive(other);
        }

        if (this.dead != null && !other)
        {
            NGUITools.SetActive(this.dead, other);
        }

        if (lab_dragDesc != null)
        {
            NGUITools.SetActive(lab_dragDesc, !icon);
        }
    }

    /// <summary>
    /// 设置tips显示
    /// </summary>
    /// <param name="value"></param>
    public void setTipsActive(bool value = true)
    {
        _tipsActive = value;
    }

    public void setEnabled(bool enabled)
    {
        if (this.spriteIcon == null) return;
        // A disabled slot grays its icon through IsGray.
        this.spriteIcon.IsGray = !enabled;
    }

    bool _select;
    public bool selected
    {
        get { return _select; }
        // Selecting shows the select sprite, grays the level text and grays the icon. Deselecting
        // reverses all three.
        set { 
            _select = value;
            if (spriteSelect != null)
            {
                NGUITools.SetActive(spriteSelect, _select);
            }
            if (lv != null)
            {
                lv.FindInChild<UILabel>("lv").color = _select ? ColorConst.GRAY_COLOR : ColorConst.WHITE_COLOR;
            }
            SetSpriteGray(_select);
        }
    }

    public void setHpRate( float val )
    {
        if (sld_hp != null)
        {
            sld_hp.SetActive(true);
            if (dead != null)
            {
                // The dead label shows only when the rate is exactly 0.
                NGUITools.SetActive(dead, val == 0);
            }
            BoxCollider box = sld_hp.GetComponent<BoxCollider>();
            // Removing the slider's collider stops it from taking touches, so its value only
            // changes through this method.
            if(box != null) GameObject.Destroy(box);
            sld_hp.value = val;
        }
    }

    public void SetSpriteGray(bool val)
    {
       if (this.spriteIcon != null)
       {
           NGUITools.SetSpriteGray(this.spriteIcon, val);
       }
    }
}
