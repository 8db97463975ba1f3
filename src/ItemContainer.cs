/*
 * An NGUI button that shows one goods entry: its icon, border, count label, strengthening label,
 * soul stars and a loaded UI effect, all built from a shared template. initContainer, run from
 * Start or called directly, moves the template's children under this object and caches the sprite
 * and label references that the display methods write to, so it has to run before them. setGoods
 * clears cached data, resolves the config record for the goods category and registers tips, and
 * updateGoodsSprite then draws the icon, count and stars. The effect setters all go through
 * setEffect, which keeps one current id in strenEffectId and drops asynchronous loads that arrive
 * for an older id. ItemSpriteExt sets an item icon, falling back to a common atlas when none is
 * found.
 */
using UnityEngine;
using Com.Game.Module.Tips;
using com.game.data;
using PCustomDataType;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.vo;
using com.game.utils;


/// <summary>
/// 道具容器
/// </summary>
public class ItemContainer : Button
{
	/// <summary>
	/// Names of child objects searched for under this object once the template has been merged in;
	/// each must match a template child name, or the Find(...).gameObject calls in initContainer
	/// throw.
	/// </summary>
	public static string IC_BACKGROUND = "background";
	public static string IC_EFFECT_BACKGROUND = "effect_background";
	public static string IC_COLOR_BORDER = "pzk";
	public static string IC_ICON = "icon";
	public static string IC_HIGHTLIGHT = "hightlight";
	public static string IC_NUM = "num";
	public static string IC_LV_TAG = "lv_tag";
	public static string IC_Right_ICon = "r_icon";
	public static string IC_TRANS = "stren";
	/// <summary>
	/// 装备信息
	/// </summary>
	private PCustomDataType.PGoods _goodsInfo;

    /// <summary>
    /// 附加属性id
    /// </summary>
    public uint AddtionalId = 0;

	public enum ItemBorderType
	{
		BorderTypeNone = 0,
			BorderDefault = 1,
			BorderSpecial = 2
	}

	/// <summary>
	/// Id of the effect that is shown or still loading, and empty when there is none; the load
	/// callback in setEffect compares against it to discard results for requests that were
	/// replaced.
	/// </summary>
	private string strenEffectId = string.Empty;

	private com.game.data.SysItemVo _itemVo;
	private SysEquipVo _equipVo;
	private SysPower _powerVo;
	private com.game.data.SysMedal _medalVo;
	[HideInInspector]
	private uint _id;
	[HideInInspector]
	private uint _goodsId;
	private GameObject effect;
	private UILabel.Effect _numEffectStyle = UILabel.Effect.Outline;
	private Color _effectColor = Color.black;
	public Rect size = new Rect (0, 0, 80, 80);
	private int _oringinalColor;
	/// <summary>
	/// When false, setGoods does not register tips; changed through setTipsActive.
	/// </summary>
	private bool _tipsActive = true;
	private bool _isEquip = false;
	private bool _showEffect;

	[HideInInspector]
	public UISprite spriteBackground;
	[HideInInspector]
	public UISprite spriteEffectBackground;
	[HideInInspector]
	public UISprite spriteColorBorder;
	[HideInInspector]
	public UISprite spriteIcon;
	[HideInInspector]
	public UISprite spriteLevelTag;
	[HideInInspector]
	public UISprite spriteHightlight;
	[HideInInspector]
	public	UILabel labelNumber;
	[HideInInspector] 
	public	UISprite spriteRIcon;
	
	public UILabel labelTrans;
	
	protected bool _isInit = false;
	
	private PopupRule _popupRule;
	
	public EquiptTipsState equiptTipsState;
	public bool equipTipsModeClick = true;
    /// <summary>
    /// Set once the tips have actually been shown; SetTipsClose reports it and resets it.
    /// </summary>
    public bool isShowTipNow = false;
	
	private bool isDestroy;

	/// <summary>
	/// When true, TryOpenTips waits 0.35 s before showing tips, and SetTipsClose cancels the wait
	/// if it comes sooner.
	/// </summary>
	public bool isShowTipsForLongPress = false;
	
	public uint Id {
		set { 
			_id = value;
		}
		get { 
			return _id;
		}
	}
	
	/***
     * 物品Id
     */
	public uint GoodsId {
		set {
			_goodsId = value;
			
		}
		get {
			return _goodsId;
		}
	}
	
	/***
     * 设置物品
     * @param goodsId
     */
	public void setGoods (uint goodsId, uint id = 0, bool showEffect = true)
	{
		// Resets the ids and the cached item, power and equip records first, so that only the
		// branch chosen below fills a record for the new goods.
		ClearData();

		_showEffect = showEffect;
		_id = id;
		_goodsId = goodsId;
		bool isEquip = GoodsConst.IsEquip (_goodsId);
		// Equipment with instance id 0 gets a default PGoods built from the goods id, otherwise
		// the specific instance is looked up; assigning GoodsInfo runs its setter, which syncs
		// _goodsId and updates the effect and strengthening label.
		if (isEquip) {
			if (_id == 0) {
				_goodsInfo = GoodsConst.BuildEquipPGoodsInfo (_goodsId, 0);
			} else {
				_goodsInfo = GoodsConst.GetEquipPGoodsInfoById (_id);
			}
			GoodsInfo = _goodsInfo;
			_equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo> (_goodsId);
		} else if (GoodsConst.IsPowerGoods(_goodsId)) {
			_powerVo = BaseDataMgr.instance.GetDataById<SysPower> (_goodsId);
		} else if (GoodsConst.IsBaseGoods (_goodsId)) {
			_itemVo =  BaseDataMgr.instance.getGoodsVo (_goodsId);
		} else if (GoodsConst.IsMedal (_goodsId)){
			_medalVo = BaseDataMgr.instance.GetDataById<com.game.data.SysMedal> (_goodsId);
		}else {
			// Unrecognised goods: the setter with null clears the equip record, the effect and the
			// strengthening label.
			GoodsInfo = null;
		}

		// The placeholder empty-icon id never gets tips.
		if (this._tipsActive && goodsId != Singleton<ItemManager>.Instance.EMPTY_ICON) {
			_popupRule = PopupRule.A_AutoRule;
			Singleton<TipsManager>.Instance.openTipsByGoodsId (_goodsId, this, _popupRule);
		}
	}

    private void ShowGoodsTipsNow()
    {
        isShowTipNow = true;
        Singleton<TipsManager>.Instance.ShowGoodsTips(_goodsId, this, _popupRule, _goodsInfo);
    }

    public void TryOpenTips()
    {
        // Invoke finds the method by its string name, so the name must stay in step with
        // ShowGoodsTipsNow.
        if (isShowTipsForLongPress)
            Invoke("ShowGoodsTipsNow", 0.35f);
        else
            ShowGoodsTipsNow();
    }

    /// <summary>
    /// Returns whether tips were really shown; for example, a release 0.2 s into a long press
    /// cancels the pending Invoke and returns false.
    /// </summary>
    public bool SetTipsClose()
    {
        CancelInvoke("ShowGoodsTipsNow");
        bool result = isShowTipNow;
        isShowTipNow = false;
        return result;
    }

    /// <summary>
    /// 数量显示特效
    /// </summary>
    /// <param name="effectStyle"></param>
    /// <param name="effectColor"></param>
    public void SetNumStroke(UILabel.Effect effectStyle, Color effectColor)
    {
        // The style is stored so initContainer applies it if this runs before init; when the label
        // already exists it is applied at once.
        _numEffectStyle = effectStyle;
        _effectColor = effectColor;
        if (labelNumber != null)
        {
            labelNumber.effectStyle = _numEffectStyle;
            labelNumber.effectColor = _effectColor;
        }
    }
    
    private void setEffect(string effectId)
    {
        // Empty or null ids remove the current effect; see the else branch.
        if (!string.IsNullOrEmpty(effectId))
        {
            // A request for the id already shown or loading does nothing, which avoids reloading
            // on repeated calls.
            if (effectId == strenEffectId)
                return;
            
            clearStrenEffect();
            strenEffectId =  effectId;
            string url = UrlUtils.GetUIEffectUrl(effectId);
            // The load completes asynchronously, so by the time the callback runs the id may have
            // changed or the container may have been cleared or destroyed.
            AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
                                                        {
                if(effectPrefab != null)
                {
                    // Dropped if a newer request replaced strenEffectId or an instance already
                    // exists.
                    if(effectId != strenEffectId || effect != null)
                        return;
                    // Container destroyed or cleared to goods id 0 while loading; the id is reset
                    // so a later request for the same id loads again.
                    if(isDestroy || _goodsId == 0)
                    {
                        strenEffectId = string.Empty;
                        return;
                    }

                    effect = GameObject.Instantiate(effectPrefab) as GameObject;
                    CommonEffectControler.DoGameObject (effect, url);

                    // The effect's layer is picked from the container's own layer name: "Viewport"
                    // under NGUI, "TopUI" otherwise.
                    switch (LayerMask.LayerToName(this.gameObject.layer)) {
                        case "NGUI":
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                            break;
                    }

                    effect.SetActive(false);
                    effect.name = "effect";
                    // The prefab's local scale is saved because setting transform.parent keeps
                    // world scale and would change the local scale.
                    Vector3 s = effect.transform.localScale;
                    effect.transform.parent = this.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = s;

                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActive(true);
                    UISprite sprie = effect.GetComponentInChildren<UISprite>();
					if(sprie != null)
                    {
                        // Gives the effect's first sprite a depth one above every sprite under the
                        // container, the effect's own included; for example, depths 5, 9 and 7
                        // give 10.
                        int depth = 0;
                        UISprite[] sparr = GetComponentsInChildren<UISprite>();
                        foreach(UISprite item in sparr)
                        {
                            if(depth <= item.depth)
                                depth = item.depth + 1;
                        }

                        sprie.depth = depth;
                    }
                }
            }, null, true, true, false);
        }
        else
        {
            clearStrenEffect();
        }
    }
    
    public void setGemEffect(uint goodsId)
    {
        // Only item type 3 records are handled: goods_price 1 to 4 pick one of four effect ids,
        // any other positive price uses the first, and 0 clears the effect; other types leave the
        // current effect as it is.
        com.game.data.SysItemVo item = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(goodsId);
        if (item != null)
        {
            if (item.type == 3)
            {
                if (item.goods_price > 0)
                {
                    string effectId;
                    switch (item.goods_price)
                    {
                        case 1: effectId = "30045"; break;  
                        case 2: effectId = "30046"; break;  
                        case 3: effectId = "30047"; break;  
                        case 4: effectId = "30048"; break;  
                        default:effectId = "30045"; break;  
                    }
                    setEffect(effectId);
                }
                else
                {
                    clearStrenEffect();
                }
            }
        }
    }


    public void setGemEffect(PGoods goods)
    {
        if (goods != null)
        {
            setGemEffect(goods.goodsId);
        }
        else
        {
            clearStrenEffect();
        }
    }

    /// <summary>
    /// Same mapping as setGemEffect, keyed on color; 0 clears the effect.
    /// </summary>
    public void setSoulEffect(byte color)
    {
        if (color > 0)
        {
            string effectId;
            switch (color)
            {
                case 1: effectId = "30045"; break;  
                case 2: effectId = "30046"; break;  
                case 3: effectId = "30047"; break;  
                case 4: effectId = "30048"; break;  
                default:effectId = "30045"; break;  
            }
            setEffect(effectId);
        }
        else
        {
            clearStrenEffect();
        }
    }

    public void setEquipEffect(PEquipPos equipPos)
    {
        if (equipPos != null)
        {
			int grade = equipPos.grade;
			
			string effectId = string.Empty;
			// Each two grades from 4 upward pick the next id, for example grade 11 gives "30048";
			// below 4 the id stays empty, which makes setEffect clear the effect.
			if(grade >= 14)
				effectId = "30050";
			else if(grade >= 12)
				effectId = "30049";
			else if(grade >= 10)
				effectId = "30048";
			else if(grade >= 8)
				effectId = "30047";
			else if(grade >= 6)
				effectId = "30046";
			else if(grade >= 4)
				effectId = "30045";
			
			setEffect(effectId);
        }
        else
        {
            clearStrenEffect();
        }
    }
    
    private void clearStrenEffect()
    {
        // strenEffectId is always reset, so a pending load for the old id is dropped.
        strenEffectId = string.Empty;
        // Nulling the reference lets the load callback's effect != null check accept the next
        // instance.
        if (effect != null)
        {
            Destroy(effect);
            effect = null;
        }
    }
	
	void Start ()
	{
		// Unity calls Start once, but initContainer may already have run from an explicit call;
		// its _isInit guard makes the second call a no-op.
		initContainer();
	}

	/// <summary> 初始化容器 </summary> 
	public ItemContainer initContainer ()
	{
		// Guard so repeated calls only return this without merging the template again.
		if(!_isInit)
		{
			//加载容器
			GameObject containerTemplate = Singleton<ItemManager>.Instance.GetItemContainer();
			// Walks from the last child down because reparenting removes a child from the
			// template, which keeps lower indexes valid; children whose names already exist here
			// stay behind and are destroyed with the template.
			for(int i = containerTemplate.transform.childCount - 1; i >=0; i --)
			{
				Transform child = containerTemplate.transform.GetChild(i);
				if(gameObject.transform.Find(child.name) == null)
				{
					// Local position and scale are saved because reparenting keeps the world
					// transform.
					Vector3 localPosition = child.localPosition;
					Vector3 localScale = child.localScale;
					child.parent = gameObject.transform;
					child.localPosition = localPosition;
					child.localScale = localScale;
				}
			}
			//销毁
			containerTemplate.transform.parent = null;
			UnityEngine.Object.Destroy(containerTemplate); //销毁的时候清空parent
			//查找元件
			//背景
			GameObject backgroundObject = gameObject.transform.Find(IC_BACKGROUND).gameObject;
			spriteBackground = backgroundObject.GetComponent<UISprite>();
			spriteBackground.SetDimensions(86,86);

            GameObject effect = gameObject.transform.Find(IC_EFFECT_BACKGROUND).gameObject;
            spriteEffectBackground = effect.GetComponent<UISprite>();

			//边框
			GameObject colorBorderObject = gameObject.transform.Find(IC_COLOR_BORDER).gameObject;
			spriteColorBorder = colorBorderObject.GetComponent<UISprite>();
			spriteColorBorder.SetDimensions(90, 90);
			//icon图
			GameObject iconObject = gameObject.transform.Find(IC_ICON).gameObject;
			spriteIcon = iconObject.GetComponent<UISprite>();
			spriteIcon.SetDimensions(80,80);
			//等级标签
			GameObject levelTagObject = gameObject.transform.Find(IC_LV_TAG).gameObject;
			spriteLevelTag = levelTagObject.GetComponent<UISprite>();
			//高亮
			GameObject highlightObject = gameObject.transform.Find(IC_HIGHTLIGHT).gameObject;
			spriteHightlight = highlightObject.GetComponent<UISprite>();
			highLight = spriteHightlight;
			NGUITools.SetActive(spriteHightlight, false);
			//右上icon
			spriteRIcon = NGUITools.FindInChild<UISprite>(gameObject, IC_Right_ICon);
			//数量
			GameObject numberObject = gameObject.transform.Find(IC_NUM).gameObject;
			labelNumber = numberObject.GetComponent<UILabel>();
			// The stroke is applied only when a style other than None was set.
			if (this._numEffectStyle != UILabel.Effect.None) {
				labelNumber.effectStyle = _numEffectStyle;
				labelNumber.effectColor = _effectColor;
			}

			//宝石强化提示
			labelTrans = NGUITools.FindInChild<UILabel>(gameObject, IC_TRANS);
			
			NGUITools.SetActive(labelTrans, false);
			//默认现状
			backgroundObject.SetActive(true);
			colorBorderObject.SetActive(true);
			iconObject.SetActive(true);
			numberObject.SetActive(true);
			// A 100×100 collider is added only when none exists, so a collider already on the
			// object is kept.
			BoxCollider collider = gameObject.GetComponent<BoxCollider>();
			if (collider == null) {
				collider = NGUITools.AddMissingComponent<BoxCollider>(gameObject);
				collider.center = Vector3.zero;
				collider.size = new Vector3(100, 100);
			}

			_isInit = true;
		}
		return this;
	}

	/// <summary> 清除容器数据 </summary> 
	public void Clear ()
	{
		// Resets data, shows the empty icon, sets count 0, removes the effect, hides stars and
		// drops the press handler.
		ClearData();
		NGUITools.SetActive(this.labelTrans, false);
		Singleton<ItemManager>.Instance.InitItem (gameObject, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
		setItemCount (0, true);
        clearStrenEffect();
        clearSoulStar();

        onPress = null;
	}

    private void updateSoulStar()
    {
        // Stars are drawn only for item type 23; the holder and each star are created lazily and
        // reused afterwards.
        if(ItemVo != null && ItemVo.type == 23)
        {
            GameObject go = NGUITools.FindChild(this.gameObject, "SoulStar");
            if(go == null)
            {
                go = NGUITools.AddChild(this.gameObject);
                go.name = "SoulStar";
                go.transform.localScale = new Vector3(0.13f, 0.13f, 0.13f);
                UISprite sprite = NGUITools.AddMissingComponent<UISprite>(go);
                sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                sprite.spriteName = "andi";
                sprite.depth = 1006;
                sprite.SetDimensions(585, 99);
                go.transform.localPosition = new Vector3(0, -33, 0);
            }
            go.SetActive(true);

            // int.Parse throws if the value field is not an integer.
            int starCount = int.Parse(ItemVo.value);
            // At most 8 stars, 72 px apart from x = -246; a value of "3" shows Star0 to Star2 at
            // -246, -174 and -102 and hides any of Star3 to Star7.
            for(int i=0; i<8; i++)
            {
                GameObject starObject = NGUITools.FindChild(go, "Star"+i);
                if(starCount > i)
                {
                    if(starObject == null)
                    {
                        starObject = NGUITools.AddChild(go);
                        starObject.name = "Star"+i;
                        UISprite sprite = NGUITools.AddMissingComponent<UISprite>(starObject);
                        sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                        sprite.spriteName = "star80";
                        sprite.depth = 1007;
                        sprite.SetDimensions(72, 71);
                        starObject.transform.localPosition = new Vector3(-246 + 72*i, 0, 0);
                    }
                    else if(starObject != null)
                    {
                        starObject.SetActive(true);
                    }
                }
                else if(starObject != null)
                {
                    starObject.SetActive(false);
                }
            }
        }
        else
        {
            clearSoulStar();
        }
    }

    public void clearSoulStar()
    {
        // Only hides the holder, so its children stay for reuse by updateSoulStar.
        GameObject go = NGUITools.FindChild(this.gameObject, "SoulStar");
        if(go != null)
        {
            go.SetActive(false);
        }
    }

    public void setMaskColor(Color color)
    {
        // Tints the icon and right-corner icon when present; other sprites keep their color.
        if(spriteIcon != null)
		    spriteIcon.color = color;
        if(spriteRIcon != null)
            spriteRIcon.color = color;
    }

    private void ClearData()
    {
        //清空数据
        this._goodsId = 0;
        this._id = 0;
        this._goodsInfo = null;
        this._itemVo = null;
        this._powerVo = null;
        this._equipVo = null;
    }

    private bool _IsGray = false;
    /// <summary>
    /// The gray state is applied only to sprites that exist and have an atlas; the number label and
    /// right-corner icon are left alone.
    /// </summary>
    public bool IsGray
    {
        set
        {
            _IsGray = value;
            if (spriteBackground && spriteBackground.atlas)
                spriteBackground.IsGray = _IsGray;
            if (spriteEffectBackground && spriteEffectBackground.atlas)
                spriteEffectBackground.IsGray = _IsGray;
            if (spriteColorBorder && spriteColorBorder.atlas)
                spriteColorBorder.IsGray = _IsGray;
            if (spriteIcon && spriteIcon.atlas)
                spriteIcon.IsGray = _IsGray;
            if (spriteLevelTag && spriteLevelTag.atlas)
                spriteLevelTag.IsGray = _IsGray;
            if (spriteHightlight && spriteHightlight.atlas)
                spriteHightlight.IsGray = _IsGray;
        }
        get
        {
            return _IsGray;
        }
    }

	private void OnDestroy() 
	{
		// Read by the setEffect load callback so it does not create an effect under a destroyed
		// container.
		isDestroy = true;
	}

    public bool isEmpty()
    {
        // Reads the _equipVo and _itemVo fields directly, so a record that was never loaded counts
        // as empty.
        if (this.IsEquip)
        {
            return _equipVo == null;
        }
        else
        {
            return _itemVo == null;
        }
    }

    public void setTipsActive(bool value = true)
	{
		this._tipsActive = value;
	}	
	
	public void updateGoodsSprite ()
	{ 

		// The GoodsInfo getter used just below may build or look up a PGoods if none is cached.
		Singleton<ItemManager>.Instance.InitItem (this.gameObject, this.GoodsId, GoodsConst.getItemType (this.GoodsId), _goodsInfo);

        if (GoodsInfo != null)
        {
            setItemCount(GoodsInfo.count, true);
        }

        updateSoulStar();
	}
    private ulong _itemCount = 0;
    public void setItemCount (ulong count, bool checkEmpty = true, bool forceShow = false)
	{
		// Counts for goods id 900003 are first passed through RoleMode.GetExpAdd.
		if (_goodsId == 900003)
			count = Singleton<RoleMode>.Instance.GetExpAdd(count);
        _itemCount = count;
		// count is unsigned, so this means zero; with checkEmpty the empty icon replaces the item.
		if (count <= 0 && checkEmpty) {
			Singleton<ItemManager>.Instance.InitItem (this, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
		} else {
			string countStr = string.Empty;
			// Large counts are divided and formatted with localized strings: 25000 becomes 2 with
			// StringUtils_100, 300000000 becomes 3 with StringUtils_300.
			if(count >= 100000000)
			{
				ulong startCount = count / 100000000;
				countStr = string.Format (LanguageManager.GetWord ("StringUtils_300"), startCount);
			}
			else if(count >= 10000)
			{
				ulong startCount = count / 10000;
				countStr = string.Format (LanguageManager.GetWord ("StringUtils_100"), startCount);
			}
			else
			{
				countStr = count + "";
			}
			if(forceShow)labelNumber.text = countStr;
			else		 labelNumber.text = count > 1 ? countStr : string.Empty;
			NGUITools.SetActive (labelNumber, true);
		}
	}

	public ulong itemCount()
	{
        return _itemCount;
	}

	public PCustomDataType.PGoods GoodsInfo {
		get { 
			// Lazy fill: equipment gets a default PGoods, other goods are looked up in GoodsMode
			// by instance Id.
			if (_goodsInfo == null) {
                if (GoodsConst.IsEquip(GoodsId))
                {
                    _goodsInfo = GoodsConst.BuildEquipPGoodsInfo(GoodsId, 0);
                }
                else
                {
                    _goodsInfo = Singleton<GoodsMode>.Instance.GetPGoodsById(Id);
                }
			}
			return _goodsInfo; 
		}
		set {
			this._goodsInfo = value; 
			if (this._goodsInfo != null) {
				this._goodsId = this._goodsInfo.goodsId;
			}

            // Null or non-equipment goods clear the equip record, the effect and the strengthening
            // label.
            if (this._goodsInfo == null || !GoodsConst.IsEquip(this._goodsInfo.goodsId))
            {
                this._equipVo = null;
                this.setEquipEffect(null);
                NGUITools.SetActive(this.labelTrans, false);
            }
            else
            {
                //如果是装备，设置显示强化等级
                this._equipVo = BaseDataMgr.instance.getEquipVo(this._goodsInfo.goodsId);
                if (_goodsInfo != null && _goodsInfo.equip[0] != null)
                    this._oringinalColor = (int)this._equipVo.color;
                else
                    this._oringinalColor = 0;

                NGUITools.SetActive(this.labelTrans, false);

                // The strengthening label is shown only for an instance in the role's equipment
                // list, matched by instance id; its value comes from that item's equip position,
                // for example stren 5 shows "+5" and stren 0 stays hidden.
                PGoods pGoods = Singleton<RoleMode>.Instance.equipList.Find(e => e.id == _goodsInfo.id);
                if (pGoods != null)
                {
                    PEquipPos pe = Singleton<RoleMode>.Instance.GetEquipPos(this._goodsInfo.pos);
                    if (pe != null)
                    {
                        NGUITools.SetActive(this.labelTrans, pe.stren > 0);
                        this.labelTrans.text = "+" + pe.stren;
                    }
                }
            }
		}
	}
	/// <summary> 消耗道具表 </summary> 
	public com.game.data.SysPower PowerVo {
		get { return _powerVo; }
	}

	
	/// <summary> 道具表 </summary> 
	public com.game.data.SysItemVo ItemVo {
		get { 
			// Lazily loaded from GoodsInfo's goods id.
			if (_itemVo ==null && GoodsInfo!=null){
				_itemVo = BaseDataMgr.instance.getGoodsVo (GoodsInfo.goodsId);
			}
			return _itemVo; 
		}
	}
	/// <summary> 装备表 </summary> 
	public SysEquipVo EquipVo {
		get {
			// Lazily looked up by instance id, which requires _goodsInfo to be set.
			if (_equipVo == null)
            {
                _equipVo = GoodsConst.GetEquipVoById(_goodsInfo.id);
            }
			return _equipVo; 
		}
	}

	public bool IsEquip {
		get {
			return GoodsConst.IsEquip (this._goodsId);
		}
	}

	public string getItemColorName ()
	{
		// Goods that are neither base goods nor equipment pass color 0 and an empty name.
		int color = 0;
		string name = string.Empty;
		
		if (GoodsConst.IsBaseGoods (this.GoodsId)) {
			color = ItemVo.color;
			name = ItemVo.name;
		} else if (GoodsConst.IsEquip (GoodsId)) {
			color = EquipVo.color;
			name = EquipVo.name;
		}
		return ColorUtils.GetEquipColor(color, name);
	}
}

public static class ItemSpriteExt  // 容器添加图标方法
{
    public static void SetItemIcon(this UISprite sp, long iconId)
    {
		// The sprite name is the icon id; when no atlas is found for it, the "CommonIcon" atlas
		// with sprite "10000" is used instead.
		sp.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)iconId);
        sp.spriteName = iconId.ToString();

        if (sp.atlas == null)
        {
			sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sp.spriteName = "10000";
        }
    }
}
