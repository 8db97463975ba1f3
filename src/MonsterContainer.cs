/*
 * A button that shows a monster head icon over a background frame and registers tips for each
 * monster. Init creates or reuses "background" and "icon" children once and caches their sprites;
 * setMonster uses both, so Init must run first, and then sets the icon and picks between a large
 * and a small frame size.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;

public class MonsterContainer : Button
{
	public SysMonsterVo monsterVo;
	private bool isInit;
	public UISprite SpriteIcon{ get; private set; }

	public MonsterContainer Init()
	{
		// Children are reused by name when they exist; the collider is added only once, sized to
		// the icon's 68×68.
		if (!this.isInit)
		{
			GameObject bgObj = FindChild("background");
			if(bgObj == null)
			{
				bgObj = new GameObject("background");
				bgObj.transform.parent = this.gameObject.transform;
			}
			bgObj.transform.localPosition = Vector3.zero;
			bgObj.transform.localScale = Vector3.one;
			UISprite sprite = NGUITools.AddMissingComponent<UISprite>(bgObj);
			sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
			sprite.spriteName = "frame_menu";
			sprite.depth = 88;
			sprite.SetDimensions(88, 88);
			bgSprite = sprite;

			GameObject iconObj = FindChild("icon");
			if(iconObj == null)
			{
				iconObj = new GameObject("icon");
				iconObj.transform.parent = this.gameObject.transform;
			}
			iconObj.transform.localPosition = Vector3.zero;
			iconObj.transform.localScale = Vector3.one;
			this.SpriteIcon = NGUITools.AddMissingComponent<UISprite>(iconObj);
			this.SpriteIcon.depth = 89;
			this.SpriteIcon.SetDimensions(68, 68);

			BoxCollider c = gameObject.AddComponent<BoxCollider>();
			c.size = SpriteIcon.localSize;

			SpriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");

			this.isInit = true;
		}
		return this;
	}

	private UISprite bgSprite;
	public void setMonster(uint monsterId, ViewLayer layerType = ViewLayer.TopUILabyer, bool bigDiemension = false)
	{
		// The icon sprite name is the monster's icon value as text, from the MonsterHeadAtlas set
		// in Init.
		this.SpriteIcon.spriteName = BaseDataMgr.instance.getSysMonsterVo(monsterId).icon + "";

        Singleton<TipsManager>.Instance.openTipsByMonsterId(monsterId, this, PopupRule.A_AutoRule, layerType);

		SysMonsterVo monsterVo = BaseDataMgr.instance.getSysMonsterVo(monsterId);
		// The large frame (88, icon 68) is used when requested or for quality 3; otherwise the
		// small frame (68, icon 48).
		if(bigDiemension || monsterVo.quality == 3)
		{
			bgSprite.SetDimensions(88, 88);
			this.SpriteIcon.SetDimensions(68, 68);
		}
		else
		{
			bgSprite.SetDimensions(68, 68);
			this.SpriteIcon.SetDimensions(48, 48);
		}
	}
}
