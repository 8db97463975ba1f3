/*
 * Shows one trump's magic progress and lets the player raise it by spending item 100293. OpenView
 * stores the trump id. SetTrumpInfo then finds the TrumpVo through TrumpOperationView, or creates
 * one from the id, and fills the header, the progress bar and the hp bonus text. The action button
 * checks the evolution stored in level and the bag count, then sends TrumpControl.SendUpMagic with
 * a flag telling whether to auto-buy. The follow and property buttons rely on TrumpMode's list and
 * on TrumpOperationView's shared tips object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PCustomDataType;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.vo;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.utils;
using com.game.manager;

namespace Com.Game.Module.Trump
{
    class TrumpMuHuaView : BaseView<TrumpMuHuaView>
    {
        /// <summary>
        /// Set by SetTrumpInfo: false when TrumpOperationView had no entry and the TrumpVo had to
        /// be created from petId.
        /// </summary>
        private bool curPetIsOwn = true;
        /// <summary>
        /// One-shot callback: OpenView invokes it after the widgets are filled, then clears it, so
        /// it runs for one opening only.
        /// </summary>
        public EventDelegate.Callback GuideAfterOpenPetInfoView;
        private Button btn_Praise;
        private Button btn_mohua;
        private Button btn_autoBuy;
        private UILabel txt_Praise;
        private UILabel ruleDes, toggleLabel, attrDes, usedNum;
        private UISlider slider;
        private GameObject effectGo;
        /// <summary>
        /// Toggled by the autobuy button, and mirrored by the visibility of the "autobuy/true"
        /// child.
        /// </summary>
        private bool isAutoBuy = false;
        /// <summary>
        /// Copy of the trump's evolution, written in setTrumpHeadInfo; moHuaBtnOnClick compares it
        /// with 10.
        /// </summary>
        private int level;
        public TrumpVo currentTrumpVo;
        private uint petId;
        private bool isMoHua = false;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        private bool IsOtherPet
        {
            get
            {
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

        /// <summary>
        /// Finds the widgets by child path and wires the two buttons. The rules text keeps its
        /// prefab value if config row 286 is missing.
        /// </summary>
        protected override void Init()
        {
            ruleDes = NGUITools.FindInChild<UILabel>(gameObject, "left/des");
            toggleLabel = NGUITools.FindInChild<UILabel>(gameObject, "right/stone/num");
            attrDes = NGUITools.FindInChild<UILabel>(gameObject, "right/attLabel");
            usedNum = NGUITools.FindInChild<UILabel>(gameObject, "right/used/num");
            slider = NGUITools.FindInChild<UISlider>(gameObject, "right/stone");
            btn_mohua = NGUITools.FindInChild<Button>(gameObject, "right/btn_trans");
            btn_mohua.onClick = moHuaBtnOnClick;
            btn_autoBuy = NGUITools.FindInChild<Button>(gameObject, "right/autobuy");
            btn_autoBuy.onClick = autoBuyClick;
            var icon =NGUITools.FindInChild<UISprite>(gameObject, "right/used/icon");
            icon.SetItemIcon(100293);
            var guideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(286);
            if (guideLimitVo!=null)
            {
                ruleDes.text = guideLimitVo.rules;
            }
        }

        /// <summary>
        /// petId is assigned before SetTrumpInfo reads it, and the guide callback runs only after
        /// the widgets hold data.
        /// </summary>
        public void OpenView(uint trumpId)
        {
            base.OpenView();
            petId = trumpId;
            SetTrumpInfo();
            if (GuideAfterOpenPetInfoView != null)
            {
                GuideAfterOpenPetInfoView();
                GuideAfterOpenPetInfoView = null;
            }
        }

        /// <summary>
        /// No data listeners are registered, so the view refreshes only when SetTrumpInfo or
        /// updateInfo is called.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        private void autoBuyClick(GameObject go)
        {
            isAutoBuy = !isAutoBuy;
            NGUITools.FindChild(gameObject, "right/autobuy/true").SetActive(isAutoBuy);
        }

        /// <summary>
        /// Branches in order. An evolution below 10 shows an alert. At 10 or more items, the
        /// request goes out without auto-buy. With fewer items, auto-buy on asks for confirmation
        /// and then sends with auto-buy true, while auto-buy off opens the item's source view.
        /// Because the first branch takes every level below 10, the last two branches only run at
        /// level 10 or more. Example: level 12, 6 items and auto-buy on open the confirm dialog.
        /// </summary>
        private void moHuaBtnOnClick(GameObject go)
        {
            int hun = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100293);
            if (level < 10)
            {
                ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("TrumpMuHuaView_200"),"OK", null, string.Empty);
            }
            else if(level >= 10 && hun >= 10)
            {
                TrumpControl.Instance.SendUpMagic(currentTrumpVo.pTrump.id, false);
            }
            else if (hun < 10 && isAutoBuy)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("TrumpMuHuaView_300"), "SELECT_ONE", () =>
                {
                    TrumpControl.Instance.SendUpMagic(currentTrumpVo.pTrump.id, true);
                }, string.Empty, null, string.Empty, null);
            }
            else if (hun < 10 && !isAutoBuy)
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100293);
            }
        }

        public void updateInfo(int magic)
        {
            // magic is stored in tenths: 500 becomes 50, shown as "50/100" on the label and 0.5 on
            // the slider.
            float magicPercent = magic / 10.0f;
            toggleLabel.text = magicPercent + "/100";
            slider.value = magicPercent / 100;

            var properties = currentTrumpVo.propertyDic.ToList();
            string att = string.Empty;
            // Only the hp entry produces text: one line for the hp value and one for the bonus
            // derived from it.
            foreach (KeyValuePair<PropertyConst, long> item in properties)
            {
                if (item.Key == PropertyConst.hp)
                {
                    att = att + setTextColor(LanguageManager.GetWord("TrumpMuHuaView_400"), item.Value.ToString()) + "\n";
                    // The bonus is 10% of hp scaled by progress; for example hp 20000 at magicPercent 50
                    // gives 20000 × 0.1 × 0.5 = 1000.
                    int count = (int)(item.Value * 0.1f * magicPercent / 100f);
                    att = att + setTextColor(LanguageManager.GetWord("TrumpMuHuaView_500"), count.ToString()) + "\n";
                }
            }
            attrDes.text = att;

            int itemCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100293);
            // Shows the bag count against 10; a count of zero or below is shown as "0/10".
            usedNum.text = itemCount > 0 ? itemCount+"/10" : "0/10";

        }

        /// <summary>
        /// The second null check covers the case where creating the TrumpVo from petId also returns
        /// null. setTrumpHeadInfo must run before updateInfo so level is current, and
        /// CheckBtnFollow needs currentTrumpVo already set.
        /// </summary>
        public void SetTrumpInfo()
        {

            currentTrumpVo = Singleton<TrumpOperationView>.Instance.getTrumpVo(petId);
            if (currentTrumpVo == null)
            {
                curPetIsOwn = false;
                currentTrumpVo = TrumpLogic.CreateTrumpVo(petId, 1, 0, 0);
            }
            else
            {
                curPetIsOwn = true;
            }
            if (currentTrumpVo == null)
            {
                return;
            }
            setTrumpHeadInfo(FindChild("left/topleft"), currentTrumpVo);
            CheckBtnFollow();
            updateInfo(currentTrumpVo.pTrump.magic);
        }

        /// <summary>
        /// Fills the widgets under parent. The pinzhi, dengji, jinhua, praise, follow and property
        /// widgets are optional and skipped when missing, but name, fightvalue and head must exist.
        /// It also stores evolution in level for moHuaBtnOnClick, and hides the follow button when
        /// TrumpOperationView reports IsOtherPet.
        /// </summary>
        public void setTrumpHeadInfo(GameObject parent, TrumpVo trumpVo)
        {
            PTrump ptrump = trumpVo.pTrump;
            SysTrumpVo sysTrumo = trumpVo.SysTrump;

            GameObject head = NGUITools.FindChild(parent, "head");
            NGUITools.FindInChild<UISprite>(parent, "icon").spriteName = UIUtils.GetAttTypeImageName(sysTrumo.type);
            var txt_name = NGUITools.FindInChild<UILabel>(parent, "name");
            var txt_pinzhi = NGUITools.FindInChild<UILabel>(parent, "pinzhi");
            var txt_dengji = NGUITools.FindInChild<UILabel>(parent, "dengji");
            var txt_jinhua = NGUITools.FindInChild<UILabel>(parent, "jinhua");
            var txt_fightvalue = NGUITools.FindInChild<UILabel>(parent, "fightvalue");
            var btn_follow = NGUITools.FindInChild<Button>(parent, "btn_follow");
            var btn_property = NGUITools.FindInChild<Button>(parent, "btn_property");
            this.txt_Praise = NGUITools.FindInChild<UILabel>(parent, "praise");

            level = ptrump.evolution;
            if (btn_follow != null)
            {
                btn_follow.SetActive(!IsOtherPet);
                btn_follow.onClick = onBtnFollowClick;
            }

            if (btn_property != null)
            {
                btn_property.onPress = OnBtnPropertyPress;
            }

            Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(head, trumpVo.trumpId, ItemType.Trump);

            NGUITools.FindInChild<UISprite>(head, ItemContainer.IC_COLOR_BORDER).spriteName = TrumpLogic.GetTrumpColorBorder(ptrump.quality);

            if (txt_Praise != null)
            {
                this.txt_Praise.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2400"), ptrump.praise.ToString());
            }
            txt_name.text = TrumpLogic.GetPetName(ptrump.quality, trumpVo.Name, true);

            txt_fightvalue.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2500"), StringUtils.formatFight(trumpVo.fight));

            if (txt_pinzhi != null)
            {
                txt_pinzhi.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2600"), TrumpLogic.GetPetQualityDesc(sysTrumo.title));
            }
            if (txt_dengji != null)
            {
                txt_dengji.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_100"), ptrump.level.ToString());
            }
            if (txt_jinhua != null)
            {
                txt_jinhua.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2700"), level.ToString());
            }
        }

        public string setTextColor(string title, string value)
        {
            return ColorUtils.SetTextColor(title, value);
        }

        /// <summary>
        /// Works only for trumps found in TrumpMode's list, so a TrumpVo created from an id does
        /// nothing here. If GetLingBaoVO finds an entry for the instance id, PetFollow(0) is sent;
        /// otherwise PetFollow is sent with that id.
        /// </summary>
        void onBtnFollowClick(GameObject go)
        {
            if (TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId) != null)
            {
                uint lbId = (uint)TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id;

                TrumpVo lingbao = MeVo.instance.GetLingBaoVO(lbId);
                if (lingbao != null)
                {
                    TrumpChoiceControl.Instance.PetFollow(0);
                }
                else
                {
                    TrumpChoiceControl.Instance.PetFollow((uint)TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id);
                }
            }

        }

        /// <summary>
        /// Sets the follow caption to TrumpListView_100 when the lingbao found for this instance id
        /// has the same trumpId, and to TrumpListView_200 otherwise. It returns quietly when the
        /// trump is not in TrumpMode or the button is missing.
        /// </summary>
        private void CheckBtnFollow()
        {
            if (currentTrumpVo != null && gameObject != null && TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId) != null)
            {

                uint lbId = (uint)TrumpMode.Instance.GetTrumpByTrumpId(currentTrumpVo.trumpId).Id;

                TrumpVo lingbao = MeVo.instance.GetLingBaoVO(lbId);

                Button btn_follow = NGUITools.FindInChild<Button>(FindChild("left/topleft"), "btn_follow");
                if (btn_follow == null)
                {
                    return;
                }
                if (lingbao != null && lingbao.trumpId == currentTrumpVo.trumpId)
                {
                    btn_follow.label.text = LanguageManager.GetWord("TrumpListView_100");
                }
                else
                {
                    btn_follow.label.text = LanguageManager.GetWord("TrumpListView_200");
                }
            }
        }

        /// <summary>
        /// Pressing fills and shows TrumpOperationView's shared tips object, and releasing hides
        /// it, so the tips are visible only while the button is held.
        /// </summary>
        void OnBtnPropertyPress(GameObject go, bool state)
        {
            if (state)
            {
                ShowPropertyTips(Singleton<TrumpOperationView>.Instance.propertyTipsGo);
            }
            else
            {
                Singleton<TrumpOperationView>.Instance.propertyTipsGo.SetActive(false);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            currentTrumpVo = null;
        }

        /// <summary>
        /// Sorts properties by enum value, then skips non-positive values, revenge, combo, and the
        /// hurt pair of the other attack type. mag hides hurt_p and hurt_add_p, and phy hides
        /// hurt_m and hurt_add_m. The first 12 kept lines go into txt1 and the rest into txt2, so
        /// 15 kept properties give 12 left and 3 right.
        /// </summary>
        private void ShowPropertyTips(GameObject go)
        {
            go.SetActive(true);
            UILabel txt1 = NGUITools.FindInChild<UILabel>(go, "window/txt1");
            UILabel txt2 = NGUITools.FindInChild<UILabel>(go, "window/txt2");
            List<KeyValuePair<PropertyConst, long>> properties = currentTrumpVo.propertyDic.ToList();
            properties.Sort((a, b) => { return (int)a.Key - (int)b.Key; });
            string leftColumnText = string.Empty;
            string rightColumnText = string.Empty;
            int count = 0;
            foreach (KeyValuePair<PropertyConst, long> item in properties)
            {
                if (item.Value <= 0)
                {
                    continue;
                }
                if (item.Key == PropertyConst.revenge || item.Key == PropertyConst.combo)
                {
                    continue;
                }
                if (currentTrumpVo.AttType == AttType.mag)
                {
                    if (item.Key == PropertyConst.hurt_p || item.Key == PropertyConst.hurt_add_p)
                    {
                        continue;
                    }
                }
                if (currentTrumpVo.AttType == AttType.phy)
                {
                    if (item.Key == PropertyConst.hurt_m || item.Key == PropertyConst.hurt_add_m)
                    {
                        continue;
                    }
                }
                if (count < 12)
                {
                    // Values are positive at this point, so the cast to ulong does not change
                    // them.
                    leftColumnText += VoUtils.RoleAttrFormat(item.Key, (ulong)item.Value, false, true, true, "：") + '\n';
                }
                else
                {
                    rightColumnText += VoUtils.RoleAttrFormat(item.Key, (ulong)item.Value, false, true, true, "：") + '\n';
                }
                count++;
            }
            txt1.text = leftColumnText;
            txt2.text = rightColumnText;
        }



        private void onClickParise(GameObject go)
        {
            if (currentTrumpVo != null)
            {
                ulong c2cId=0;
                if (currentTrumpVo.PlayerRoleId == 0)
                {
                    c2cId=MeVo.instance.Id;
                }
                else
                {
                    c2cId = currentTrumpVo.PlayerRoleId;
                }
                Singleton<Com.Game.Module.Chat.ChatControl>.Instance.ReqParise(c2cId, 2, currentTrumpVo.pTrump.id);
            }
        }
    }
}
