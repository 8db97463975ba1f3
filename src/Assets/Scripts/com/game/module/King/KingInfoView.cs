/*
 * Shows the current king's profile inside a host panel. When opened it reads the king data held by
 * the KingMode singleton and either shows the profile halves or an empty placeholder. With a king
 * present, it attaches the shared equipment list under its own transform and fills the attribute,
 * guild and avatar widgets from the king's PlayerVo. Three buttons reveal tooltip panels only
 * while held down; each tooltip is rebuilt from config tables on every press, coloring bonuses as
 * reached or not by comparing the king's reborn levels, charm or intimacy with their thresholds. A
 * rank button overlays the king ranking view, and closing this view also closes the equipment
 * list.
 */
using UnityEngine;
using com.game.module.main;
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Assets.Scripts.com.game.module.Love;

namespace Assets.Scripts.com.game.module.King
{
    public class KingInfoView : global::com.game.module.test.BaseView<KingInfoView>
    {
        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        private GameObject leftObj;
        private GameObject rightObj;
        private GameObject noneObj;

        private GameObject rankObj;
        private Button btnCloseRank;
        private Button btnRank;

        private UILabel lab_attr1;
        private UILabel lab_attr2;

        private UILabel lab_element_1;
        private UILabel lab_element_2;
        private UILabel lab_element_3;
        private UILabel lab_fml;

        private Button btn_flower;
        private GameObject flowerTips;
        private UILabel txtFlowerAttrList, txtFlowerAttrTotal, txtFlowerCharm;

        private Button btn_love;
        private GameObject loveTips;
        private UILabel txtLoverName, txtLoveAttrTotal, txtIntimate, txtLoveAttrList;

        private Button btn_reborn;
        private GameObject rebornTips;
        private UILabel txtRebornProName, txtRebornAttrTotal, txtRebornAttrList;

        private HeadSpriteIcon avatarImg;
        private float lastCheck;
        /// <summary>
        /// Caches each widget by its child path and wires the buttons; renaming a child in the
        /// prefab breaks the matching lookup. The rank overlay and all three tooltips start hidden,
        /// so they appear only through the click and press handlers.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("left/help").onPress = delegate(GameObject go, bool state) { global::com.game.Public.Rules.RulesView.instance.ShowWindow(254, null); };

            leftObj = FindChild("left");
            rightObj = FindChild("right");
            noneObj = FindChild("none");
            rankObj = FindChild("rank");

            btnRank = FindInChild<Button>("left/btn_rank");
            btnCloseRank = FindInChild<Button>("rank/btn_close");

            btnRank.onClick = RankOnClick;
            btnCloseRank.onClick = CloseRankOnClick;

            rankObj.SetActive(false);

            lab_attr1 = FindInChild<UILabel>("right/baseAttr/1");
            lab_attr2 = FindInChild<UILabel>("right/baseAttr/2");
            lab_fml = FindInChild<UILabel>("right/fml");

            lab_element_1 = FindInChild<UILabel>("right/elementAttr/1");
            lab_element_2 = FindInChild<UILabel>("right/elementAttr/2");
            lab_element_3 = FindInChild<UILabel>("right/elementAttr/3");

            FindInChild<Button>("right/showDescViewBtn").onClick = global::com.game.module.test.Singleton<RoleControl>.Instance.OpenDescView;
            FindInChild<Button>("right/showFiveViewBtn").onClick = global::com.game.module.test.Singleton<RoleControl>.Instance.OpenFivePropView;


            btn_reborn = FindInChild<Button>("right/reborn");
            rebornTips = FindChild("right/rebornTips");
            txtRebornAttrList = FindInChild<UILabel>("right/rebornTips/txt/attrList");
            txtRebornAttrTotal = FindInChild<UILabel>("right/rebornTips/txt/totalAttr");
            txtRebornAttrTotal.color = global::com.game.consts.ColorConst.YELLOW_COLOR;
            txtRebornProName = FindInChild<UILabel>("right/rebornTips/txt/curCharm");
            rebornTips.SetActive(false);

            btn_flower = FindInChild<Button>("right/flower");
            flowerTips = FindChild("right/flowerTips");
            txtFlowerAttrList = FindInChild<UILabel>("right/flowerTips/txt/attrList");
            txtFlowerAttrTotal = FindInChild<UILabel>("right/flowerTips/txt/totalAttr");
            txtFlowerCharm = FindInChild<UILabel>("right/flowerTips/txt/curCharm");
            flowerTips.SetActive(false);

            btn_love = FindInChild<Button>("right/love");
            loveTips = FindChild("right/loveTips");
            txtLoverName = FindInChild<UILabel>("right/loveTips/txt/loverName");
            txtLoveAttrTotal = FindInChild<UILabel>("right/loveTips/txt/totalAttr");
            txtIntimate = FindInChild<UILabel>("right/loveTips/txt/loveValue");
            txtLoveAttrList = FindInChild<UILabel>("right/loveTips/txt/attrList");
            loveTips.SetActive(false);

            btn_reborn.onPress = onRebornPress;
            btn_flower.onPress = onFlowerPress;
            btn_love.onPress = onLovePress;

            // AddMissingComponent reuses a HeadSpriteIcon already on the avatar object or adds
            // one, so a repeated Init does not stack components.
            avatarImg = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("right/RoleAvatarImg"));
            avatarImg.gameObject.SetActive(true);
        }

        /// <summary>
        /// The container is activated before KingRankView opens, and it is passed as that view's
        /// parent together with InfoViewMode.
        /// </summary>
        void RankOnClick(GameObject go)
        {
            rankObj.SetActive(true);
            global::com.game.module.test.Singleton<KingRankView>.Instance.OpenView(rankObj, KingRankView.OpenMode.InfoViewMode);
        }

        /// <summary>
        /// Reverses RankOnClick by hiding the container and closing the singleton ranking view, so
        /// that view is not left open behind a hidden parent.
        /// </summary>
        void CloseRankOnClick(GameObject go)
        {
            rankObj.SetActive(false);
            global::com.game.module.test.Singleton<KingRankView>.Instance.CloseView();
        }

        /// <summary>
        /// The profile is rebuilt on every open, so it reflects whatever KingMode holds at that
        /// moment. Later KingMode changes do not reach this view, because DataUpdated and both
        /// handler-registration methods are empty.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            ShowKingInfo();
        }

        /// <summary>
        /// With no king (KingInfo null) only the placeholder is shown and the method returns early,
        /// so ShowPropInfo never runs with a null KingInfo from this path.
        /// </summary>
        void ShowKingInfo()
        {
            if (global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo != null)
            {
                leftObj.SetActive(true);
                rightObj.SetActive(true);
                noneObj.SetActive(false);
            }
            else
            {
                leftObj.SetActive(false);
                rightObj.SetActive(false);
                noneObj.SetActive(true);
                return;
            }

            //装备
            if (gameObject != null && gameObject.activeInHierarchy)
            {
                global::com.game.module.test.Singleton<EquipList>.Instance.setParent(transform, EquipList.OpenMode.KingMode);
                global::com.game.module.test.ViewManager.UnRegister(global::com.game.module.test.Singleton<EquipList>.Instance);
                global::com.game.module.test.Singleton<EquipList>.Instance.OpenView();
            }

            ShowPropInfo();
        }

        void ShowPropInfo()
        {
            // An empty guild name shows the localized no-guild word instead of a blank label.
            if (global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.guildName == string.Empty)
                lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
            else
                lab_fml.text = global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.guildName;

            // isPhy selects which attack range appears (physical min-max or magic min-max) and
            // which pair of hurt properties is shown; every other line is the same for both attack
            // types. Each label line is one property formatted by MeVoAttrFormat and joined with
            // newlines, so the order of these concatenations is the order on screen.
            bool isPhy = global::com.game.module.test.Singleton<KingMode>.Instance.KingVo.AttType == com.game.consts.AttType.phy;
            //基础属性1
            lab_attr1.text =
 MeVoAttrFormat(com.game.consts.PropertyConst.hp) + "\n" +
 (isPhy ? ColorUtils.SetTextColor(LanguageManager.GetWord("RolePropView.wugongji"), "：" + global::com.game.module.test.Singleton<KingMode>.Instance.KingVo.AttPMin + "-" + global::com.game.module.test.Singleton<KingMode>.Instance.KingVo.AttPMax) : ColorUtils.SetTextColor(LanguageManager.GetWord("RolePropView.mogongji"), "：" + global::com.game.module.test.Singleton<KingMode>.Instance.KingVo.AttMMin + "-" + global::com.game.module.test.Singleton<KingMode>.Instance.KingVo.AttMMax)) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.def_p) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.hit) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.crit) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.hurt_re_p) + "\n" +
 (isPhy ? MeVoAttrFormat(com.game.consts.PropertyConst.hurt_p) : MeVoAttrFormat(com.game.consts.PropertyConst.hurt_m)) + "\n" +
 (isPhy ? MeVoAttrFormat(com.game.consts.PropertyConst.hurt_add_p) : MeVoAttrFormat(com.game.consts.PropertyConst.hurt_add_m));

            //基础属性2
            lab_attr2.text =
 MeVoAttrFormat(com.game.consts.PropertyConst.mp) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.luck) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.def_m) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.dodge) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.flex) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.hurt_re_m) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.hurt_final);
            //元素属性
            lab_element_1.text = MeVoAttrFormat(com.game.consts.PropertyConst.ratio_fire_wall) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.ratio_thunder) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.ratio_ice_frost);

            //元素属性
            lab_element_2.text = MeVoAttrFormat(com.game.consts.PropertyConst.hurt_fire_wall) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.hurt_thunder) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.hurt_ice_frost);

            //元素属性
            lab_element_3.text = MeVoAttrFormat(com.game.consts.PropertyConst.def_fire_wall) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.def_thunder) + "\n" +
 MeVoAttrFormat(com.game.consts.PropertyConst.def_ice_frost);

            // The avatar is drawn from the king's role id, job and custom icon rather than the
            // local player's.
            avatarImg.SetInfo(global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.id, global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.job, global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.customIcon, false);
        }

        /// <summary>
        /// The tooltip follows the press state: it is visible while the button is held and hidden
        /// on release. Its contents are rebuilt only when it opens.
        /// </summary>
        private void onRebornPress(GameObject go, bool state)
        {
            rebornTips.SetActive(state);
            if (state)
            {
                showRebornTips();
            }
        }

        /// <summary>
        /// Builds two texts from the reborn target table: the tiers already reached, and the next
        /// tiers still to reach.
        /// </summary>
        private void showRebornTips()
        {
            // NGUITools.SetLayer moves the tooltip and all of its children to the TopUI layer each
            // time it is shown.
            NGUITools.SetLayer(rebornTips, LayerMask.NameToLayer("TopUI"));
            List<SysEquipTransTarget> configs = BaseDataMgr.instance.GetDataListByType<SysEquipTransTarget>();
            string rebornproName = string.Empty;
            uint curReborn = 0;
            int curCount = 0;
            bool eol = false;
            string endStr = string.Empty;
            List<uint> listReborn = global::com.game.module.test.Singleton<global::game.module.Alchemy.Reborn.RebornMode>.Instance.getRebornAllLIst(global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.goodsList);
            // The levels count only when exactly eight values come back; the minimum after sorting
            // is the tier all eight have reached. Every table entry with an id at or below that
            // minimum is listed as reached, two per line, using a four-space separator after the
            // first and a newline after the second. Example: levels 3,5,3,4,6,3,7,3 give a minimum
            // of 3, so targets with ids up to 3 are listed.
            if (listReborn.Count == 8)
            {
                listReborn.Sort();
                curReborn = listReborn[0];

                foreach (SysEquipTransTarget vo in configs)
                {
                    if (vo.id <= curReborn)
                    {
                        endStr = eol ? "\n" : "    ";
                        rebornproName = rebornproName + string.Format("[279800]{0}[-]", VoUtils.RoleAttrFormat((com.game.consts.PropertyConst)(int)vo.att[0], (ulong)vo.att[1], false, true, false, "："), vo.id) + endStr;
                        eol = !eol;
                    }
                }
            }
            // Counts the values above the reached tier. In the example, four of the eight values
            // (5, 4, 6, 7) exceed 3, giving curCount 4. With any count other than eight, curReborn
            // stays 0, so every nonzero value is counted.
            foreach (var reborn in listReborn)
            {
                if (reborn > curReborn)
                    curCount++;
            }
            txtRebornProName.text = rebornproName == string.Empty ? "无加成" : rebornproName;

            rebornproName = string.Empty;
            bool first = false;
            // Lists at most ten unreached targets (id above curReborn) in grey. Only the first one
            // gets the " (curCount/8)" progress suffix, because first flips to true after it is
            // written. In the example, that is the first target above 3, shown with (4/8).
            int count = 10;
            foreach (SysEquipTransTarget vo in configs)
            {
                if (curReborn < vo.id)
                {
                    rebornproName = rebornproName + string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("RoleView_1900"), VoUtils.RoleAttrFormat((com.game.consts.PropertyConst)(int)vo.att[0], (ulong)vo.att[1], false, true, false, "：+"), vo.id, first ? string.Empty : " (" + curCount + "/8)")) + "\n";
                    count--;
                    first = true;
                    if (count <= 0)
                        break;
                }
            }
            txtRebornAttrList.text = rebornproName;
        }

        /// <summary>
        /// Same press-to-show pattern as onRebornPress, using the king's charm.
        /// </summary>
        private void onFlowerPress(GameObject go, bool state)
        {
            flowerTips.SetActive(state);

            if (state)
            {
                showFlowerTips(global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.charm);
            }
        }

        /// <summary>
        /// Walks the flower target table in the dictionary's enumeration order. Each att string is
        /// parsed into ints, with index 0 passed to GetRoleAttr and index 1 as the value. Entries
        /// whose charm threshold is reached use the reached format; the others use the unreached
        /// format, which also shows the required charm. lastFlower ends as the last reached entry
        /// in that order, and its att_sum drives the total line. When no entry is reached, the
        /// total shows the no-bonus word instead.
        /// </summary>
        private void showFlowerTips(ulong curCharm)
        {
            NGUITools.SetLayer(flowerTips, LayerMask.NameToLayer("TopUI"));

            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();

            SysFlowerTargetVo lastFlower = null;
            string attrList = string.Empty;
            int[] att;


            foreach (SysFlowerTargetVo flower in dic.Values)
            {
                if (curCharm >= (ulong)flower.charm)
                    lastFlower = flower;

                att = StringUtils.GetStringToInt(flower.att);
                if (curCharm >= (ulong)flower.charm)
                {
                    attrList = attrList + string.Format("[279800]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_100"), VoUtils.GetRoleAttr(att[0]), att[1]));
                }
                else
                {
                    attrList = attrList + string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_200"), VoUtils.GetRoleAttr(att[0]), att[1], flower.charm));
                }
            }

            txtFlowerAttrList.text = attrList;

            txtFlowerCharm.text = LanguageManager.GetWord("EquipList_300") + string.Format("[279800]{0}[-]", curCharm);

            if (lastFlower == null)
            {
                attrList = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("EquipList_400"));
            }
            else
            {
                att = StringUtils.GetStringToInt(lastFlower.att_sum);
                attrList = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_500"), VoUtils.GetRoleAttr(att[0]), att[1]));
            }
            txtFlowerAttrTotal.text = attrList;
        }

        /// <summary>
        /// Same press-to-show pattern, but here the layer change is made directly before
        /// updateLoveTips rebuilds the text.
        /// </summary>
        private void onLovePress(GameObject go, bool state)
        {
            loveTips.SetActive(state);

            if (state)
            {
                NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
                updateLoveTips();
            }
        }

        /// <summary>
        /// Mirrors showFlowerTips, with intimacy in place of charm. An empty or null loveName is
        /// treated as unmarried: the lover line keeps the default word and curIntimate stays 0, so
        /// only targets with an intimacy requirement of 0 count as reached. When married, the
        /// colored name is followed by a word and the title LoveMode returns for the numeric
        /// loveState.
        /// </summary>
        private void updateLoveTips()
        {
            bool isMarried = !string.IsNullOrEmpty(global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.loveName);
            string loverName = LanguageManager.GetWord("RoleView_600");
            uint curIntimate = 0;
            if (isMarried)
            {
                loverName = ColorUtils.GetColorText("[da08f3]", global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.loveName) + LanguageManager.GetWord("RoleView_700") + global::com.game.module.test.Singleton<LoveMode>.Instance.GetLoveCallName((LoveState)global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.loveState);
                curIntimate = global::com.game.module.test.Singleton<KingMode>.Instance.KingInfo.role.loveIntimate;
            }

            txtLoverName.text = loverName;

            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            SysIntimateTargetVo lastVo = null;
            string attrList = string.Empty;
            int[] att;
            foreach (SysIntimateTargetVo vo in dic.Values)
            {
                att = StringUtils.GetStringToInt(vo.att);
                if (curIntimate >= vo.intimate)
                {
                    lastVo = vo;
                    attrList = attrList + ColorUtils.GetColorText("[279800]", string.Format(LanguageManager.GetWord("RoleView_800"), VoUtils.GetRoleAttr(att[0]), att[1]));

                }
                else
                {
                    attrList = attrList + ColorUtils.GetColorText("[7c7c7c]", string.Format(LanguageManager.GetWord("RoleView_900"), VoUtils.GetRoleAttr(att[0]), att[1], vo.intimate));
                }
            }

            txtLoveAttrList.text = attrList;

            txtIntimate.text = string.Format(LanguageManager.GetWord("RoleView_1000"), ColorUtils.GetColorText("[279800]", curIntimate.ToString()));

            string attrTotal;
            if (lastVo == null)
            {
                attrTotal = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1100"));
            }
            else
            {
                att = StringUtils.GetStringToInt(lastVo.att_sum);
                attrTotal = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1200")), VoUtils.GetRoleAttr(att[0]), att[1]);
            }

            txtLoveAttrTotal.text = attrTotal;
        }

        /// <summary>
        /// Reads KingMode's KingVo, so every attribute line reflects the king's stats; KingVo must
        /// already have been built by UpdateKingInfo.
        /// </summary>
        private string MeVoAttrFormat(com.game.consts.PropertyConst type)
        {
            return VoUtils.RoleAttrFormat(global::com.game.module.test.Singleton<KingMode>.Instance.KingVo, type);
        }

        /// <summary>
        /// Closes the equipment list opened in ShowKingInfo; it is called even when the list was
        /// never opened because there was no king.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            global::com.game.module.test.Singleton<EquipList>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {

        }

        public override void DataUpdated(object sender = null, int code = 0)
        {
        }

        public override void Update()
        {
            if (Time.time - lastCheck < 10) lastCheck = Time.time;
        }
    }
}
