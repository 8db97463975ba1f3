/*
 * Shows a tooltip for one power item in one of three panels, chosen by the type field of its
 * SysPower row: a full panel with level, experience, graded attributes and suit set, a debris
 * panel with combine target and cost, or an experience-item panel. An open call stores the player
 * copy and its table row through setData, then OpenView leads to HandleAfterOpenView, which sets
 * button visibility and panel height from tipsType and fills the chosen panel. In Simple mode the
 * view listens to PowerMode updates and redraws itself, or closes when the shown instance is no
 * longer equipped or in the bag.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.PowerStar;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Power;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
	internal class PowerTipsView : BaseView<PowerTipsView>
	{
		/// <summary>
		/// Root of the full power panel, shown only when sysPower.type is 7 or less.
		/// </summary>
		private GameObject powerViewGo;

		/// <summary>
		/// Root of the debris panel, shown for types 8 to 15; its child labels are looked up again
		/// on each fill.
		/// </summary>
		private GameObject powerDebrisViewGo;

		/// <summary>
		/// Root of the panel shown for types above 15.
		/// </summary>
		private GameObject powerExpItemViewGo;

		/// <summary>
		/// Icon slot at the top, filled by setPublicPart for all three panels.
		/// </summary>
		private ItemContainer ic;

		private UILabel txtName;

		private UILabel txtDesc;

		public Button btnUp;

		public Button btnEmbed;

		private Button btnCombine;

		private Button closeBtn;

		private UILabel txtBaseAttr;

		private UILabel txtSuitDesc;

		private UILabel txtSuitName;

		private UILabel txtExp;

		private UISlider expSlider;

		/// <summary>
		/// Five icon slots for suit pieces, bound to children named 1 to 5 under attr/suit.
		/// </summary>
		private ItemContainer[] ic_suit;

		/// <summary>
		/// Background sprite whose size GetPanelWidth and GetPanelHeight report; its height is set
		/// per mode in HandleAfterOpenView.
		/// </summary>
		private UISprite diban;

		/// <summary>
		/// Instance being shown: id identifies the owned copy, powerId its table row.
		/// </summary>
		private PCustomDataType.PPower pPower;

		private SysPower sysPower;

		/// <summary>
		/// True when PowerMode lists this instance as equipped; it decides the embed label, which
		/// attribute lines are green and which suit pieces are lit.
		/// </summary>
		private bool isEmbed;

		/// <summary>
		/// Simple hides all buttons and is the only mode that subscribes to data updates.
		/// </summary>
		private PowerTipsType tipsType = PowerTipsType.Simple;

		/// <summary>
		/// Callback run at the start of every HandleAfterOpenView, including redraws triggered by
		/// DataUpdated.
		/// </summary>
		public Action handleAfterOpen;

		public override string url
		{
			get
			{
				return "UI/Tips/PowerTips/PowerTipsView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsAdaptive
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Binds child widgets once; btnCombine gets its handler later in setPowerDebrisInfo
		/// because that handler captures per-item values.
		/// </summary>
		protected override void Init()
		{
			this.diban = base.FindInChild<UISprite>("diban");
            this.powerViewGo = base.FindChild("power_item");
            this.powerDebrisViewGo = base.FindChild("power_debris");
            this.powerExpItemViewGo = base.FindChild("power_expitem");
            this.txtName = NGUITools.FindInChild<UILabel>(this.gameObject, "top/name");
            this.txtDesc = NGUITools.FindInChild<UILabel>(this.gameObject, "top/desc");
            this.txtBaseAttr = NGUITools.FindInChild<UILabel>(this.powerViewGo, "attr/baseAttr/txt");
            this.txtSuitDesc = NGUITools.FindInChild<UILabel>(this.powerViewGo, "attr/suitAttr");
            this.txtSuitName = NGUITools.FindInChild<UILabel>(this.powerViewGo, "attr/suit/title");
            this.expSlider = NGUITools.FindInChild<UISlider>(this.powerViewGo, "exp");
            this.txtExp = NGUITools.FindInChild<UILabel>(this.powerViewGo, "exp/txt");
            // AddMissingComponent reuses an ItemContainer already on the node rather than adding a
            // second one.
            this.ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject, "top/item")).initContainer();
            this.btnUp = NGUITools.FindInChild<Button>(this.powerViewGo, "btn_up");
            this.btnEmbed = NGUITools.FindInChild<Button>(this.powerViewGo, "btn_embed");
            this.btnCombine = NGUITools.FindInChild<Button>(this.powerDebrisViewGo, "btn_combine");
            this.ic_suit = new ItemContainer[5];
            for (int i = 0; i < this.ic_suit.Length; i++)
			{
                this.ic_suit[i] = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.powerViewGo, "attr/suit/" + (i + 1))).initContainer();
			}
			this.closeBtn = base.FindInChild<Button>("btn_close");
			this.closeBtn.onClick = delegate(GameObject go)
			{
				this.CloseView();
			};
			this.btnUp.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnUpClick);
			this.btnEmbed.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnEmbed);
		}

		/// <summary>
		/// Equip state is checked by instance id, so a bag copy with the same powerId counts as not
		/// embedded.
		/// </summary>
		private void setData(PCustomDataType.PPower power)
		{
			this.pPower = power;
			this.sysPower = BaseDataMgr.instance.GetDataById<SysPower>(this.pPower.powerId);
			PCustomDataType.PPower equipPowerById = Singleton<PowerMode>.Instance.GetEquipPowerById(this.pPower.id);
			this.isEmbed = (equipPowerById != null);
		}

		/// <summary>
		/// Data must be set before OpenView because HandleAfterOpenView reads sysPower.
		/// </summary>
		public void openViewByPPower(PCustomDataType.PPower power, PopupRule rule, float clickX = 0f, float clickY = 0f, PowerTipsType type = PowerTipsType.Simple)
		{
			this.tipsType = type;
			base.popupRule = rule;
			this.setData(power);
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		/// <summary>
		/// Uses the bag copy with this powerId if one exists, else a new PPower carrying only
		/// powerId so table data can still be shown.
		/// </summary>
		public void openViewByPPower(uint goodsID, PopupRule rule, float clickX = 0f, float clickY = 0f, PowerTipsType type = PowerTipsType.Simple)
		{
			PCustomDataType.PPower pPower = Singleton<PowerMode>.Instance.GetBagPowerByPowerId(goodsID);
			if (pPower == null)
			{
				pPower = new PCustomDataType.PPower();
				pPower.powerId = goodsID;
			}
			this.openViewByPPower(pPower, rule, clickX, clickY, type);
		}

		/// <summary>
		/// Runs after opening and again on each refresh, so every visibility and the height are set
		/// explicitly rather than left from an earlier state.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			if (this.handleAfterOpen != null)
			{
				this.handleAfterOpen();
			}
			if (this.tipsType == PowerTipsType.Simple)
			{
				this.btnUp.SetActive(false);
				this.btnEmbed.SetActive(false);
				this.btnCombine.SetActive(false);
				this.closeBtn.SetActive(false);
				this.diban.height = 440;
			}
			else
			{
				this.btnUp.SetActive(true);
				this.btnEmbed.SetActive(true);
				this.btnCombine.SetActive(true);
				this.closeBtn.SetActive(true);
				this.diban.height = 490;
			}
			// Type ranges pick the panel: up to 7 full, 8 to 15 debris, higher the exp item; for
			// example type 9 shows the debris panel.
			if (this.sysPower.type <= 7)
			{
				this.powerViewGo.SetActive(true);
				this.powerDebrisViewGo.SetActive(false);
				this.powerExpItemViewGo.SetActive(false);
				this.setPowerInfo();
            }
            else if (this.sysPower.type <= 15)
			{
				this.powerViewGo.SetActive(false);
				this.powerDebrisViewGo.SetActive(true);
				this.powerExpItemViewGo.SetActive(false);
				this.setPowerDebrisInfo();
            }
            else
			{
				this.powerViewGo.SetActive(false);
				this.powerDebrisViewGo.SetActive(false);
				this.powerExpItemViewGo.SetActive(true);
				this.setPowerExpItemInfo();
			}
		}

		public override void RegisterUpdateHandler()
		{
			// Only Simple mode subscribes; CancelUpdateHandler removes the handler regardless,
			// which does nothing for a C# event that never had it added.
			if (this.tipsType == PowerTipsType.Simple)
			{
				Singleton<PowerMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
			}
		}

		public override void CancelUpdateHandler()
		{
			Singleton<PowerMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		/// <summary>
		/// Looks up the shown instance by id, preferring the equipped copy, and redraws; if it is
		/// in neither equipment nor bag, the tooltip closes.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (sender == Singleton<PowerMode>.Instance)
			{
				if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1_2 || code == Singleton<PowerMode>.Instance.UPDATE_CODE_1)
				{
					// Ignores updates that arrive after the view closed or its object is gone.
					if (!base.IsOpened || this.gameObject == null)
					{
						return;
					}
					PCustomDataType.PPower equipPowerById = Singleton<PowerMode>.Instance.GetEquipPowerById(this.pPower.id);
					PCustomDataType.PPower bagPowerById = Singleton<PowerMode>.Instance.GetBagPowerById(this.pPower.id);
					if (equipPowerById == null && bagPowerById == null)
					{
						this.CloseView();
					}
					else
					{
						this.setData((equipPowerById != null) ? equipPowerById : bagPowerById);
						this.HandleAfterOpenView();
					}
				}
			}
		}

		private void setPublicPart()
		{
			this.txtName.text = ColorUtils.GetEquipColor(this.sysPower.color, this.sysPower.name);
			this.ic.setTipsActive(false);
			this.ic.setGoods(this.pPower.powerId, 0u, true);
			this.ic.updateGoodsSprite();
		}

		private void setPowerInfo()
		{
			this.setPublicPart();
			// Grade comes from the equipment slot currently selected in PowerView, or 1 when that
			// slot has no data.
			PCustomDataType.PEquipPos equipPos = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetEquipPos(Singleton<Assets.Scripts.com.game.module.Power.PowerView>.Instance.selectEquipPos);
			int grade;
			if (equipPos == null)
			{
				grade = 1;
			}
			else
			{
				grade = equipPos.grade;
			}
			int curGrade = grade;
			this.btnEmbed.label.text = ((!this.isEmbed) ? LanguageManager.GetWord("PowerTipsView_200") : LanguageManager.GetWord("PowerTipsView_100"));
			this.txtDesc.text = string.Format(LanguageManager.GetWord("PowerTipsView_300"), this.sysPower.quality, this.pPower.level);
			int powerUpLvNeedExp = Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(this.pPower.level, this.pPower.powerId);
			// Fill fraction, e.g. exp 30 of 120 needed gives 0.25.
			this.expSlider.value = (float)this.pPower.exp * 1f / (float)powerUpLvNeedExp;
			this.txtExp.text = string.Format("{0}/{1}", this.pPower.exp, powerUpLvNeedExp);
			// attr is a flat int list read in groups of four: attribute key, base value, gain per
			// level, required grade.
			int[] attrs = StringUtils.GetArrayStringToInt(this.sysPower.attr);
			string descText = string.Empty;
			for (int i = 0; i < attrs.Length; i += 4)
			{
				// E.g. group 5,100,10,3 at level 4 gives 100+10*4=140, unlocked at grade 3.
				int attrValue = attrs[i + 1] + attrs[i + 2] * this.pPower.level;
				int needGrade = attrs[i + 3];
				// Green only when embedded and the slot grade reaches the requirement; otherwise
				// grey, with the required grade in the text.
				if (this.isEmbed && curGrade >= needGrade)
				{
					descText += string.Format("[279800]{0}[-]", string.Format("{0}：{1}", VoUtils.GetRoleAttr(attrs[i]), attrValue));
				}
				else
				{
					descText += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("PowerTipsView_400"), VoUtils.GetRoleAttr(attrs[i]), attrValue, needGrade));
				}
				descText += "\n";
			}
			this.txtBaseAttr.text = descText;
			SysPowerSuit suitVo = BaseDataMgr.instance.GetDataById<SysPowerSuit>((uint)this.sysPower.suit);
			this.txtSuitName.text = string.Format(LanguageManager.GetWord("PowerTipsView_500"), suitVo.name);
			// Piece ids come from the suit's group string; the five slots read indices 0 to 4.
			List<int> suitGroup = new List<int>(StringUtils.GetStringToInt(suitVo.group));
			List<uint> embedIds = new List<uint>();
			if (this.isEmbed)
			{
				embedIds = Singleton<PowerMode>.Instance.GetEquipEmbedIdList(Singleton<Assets.Scripts.com.game.module.Power.PowerView>.Instance.selectEquipPos);
			}
			List<int> defaultGroup = new List<int>
			{
				100253,
				100254,
				100255,
				100256,
				100257
			};
			// With more than five group entries, embedded ids of at least 9501 overwrite
			// defaultGroup from the front in embed order, and that list is shown instead; if none
			// qualify, the original group stays.
			if (suitGroup.Count > 5)
			{
				int index = 0;
				for (int j = 0; j < embedIds.Count; j++)
				{
					if (embedIds[j] >= 9501u)
					{
						defaultGroup[index] = (int)embedIds[j];
						index++;
						suitGroup = defaultGroup;
					}
				}
			}
			// Pieces not embedded at the selected slot are greyed; when this item is not embedded,
			// embedIds is empty and every piece is grey.
			for (int i = 0; i < this.ic_suit.Length; i++)
			{
				this.ic_suit[i].setTipsActive(false);
				this.ic_suit[i].setGoods((uint)suitGroup[i], 0u, true);
				this.ic_suit[i].updateGoodsSprite();
				if (!embedIds.Contains((uint)suitGroup[i]))
				{
					this.ic_suit[i].spriteIcon.IsGray = true;
					this.ic_suit[i].spriteEffectBackground.IsGray = true;
					embedIds.Remove((uint)suitGroup[i]);
				}
			}
			this.txtSuitDesc.text = string.Empty;
			// Achieved piece count at the selected slot, zero when this item is not embedded.
			int achieveCount = (!this.isEmbed) ? 0 : Singleton<PowerMode>.Instance.CalcSuitAchieveCount((uint)suitVo.id, Singleton<Assets.Scripts.com.game.module.Power.PowerView>.Instance.selectEquipPos);
			// Each effect entry has a key used as a piece threshold and a list of attribute
			// key/value pairs.
			List<StringUtils.SingleKeyAndKeyPairArrayData> suitEffects = StringUtils.GetGetSingleKeyAndKeyPairArrayList(suitVo.effect);
			for (int i = 0; i < suitEffects.Count; i++)
			{
				descText = string.Empty;
				descText += string.Format(LanguageManager.GetWord("PowerTipsView_600"), suitEffects[i].key);
				for (int j = 0; j < suitEffects[i].kvList.Count; j++)
				{
					// Stored values are hundredths of a percent: 1500 becomes 15%, 1250 becomes
					// 12.5%.
					string percent = (int.Parse(suitEffects[i].kvList[j].Value) / 100f).ToString("0.##") + "%";
					// Quality 34 and above shows the percent form; lower quality shows the raw
					// value.
					if (this.sysPower.quality >= 34)
					{
						descText += string.Format("{0} +{1}", VoUtils.GetRoleAttr(int.Parse(suitEffects[i].kvList[j].Key)), percent);
					}
					else
					{
						descText += string.Format("{0} +{1}", VoUtils.GetRoleAttr(int.Parse(suitEffects[i].kvList[j].Key)), suitEffects[i].kvList[j].Value);
					}
					if (j < suitEffects[i].kvList.Count - 1)
					{
						descText += "，";
					}
				}
				if (i < suitEffects.Count - 1)
				{
					descText += "\n";
				}
				// A tier turns green once achieveCount reaches its key, e.g. key 2 with three
				// pieces achieved.
				if (this.isEmbed && int.Parse(suitEffects[i].key) <= achieveCount)
				{
					descText = string.Format("[279800]{0}[-]", descText);
				}
				else
				{
					descText = string.Format("[7c7c7c]{0}[-]", descText);
				}
				this.txtSuitDesc.text += descText;
			}
		}

		/// <summary>
		/// Fills the debris panel with the item this one combines into, the required count and that
		/// item's attributes.
		/// </summary>
		private void setPowerDebrisInfo()
		{
			this.setPublicPart();
			this.txtDesc.text = string.Format(LanguageManager.GetWord("PowerTipsView_700"), this.sysPower.quality);
			UILabel descLabel = NGUITools.FindInChild<UILabel>(this.powerDebrisViewGo, "desc");
			UILabel targetNameLabel = NGUITools.FindInChild<UILabel>(this.powerDebrisViewGo, "targetName");
			UILabel targetAttrLabel = NGUITools.FindInChild<UILabel>(this.powerDebrisViewGo, "targetAttr");
			uint targetId = 0u;
			uint ownCount = 0u;
			uint needCount = 0u;
			// The handler is reassigned on every fill and captures the locals below, so it sees
			// the values assigned later in this method, not the zeros set here.
			this.btnCombine.onClick = delegate(GameObject go)
			{
				// Integer division gives whole combines: 7 owned with 3 needed requests 2.
				if (needCount != 0u && ownCount / needCount > 0u && targetId != 0u)
				{
					Singleton<Assets.Scripts.com.game.module.Power.PowerControl>.Instance.request7(targetId, (ushort)(ownCount / needCount), 1);
				}
				else
				{
					MessageManager.Show(LanguageManager.GetWord("PowerTipsView_800"), MessageManager.ShowType.NORMAL);
				}
			};
			Dictionary<uint, uint> compositeRelations_power = BaseDataMgr.instance.getCompositeRelations_power();
			// Items without an entry in the composite map show empty texts, and the combine button
			// shows the message because targetId stays 0.
			if (compositeRelations_power.ContainsKey((uint)this.sysPower.id))
			{
				targetId = compositeRelations_power[(uint)this.sysPower.id];
				SysPower targetVo = BaseDataMgr.instance.GetDataById<SysPower>(targetId);
				// Required count is the second integer of the target's formula string.
				needCount = (uint)StringUtils.GetArrayStringToInt(targetVo.formula)[1];
				PCustomDataType.PPower bagPower = Singleton<PowerMode>.Instance.GetBagPowerByPowerId((uint)this.sysPower.id);
				ownCount = ((bagPower != null) ? bagPower.count : 0u);
				// The required count is green when the owned count covers it, red otherwise.
				descLabel.text = string.Format(LanguageManager.GetWord("PowerTipsView_900"), string.Format((ownCount >= needCount) ? "[279800]{0}[-]" : "[ff0000]{0}[-]", needCount));
				targetNameLabel.text = ColorUtils.GetEquipColor(targetVo.color, targetVo.name);
				int[] attrs = StringUtils.GetArrayStringToInt(targetVo.attr);
				string attrText = string.Empty;
				for (int i = 0; i < attrs.Length; i += 4)
				{
					// Uses this item's level with the target's attribute groups, in the same
					// four-int layout as setPowerInfo; every line is grey.
					int attrValue = attrs[i + 1] + attrs[i + 2] * this.pPower.level;
					int needGrade = attrs[i + 3];
					attrText += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("PowerTipsView_1000"), VoUtils.GetRoleAttr(attrs[i]), attrValue, needGrade));
					attrText += "\n";
				}
				targetAttrLabel.text = attrText;
			}
			else
			{
				descLabel.text = string.Empty;
				targetAttrLabel.text = string.Empty;
				targetNameLabel.text = string.Empty;
			}
		}

		private void setPowerExpItemInfo()
		{
			this.setPublicPart();
			this.txtDesc.text = string.Format(LanguageManager.GetWord("PowerTipsView_1100"), this.sysPower.quality);
			UILabel descLabel = NGUITools.FindInChild<UILabel>(this.powerExpItemViewGo, "desc");
			// The value shown is the row's self_exp.
			descLabel.text = string.Format(LanguageManager.GetWord("PowerTipsView_1200"), string.Format("[279800]{0}[-]", this.sysPower.self_exp));
		}

		private void onBtnUpClick(GameObject go)
		{
			Singleton<PowerUpView>.Instance.OpenView(this.pPower);
		}

		/// <summary>
		/// Embedded items send request3 with a one-id list for the selected slot; bag items send
		/// request4 with the slot, the id and the bag view's selected type as a byte.
		/// </summary>
		private void onBtnEmbed(GameObject go)
		{
			if (this.isEmbed)
			{
				Singleton<Assets.Scripts.com.game.module.Power.PowerControl>.Instance.request3(Singleton<Assets.Scripts.com.game.module.Power.PowerView>.Instance.selectEquipPos, new List<uint>
				{
					this.pPower.id
				});
			}
			else
			{
				Singleton<Assets.Scripts.com.game.module.Power.PowerControl>.Instance.request4(Singleton<Assets.Scripts.com.game.module.Power.PowerView>.Instance.selectEquipPos, this.pPower.id, (byte)Singleton<Assets.Scripts.com.game.module.Power.PowerBagView>.Instance.selectPowerType);
			}
		}

		/// <summary>
		/// Reflects the mode-dependent height only after HandleAfterOpenView has run.
		/// </summary>
		public override float GetPanelWidth()
		{
			return (float)this.diban.width;
		}

		public override float GetPanelHeight()
		{
			return (float)this.diban.height;
		}
	}
}
