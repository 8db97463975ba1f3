/*
 * Shows one goal reward as an item icon with a number label, for either of two reward records, and
 * lets the player claim it. A caller fills it with SetInfo and then sets status. Status grays the
 * icon or loads a glow effect. A click passes the stored id to OnRewardGetHander, but only while
 * the status is Get.
 */
using System;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.utils;
using UnityEngine;

namespace com.game.module.PVPLd
{
	public class PVPLuanDouRewardItem : MonoBehaviour
	{
		private ItemContainer item;
		private UILabel lab_count;
		private StatusReward _status;
		public SysLuandouGoalRewardVo vo;
		public object Data { get; private set; }
		
		private int id;
		public Action<int> OnRewardGetHander;
		private void Awake()
		{
			// The container and label are found only here, so SetInfo and the status setter depend
			// on Awake having run first; the icon is drawn at 0.64 of its size.
			item = NGUITools.FindChild(gameObject, "goods").AddMissingComponent<ItemContainer>().initContainer();
			item.transform.localScale = new Vector3(0.64f, 0.64f, 1);
			item.onClick = OnRewardClick;
			lab_count = NGUITools.FindInChild<UILabel>(gameObject,"lab_count");
		}

		public void SetInfo(SysLuandouGoalRewardVo vo)
		{
			this.vo = vo;
			id = vo.id;
			lab_count.text = vo.id.ToString();
			// Here vo.reward is a string turned into ints: element 0 is used as the goods id and
			// element 1 as the count shown on the icon.
			int[] arr = StringUtils.GetStringToInt(vo.reward);
			item.setGoods((uint) arr[0],0,true);
			item.setItemCount((uint) arr[1]);
			item.updateGoodsSprite();
		}

		public StatusReward status
		{
			get { return _status; }
			set
			{
				_status = value;
				if (item != null)
				{
					if (item.spriteIcon != null)
					{
						// Only canNotGet grays the icon and its effect background; Get and any
						// other status show them in full color.
						NGUITools.SetSpriteGray(item.spriteIcon, _status == StatusReward.canNotGet);
					}
					if (item.spriteEffectBackground != null)
					{
						NGUITools.SetSpriteGray(item.spriteEffectBackground, _status == StatusReward.canNotGet);
					}
				}
				// The effect child is active only for Get, so each status change either hides it
				// or starts loading a fresh effect.
				creatRewardEffect(NGUITools.FindChild(gameObject, "effect"), _status == StatusReward.Get);
			}
		}

		private void creatRewardEffect(GameObject parentObj, bool isShowEffect)
		{
			parentObj.SetActive(isShowEffect);
			if (isShowEffect)
			{
				uint effectId = 30054;
				string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
				// The load is asynchronous, so the callback checks parentObj again; Unity compares
				// a destroyed object as null, and the result is then dropped.
				AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject effectPrefab) =>
				{
					if (parentObj == null)
						return;
					// An earlier copy, named "effect" below, is destroyed first, so setting the
					// status to Get several times leaves a single effect.
					GameObject oldEffect = NGUITools.FindChild(parentObj, "effect");
					if (oldEffect != null)
					{
						oldEffect.SetActive(false);
						GameObject.Destroy(oldEffect);
					}
					if (effectPrefab != null)
					{
						GameObject effect = GameObject.Instantiate(effectPrefab) as GameObject;
						CommonEffectControler.DoGameObject(effect, url);
						effect.SetActive(false);
						effect.name = "effect";
						// The prefab's own scale is kept across reparenting, while position and
						// rotation are reset to match the parent.
						Vector3 scale = effect.transform.localScale;
						effect.transform.parent = parentObj.transform;	
						effect.transform.localPosition = Vector3.zero;
						effect.transform.localScale = scale;
						effect.transform.localEulerAngles = Vector3.zero;
						effect.SetActive(true);
					}
				});
			}
		}
		
		private void OnRewardClick(GameObject go)
		{
			if (status == StatusReward.Get)
			{
				// The handler is called without a null check, so it must be assigned before a
				// claimable item can be clicked.
				OnRewardGetHander(id);
			}
		}

		internal void SetInfo(SysGuildGoalReward vo)
		{
			// This overload stores the record in Data instead of vo, and its reward is already an
			// array holding the goods id, then the count.
			Data = vo;
			id = vo.id;
			lab_count.text = vo.id.ToString();
			item.setGoods(vo.reward[0], 0, true);
			item.setItemCount(vo.reward[1]);
			item.updateGoodsSprite();
		}
	}
}
