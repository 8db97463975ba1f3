/*
 * Shows one guard sprite as a UI entry with its name, price, attribute texts, action button and a
 * rotatable 3D model. setVo stores the config row, builds the equip-attribute text, caches the two
 * fight-point values and starts loading the model. UpdateState compares the shared guardInfo from
 * GuardSpriteMode with this row and assigns state, whose setter redraws the widgets for that
 * state. The button handler reads state again to pick between an activation request and an equip
 * request. setVo must run before UpdateState, the state setter or GetFightPoint, since all of them
 * read guardVO.
 */
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using Proto;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.u3d.bases.display.character;
using com.u3d.bases.display;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteItem : MonoBehaviour
    {
        //界面
        //已激活或者已装备
        private UILabel lab_active;
        //只有名字
        private UILabel lab_title;
        //激活或者装备
        private Button btn_state;
        //装备属性
        private UILabel lab_EquiptAttr;
        //激活属性
        private UILabel lab_activeAttr;
        //激活要求
        private UILabel lab_price;
        //激活文字描述
        private UILabel lab_desc;
        //激活货币类型
        private UISprite spr_price;
        //数据
        private SysGuardVo guardVO;
        /// <summary>
        /// Model currently attached to this entry; LoadModel disposes it before creating a new one,
        /// and Dispose clears it.
        /// </summary>
        private GuardDisplay guardDisplay;
        private SpinWithMouse modelSpin;
        private Button modelContianer;
        private Button btn_left;
        private Button btn_right;
        /// <summary>
        /// Wanted visibility of the model, kept separately so a model that finishes loading after
        /// setVisible was called still gets the right value.
        /// </summary>
        private bool isVisible = true;
        /// <summary>
        /// Built once in setVo and reused by the Can_Active, Active and Equipt branches of the
        /// state setter.
        /// </summary>
        private string equiptAttrStr;
        private GuardState _state;
        /// <summary>
        /// Both fight-point values are filled by CountFightPoint and added together in
        /// GetFightPoint depending on activation and equip state.
        /// </summary>
        private ulong ActiveFightPoint;
        private ulong EquiptFightPoint;

        void Awake()
        {
            //界面
            lab_active = NGUITools.FindInChild<UILabel>(gameObject,"lab_active");
            lab_title = NGUITools.FindInChild<UILabel>(gameObject,"lab_title");
			lab_EquiptAttr = NGUITools.FindInChild<UILabel>(gameObject,"lab_EquiptAttr");
			lab_activeAttr = NGUITools.FindInChild<UILabel>(gameObject,"lab_activeAttr");
			lab_price = NGUITools.FindInChild<UILabel>(gameObject,"lab_price");
            // The currency icon is a child of the price label node, so hiding lab_price in the
            // state setter hides the icon too.
            spr_price = NGUITools.FindInChild<UISprite>(gameObject, "lab_price/lingshi");
			lab_desc = NGUITools.FindInChild<UILabel>(gameObject,"lab_desc");
			btn_state = NGUITools.FindInChild<Button>(gameObject,"btn_state");
			// Clicks are routed through OnStateBtnClick, which chooses its action from the current
			// state.
			btn_state.onClick = OnStateBtnClick;
			// The spinner and the container come from the same node; LoadModelComplete parents the
			// model under it and points the spinner at it.
			modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject,"modelContianer");
			modelContianer = NGUITools.FindInChild<Button>(gameObject,"modelContianer");
            btn_left = NGUITools.FindInChild<Button>(gameObject, "arrowBtn/left");
            btn_right = NGUITools.FindInChild<Button>(gameObject, "arrowBtn/right");
        }

        void OnStateBtnClick(GameObject go)
        {
            // Only Can_Active and Active do anything here; these are also the only states in which
            // the setter shows btn_state.
            switch (state)
            { 
                //请求激活
                //0 可激活
                case GuardState.Can_Active:
					// The player level must reach the guard's required level. Levels above 150 are
					// shown as two numbers, lvl/150 and lvl%150; for example, 310 gives 2 and 10.
					if( MeVo.instance.Level < guardVO.lvl){
						if( guardVO.lvl <= 150){
							MessageManager.ShowError(string.Format(LanguageManager.GetWord("GuardSpriteItem_300"),guardVO.lvl));
						}else{
							MessageManager.ShowError(string.Format(LanguageManager.GetWord("GuardSpriteItem_2000"),guardVO.lvl/150,guardVO.lvl%150));						
						}
						return;
					}
					// The prompt puts together the price and a currency word chosen by money_type
					// == 1, matching the icon picked in setVo. The activation request is sent only
					// from the confirm callback.
					ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("GuardSpriteItem_100") + guardVO.price.ToString() + (guardVO.money_type == 1? LanguageManager.GetWord("GuardSpriteItem_1800"):LanguageManager.GetWord("GuardSpriteItem_1900"))+LanguageManager.GetWord("GuardSpriteItem_200"), "guardActive", delegate(){
                        Singleton<GuardSpriteControl>.Instance.ReqActiveGuard((byte)guardVO.id);
                    });
                    break;
                //1 已激活
                case GuardState.Active:
                    //请求装备
                    Singleton<GuardSpriteControl>.Instance.ReqEquiptGuard((byte)guardVO.id);
                    break;
            }
        }

        /// <summary>
        /// Makes the entry visible and stores the row; the fight points and the model are computed
        /// from the state of activeList at this call.
        /// </summary>
        public void setVo(SysGuardVo vo)
        {
            gameObject.SetActive(true);
            guardVO = vo;
            lab_title.text = vo.name;
            lab_price.text = vo.price.ToString();
            // equiped_attr is parsed into [property, add type, value] and needs at least three
            // numbers. The value text is computed at the player's current level.
            int[] attr = StringUtils.GetStringToInt(vo.equiped_attr);
            string attrStr = VoUtils.GetRoleAttr(attr[0])+" +";
            attrStr += VoUtils.GetAttrValueStr((AttrAddType)attr[1], attr[2], MeVo.instance.Level,(PropertyConst)attr[0]);
            equiptAttrStr = attrStr;
            // Uses the same money_type == 1 test as the confirmation text, so the icon and the
            // currency word agree.
            spr_price.spriteName = guardVO.money_type == 1? "icon_ls_1":"icon_bz_1";
            CountFightPoint();
            LoadModel();
        }

        


        //计算未激活的时候战力
        void CountFightPoint()
        {
            ActiveFightPoint = 0;
            EquiptFightPoint = 0;
            // Keyed by property, so duplicate property rows add into one total.
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            int[][] attrStr = StringUtils.GetArrayStringToInt2(guardVO.attr);
            PGuard guard = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Find(delegate(PGuard kv)
            {
                return kv.id == guardVO.id;
            });
            // Level 1 uses the base values. From level 2, lvlup_attr is indexed from 0, so guard
            // level 3 reads lvlup_attr[1].
            if (guard != null && guard.lvl > 1)
            {
                // Only the first attribute row gets the level bonus, and the bonus is added to its
                // rate column.
                attrStr[0][2] +=(int) guardVO.lvlup_attr[guard.lvl - 2][2];
            }
            foreach (int[] attr in attrStr)
            {
                if (!dic.ContainsKey((PropertyConst)attr[0]))
                {
                    dic[(PropertyConst)attr[0]] = 0;
                }
                if (attr[1] != 0)
                {
                    dic[(PropertyConst)attr[0]] += attr[1];
                }
                if (attr[2] != 0)
                {
                    dic[(PropertyConst)attr[0]] += GoodsConst.ConverAttrByRate(MeVo.instance,(PropertyConst)attr[0],attr[2]);
                }
            }
            ActiveFightPoint = GoodsConst.CalcFightPoint(dic, false);
            // The same dictionary is reused, so it is cleared to keep the active totals out of the
            // equip total.
            dic.Clear();
            int[] equiptAttr = StringUtils.GetStringToInt(guardVO.equiped_attr);
            PropertyConst pro = (PropertyConst)equiptAttr[0];
            if (!dic.ContainsKey(pro))
            {
                dic[pro] = 0;
            }
            // The flat value wins: the rate is converted only when the flat part is 0, unlike the
            // active rows, which add both.
            if (equiptAttr[1] != 0)
            {
                dic[pro] += equiptAttr[1];
            }
            else if (equiptAttr[2] != 0)
            {
                dic[pro] += GoodsConst.ConverAttrByRate(MeVo.instance,pro,equiptAttr[2]);
            }
            EquiptFightPoint = GoodsConst.CalcFightPoint(dic, false);
        }

        /// <summary>
        /// Rebuilds the activation attribute text with the same level bonus as CountFightPoint.
        /// Values are colored green by default, or gray when gray is true. Each value closes its
        /// color with [-].
        /// </summary>
        void UpdateActiveLab(bool gray = false)
        {
            //显示已激活的属性
            int[][] attr = StringUtils.GetArrayStringToInt2(guardVO.attr);
            PGuard guard = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Find(delegate(PGuard kv)
            {
                return kv.id == guardVO.id;
            });
            if (guard != null && guard.lvl > 1)
            {
                attr[0][2] += (int)guardVO.lvlup_attr[guard.lvl - 2][2];
            }
            string attrText = string.Empty;
            string grayText = "[279800]";
            if (gray)
            {
                grayText = "[cccccc]";
            }
            foreach (int[] item in attr)
            {
                string content = VoUtils.GetRoleAttr(item[0]) + " +";
                // A newline goes before every row except the first, so the text has no trailing
                // blank line.
                if (!string.IsNullOrEmpty(attrText))
                {
                    attrText += "\n";
                }
                attrText += content + grayText + VoUtils.GetAttrValueStr((AttrAddType)item[1],item[2],MeVo.instance.Level,(PropertyConst)item[0]) + "[-]";
            }
            // In gray mode the whole text is also prefixed with the gray tag, so the attribute
            // names turn gray as well. In green mode only the values are colored.
            lab_activeAttr.text = gray ? grayText + attrText : attrText;
        }

        public void UpdateState()
        {
            // Nothing changes until guardInfo has been received; the entry keeps its previous
            // state.
            GuardInfoMsg_63_1 guardInfo = Singleton<GuardSpriteMode>.Instance.guardInfo;
            if (guardInfo == null)
            {
                return;
            }
            // Priority order: equipped, then found in activeList, then activatable, then blocked
            // by an inactive prerequisite. Each assignment runs the state setter and redraws the
            // entry.
            if (guardInfo.equippedId == this.guardVO.id)
            {
                //装备
                state = GuardState.Equipt;
            }
			else if (guardInfo.activeList.FindIndex(delegate(PGuard kv)
            {
                return kv.id == guardVO.id;
            }) != -1){
				//已激活
                state = GuardState.Active;
			}
			else if (guardVO.previous == 0 || guardInfo.activeList.FindIndex(delegate(PGuard kv)
                {
                    return kv.id == guardVO.previous;
                }) != -1)
            {
                //可激活
                state = GuardState.Can_Active;
            }
            else
            {
                //前置未激活
                state = GuardState.Prev_No_Active;
                
            }
        }

        //状态机
        public GuardState state
        {
            get
            {
                return _state;
            }
            set
            {
                // Every assignment, even of the same value, first hides the button and four labels
                // and then shows only what the case needs. lab_activeAttr is never hidden;
                // UpdateActiveLab rewrites it in every case.
                _state = value;
                btn_state.SetActive(false);
				NGUITools.SetActive(lab_active, false);
				NGUITools.SetActive(lab_price,false);
				NGUITools.SetActive(lab_desc,false);
				NGUITools.SetActive(lab_EquiptAttr,false);
                switch (_state)
                {
                    //1. 未激活
                    case GuardState.No_Active:
						//显示战斗描述文字描述
						NGUITools.SetActive(lab_desc, true);
						// The description quotes the name of the level row whose id equals the
						// guard's required level.
						SysLevelVo dataById = BaseDataMgr.instance.GetDataById<SysLevelVo>((uint)guardVO.lvl);
						lab_desc.text = LanguageManager.GetWord("GuardSpriteItem_400") + dataById.lvl_name + LanguageManager.GetWord("GuardSpriteItem_500");
                        //灰色属性
                        UpdateActiveLab(true);
                        break;
                    case GuardState.Prev_No_Active:
						//显示前置未激活文字
						NGUITools.SetActive(lab_desc, true);
						//显示待激活
						NGUITools.SetActive(lab_active, true);
						lab_active.text = ColorUtils.GetColorText("[ff0000]",LanguageManager.GetWord("GuardSpriteItem_1700"));
						// Loads the prerequisite guard's config so its name can appear in the
						// description.
						SysGuardVo pre = BaseDataMgr.instance.GetDataById<SysGuardVo>((uint)guardVO.previous);
                        lab_desc.text = ColorUtils.GetColorText("[8f602f]",LanguageManager.GetWord("GuardSpriteItem_600") + ColorUtils.GetColorText("[4e321e]",pre.name) + LanguageManager.GetWord("GuardSpriteItem_700"));
                        //灰色属性
                        UpdateActiveLab(true);
                        break;
                    case GuardState.Can_Active:
						//装备属性可以显示
						NGUITools.SetActive(lab_EquiptAttr,true);
						//价格显示
						NGUITools.SetActive(lab_price,true);
                        btn_state.SetActive(true);
						NGUITools.SetActive(lab_active, true);
						btn_state.label.text = LanguageManager.GetWord("GuardSpriteItem_800");
                        // The button is placed differently in Can_Active and in Active, where it
                        // shows a different caption.
                        btn_state.transform.localPosition = new Vector3(54.7f, -138.89f, 0);
						lab_active.text = ColorUtils.GetColorText("[279800]",LanguageManager.GetWord("GuardSpriteItem_900"));
						
						lab_EquiptAttr.text = ColorUtils.GetColorText("[8f602f]",LanguageManager.GetWord("GuardSpriteItem_1000")) + ColorUtils.GetColorText("[4e321e]",equiptAttrStr);
                        //灰色属性
                        UpdateActiveLab(true);
                        break;
                    case GuardState.Active:
						//装备属性可以显示
						NGUITools.SetActive(lab_EquiptAttr, true);
						//显示装备按钮
                        btn_state.SetActive(true);
						btn_state.label.text = LanguageManager.GetWord("GuardSpriteItem_1100");
                        btn_state.transform.localPosition = new Vector3(3.18f, -138.89f, 0);
                        lab_active.text = LanguageManager.GetWord("GuardSpriteItem_1200");
                        lab_EquiptAttr.text = ColorUtils.GetColorText("[8f602f]",LanguageManager.GetWord("GuardSpriteItem_1300")) + ColorUtils.GetColorText("[4e321e]",equiptAttrStr);
                        UpdateActiveLab(false);
                        break;
                    case GuardState.Equipt:
                        //装备属性可以显示
						NGUITools.SetActive(lab_EquiptAttr, true);
                        NGUITools.SetActive(lab_desc,true);
						lab_desc.text = ColorUtils.GetColorText("[1094e9]",LanguageManager.GetWord("GuardSpriteItem_1400"));
                        lab_active.text = LanguageManager.GetWord("GuardSpriteItem_1500");
                        lab_EquiptAttr.text = ColorUtils.GetColorText("[8f602f]",LanguageManager.GetWord("GuardSpriteItem_1600")) + ColorUtils.GetColorText("[4e321e]",equiptAttrStr);
                        UpdateActiveLab(false);
                        break;

                }
            }
        }
        /// <summary>
        /// Disposes any previous model first, so switching rows keeps only one display. The new
        /// display is configured in LoadModelComplete through ModelLoadCallBack.
        /// </summary>
        void LoadModel()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
            }
            GuardVo vo = new GuardVo();
            vo.guardID = (int)guardVO.id;
            vo.ModelLoadCallBack = LoadModelComplete;
            guardDisplay = DisplayCreater.CreateGuard( vo, false);
        }

        void LoadModelComplete(com.u3d.bases.display.BaseDisplay go)
        {
            // If the entry was destroyed or deactivated before the model arrived, the display is
            // disposed instead of attached.
            if(!this.gameObject || !this.gameObject.activeSelf){
               go.Dispose();
                return;
            }
            guardDisplay = go as GuardDisplay;
            // The spinner rotates the first child of the model root, not the root itself.
            modelSpin.target =guardDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;
            guardDisplay.GoBase.transform.parent = modelContianer.transform;
            guardDisplay.GoBase.transform.localPosition = new Vector3(0, 0, 0);
            // Scales all three axes uniformly by model_radio.
            guardDisplay.GoBase.transform.localScale = new Vector3((float)guardVO.model_radio, (float)guardVO.model_radio, (float)guardVO.model_radio);
            guardDisplay.effectControler.SetVisible(guardVO.effect == 1);
            NGUITools.SetLayer(guardDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            // Applies the visibility last recorded by setVisible, even if it changed while the
            // model was loading.
            guardDisplay.GoBase.SetActive(isVisible);
            guardDisplay.ChangeDire(3);
        }

        //获取当前镜头到自己的方位
        public float GetViewPort()
        {
            float viewPort = 0f;
            Camera camera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            if (camera == null)
            {
                return viewPort;
            }
            if (guardDisplay == null)
            {
                return viewPort;
            }
            if (guardDisplay.GoBase == null)
            {
                return viewPort;
            }
            viewPort = camera.WorldToViewportPoint(guardDisplay.GoBase.transform.position).x - 0.5f;
            return viewPort;
        }

        public void setVisible(bool val)
        {
            // Repeated calls with the same value are skipped. The stored value is applied now if
            // the model exists, otherwise when it loads.
            if (isVisible == val)
            {
                return;
            }
            isVisible = val;
            if (guardDisplay != null && guardDisplay.GoBase != null)
            {
                guardDisplay.GoBase.SetActive(isVisible);
            }


        }

        /// <summary>
        /// 获取当前的战力，未激活的话就是0 ， 激活了的话叠加战力
        /// </summary>
        /// <returns></returns>
        public ulong GetFightPoint()
        {
            ulong val = 0;

            // Activation is checked against the live activeList, but equipping uses the cached
            // state. Both amounts are the values cached by the last setVo; for example, an
            // equipped guard returns ActiveFightPoint plus EquiptFightPoint.
            if (Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.FindIndex(delegate(PGuard kv)
            {
                return kv.id == guardVO.id;
            }) != -1)
            {
                val += ActiveFightPoint;
            }
            if (state == GuardState.Equipt)
            {
                val += EquiptFightPoint;
            }
            return val;
        }

        public void Dispose()
        {
            // Clearing the reference makes a second Dispose call do nothing.
            if(guardDisplay != null){
                guardDisplay.Dispose();
                guardDisplay = null;
            }
        }
    }
}
