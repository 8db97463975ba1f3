/*
 * Drives one level-specific button on a slot board. Init reads that level's slot positions and
 * tile requirements from SoulStarMode, setPos snaps the object to a 1-based slot, and onDropItem
 * picks the first slot near the current local position whose required tiles are all present.
 * setEffect swaps a colour-keyed UI effect under the button, loading it asynchronously and placing
 * its sprite above the button's own sprites. Subclasses must set level before calling base Init,
 * since both lookups use it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.utils;
using com.game.module.effect;

namespace com.game.module.SoulStar
{
	public class Soul_Button : Button
	{
		public int pos;
		public uint id;
		/// <summary>
		/// Per slot, the tile numbers that must all appear in the list given to onDropItem; indexed
		/// like v2.
		/// </summary>
		public int[][] grids;
		/// <summary>
		/// Local positions of the slots, where index = slot number - 1.
		/// </summary>
		public Vector2[] v2;
		protected UISprite icon;
		protected int level;
		public const int radius = 35;

		/// <summary>
		/// Id of the effect last requested, compared in setEffect to skip reloading the same one.
		/// </summary>
		private string                  _effectId = string.Empty;
		private GameObject              effect;

		public Soul_Button()
		{

		}

		public int getLevel()
		{
			return level;
		}

		public virtual void Init()
		{
			icon = NGUITools.FindInChild<UISprite> (gameObject);
			grids = Singleton<SoulStarMode>.Instance.getSoulGridByLevel (level);
			v2 = Singleton<SoulStarMode>.Instance.getPos (level);
		}

		public void setPos(int pos)
		{
			this.pos = pos;
			// pos is 1-based, so it must lie from 1 to v2.Length or the index is out of range.
			Vector2 p = v2 [pos -1];
			gameObject.transform.localPosition = new Vector3 (p.x, p.y, 0f);
		}

		public void setIcon(string iconName)
		{
			icon.spriteName = iconName;
		}



		public int onDropItem(List<int> tiles)
		{
			
			Vector3 position = gameObject.transform.localPosition;
			int res = -1;
			// Slots are tried in index order and the first one within radius whose tiles all
			// appear wins, e.g. slot 3 at (100,0) with the button at (120,10) is about 22.4 away,
			// inside the 35 radius.
			for(int i = 0;i <v2.Length;i++)
			{
				Vector2 v = v2 [i];
				if (Vector2.Distance (v, new Vector2 (position.x, position.y)) <= radius) 
				{
					int[] grid = grids [i];
					bool hasAllTiles = true;
					foreach (var item in grid) 
					{
						if (tiles.IndexOf (item) == -1) 
						{
							hasAllTiles = false;
						}
					}
					if (hasAllTiles) 
					{
						res = i+1;
						break;
					}
				}
			}
			// The button always snaps, to the new slot or back to its old one; -1 is returned when
			// nothing matched or it landed on the slot it already had.
			int oldPos = pos;
			if (res == -1) 
			{
				setPos (pos);
			} 
			else 
			{
				setPos (res);
			}
			if(res != oldPos)
			{
				return res;
			}
			return -1;

		}

		public void setEffect(byte color)
		{
			string effectid;
			// Colours 1 to 4 choose an effect; any other value yields an empty id, which removes
			// the current effect.
			switch (color) {
			case 1:
				effectid = (30045).ToString();
				break;
			case 2:
				effectid = (30046).ToString ();
				break;
			case 3:
				effectid = (30047).ToString ();
				break;
			case 4:
				effectid = (30048).ToString ();
				break;
			default:
                    effectid = string.Empty;
				break;
			}

			// The same id as before means nothing changes, so repeated calls don't reload.
			if (_effectId == effectid)
			{
				return;
			}

			clearEffect();

            _effectId = effectid;
			if (!string.IsNullOrEmpty(effectid))
			{
				string url = UrlUtils.GetUIEffectUrl(effectid);
				AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
					{
						if (effectPrefab != null)
						{
							
							
							// The load is asynchronous; if the button became inactive meanwhile,
							// no effect is created.
							if(!gameObject.activeInHierarchy)return;
							this.effect=(GameObject)UnityEngine.Object.Instantiate(effectPrefab);
							CommonEffectControler.DoGameObject(effect, url);
							// The effect goes to the Viewport layer under an NGUI button,
							// otherwise to TopUI.
							switch (LayerMask.LayerToName(gameObject.layer))
							{
								case "NGUI":
									NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
									break;
								default:
									NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
									break;
							}

							effect.SetActive(false);
							effect.name = "effect";
							var oldScale = effect.transform.localScale;
							effect.transform.parent=transform;
							effect.transform.localPosition = Vector3.zero;
							effect.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
							effect.transform.localEulerAngles = Vector3.zero;
							effect.SetActive(true);

							UISprite sprite = effect.GetComponentInChildren<UISprite>();
							if (sprite != null)
							{
								// Places the effect sprite one above the deepest sprite under this
								// button, which already counts the parented effect, e.g. depths 2,
								// 5 and 0 give 6.
								int depth = 0;
								var sprites = this.GetComponentsInChildren<UISprite>();
								foreach (var s in sprites)
								{
									if (depth <= s.depth)
									{
										depth = s.depth + 1;
									}
								}
								sprite.depth = depth;
							}
						}
					}, null, true, true, false);
			}
			else
			{
				clearEffect();
			}

		}

		private void clearEffect()
		{
			// _effectId is only reset when an effect object exists.
			if (effect != null)
			{
				UnityEngine.Object.Destroy(effect);
				effect = null;
				_effectId=string.Empty;
			}
		}
	}
}
