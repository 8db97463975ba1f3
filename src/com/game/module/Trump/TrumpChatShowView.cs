/*
 * Popup showing one trump. On open it shows the lingbao panel and hides the fabao panel, then
 * fills the labels from the trump, trumpModelVo and trumpVo fields. It starts loading the 3D model
 * through PetDisplay and fills five equipment slots and four skill slots. The model arrives later
 * through onTrumpModelLoadBack, which parents, rotates and scales it into the container. The
 * bottom show button toggles a property panel, and skill slots show tips while pressed.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Soul;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;
using com.game.manager;

namespace Com.Game.Module.Trump
{
    public class TrumpChatShowView : BaseView<TrumpChatShowView>
    {
        private UILabel trumpName;
        private UILabel trumpLvl;
        private UILabel trumpFighting;

        private UILabel lingbaoName;
        private UILabel lingbaoLvl;
        private UILabel lingbaoDesc;
        private UILabel lingbaoFighting;

        private UISprite trumpIcon;
        private UISprite lingbaoIcon;
        private UISprite itemIcon;
        private UISprite itemPzk;
        private GameObject property;
        private GameObject modelContainer;
        private GameObject zizhiTips;
        private GameObject lingbao;
        private GameObject fabao;
        private SpinWithMouse spin;
        private PCustomDataType.PTrump trump;
        private TrumpVo trumpModelVo;
        private SysTrumpVo trumpVo;

        /// <summary>
        /// Set while the property panel is open, so the next click on the show button closes it.
        /// </summary>
        private bool PisShow;
        /// <summary>
        /// The model currently on show. It is disposed before another load and in Destroy.
        /// </summary>
        private PetDisplay petDisplay;

        public TrumpChatShowView()
        {
        }
        public override string url
        {
            get { return "UI/Trump/TrumpChatTipsview.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        protected override void Init()
        {
            trumpLvl = FindInChild<UILabel>("fabao/centre/lvl/lvl_txt");
            trumpFighting = FindInChild<UILabel>("fabao/centre/fighting/fighting_txt");

            trumpIcon = FindInChild<UISprite>("fabao/top/icon");
            trumpName = FindInChild<UILabel>("fabao/top/name");
            itemIcon = FindInChild<UISprite>("fabao/head/icon");
            itemPzk = FindInChild<UISprite>("fabao/head/pzk");


            lingbaoIcon = FindInChild<UISprite>("lingbao/top/icon");
            lingbaoName = FindInChild<UILabel>("lingbao/top/name");
            lingbaoDesc = FindInChild<UILabel>("lingbao/top/desc");
            lingbaoLvl = FindInChild<UILabel>("lingbao/centre/lvl/lvl_txt");
            lingbaoFighting = FindInChild<UILabel>("lingbao/centre/fighting/fighting_txt");

            zizhiTips = FindChild("zizhiTips");
            property = FindChild("property");
            // The property panel starts hidden and is opened by the bottom show button.
            property.SetActive(false);

            spin = FindInChild<SpinWithMouse>("lingbao/show/modelbg");
            modelContainer = FindChild("lingbao/show/modelContianer");
            lingbao = FindChild("lingbao");
            fabao = FindChild("fabao");
            FindInChild<Button>("fabao/btn_close").onClick = obj => { clg(); };
            FindInChild<Button>("lingbao/btn_close").onClick = obj => { clg(); };

            FindInChild<Button>("bottom/btn_show").onClick = ShowProperty;

            var tipsTalentskill = FindChild("tipstalent");
            
            // The tips object and its children are put on the TopUI layer.
            TrumpSkillTips.Instance.init(tipsTalentskill);

            NGUITools.SetLayer(tipsTalentskill, LayerMask.NameToLayer("TopUI"));

        }

        protected override void HandleAfterOpenView()
        {
            // These three steps fill the parts of the popup separately, and the model appears only
            // when its load callback fires.
            ShowTrumpAndLingbao();
            showEquip();
            showPetSkill();
        }

        private void ShowTrumpAndLingbao()
        {
            // Only the lingbao panel is used here, since ShowTrumpMsg, which fills fabao, is not
            // called on open.
            lingbao.SetActive(true);
            fabao.SetActive(false);

            ShowLingbao();

            loadTrumpModel(trumpModelVo);
        }

        private void ShowTrumpMsg()
        {

            trumpLvl.text = trump.level.ToString();
            trumpFighting.text = trump.fightPoint.ToString();
            trumpIcon.spriteName = UIUtils.GetAttTypeImageName(trumpVo.type);
            trumpName.text =
                TrumpLogic.GetPetName((int)trumpModelVo.pTrump.quality, trumpModelVo.Name, true);
            itemIcon.SetItemIcon((uint)trumpVo.icon);
            itemPzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            itemPzk.spriteName = TrumpLogic.GetTrumpColorBorder(trumpModelVo.pTrump.quality);
            // The test i <= 0 is false for i from 1 to 7, so all seven star objects are turned
            // off.
            for (int i = 1; i <= 7; i++)
            {
                FindChild("fabao/top/stars/" + i).SetActive(i <= 0);
            }
        }

        private void ShowLingbao()
        {
            lingbaoLvl.text = trump.level.ToString();
            lingbaoFighting.text = trump.fightPoint.ToString();
            lingbaoIcon.spriteName = UIUtils.GetAttTypeImageName(trumpVo.type);
            lingbaoName.text =
                TrumpLogic.GetPetName((int)trumpModelVo.pTrump.quality, trumpModelVo.Name, true);
            lingbaoDesc.text = TrumpLogic.GetPetTypeDesc(trumpVo.type);

            for (int i = 1; i <= 7; i++)
            {
                FindChild("lingbao/top/stars/" + i).SetActive(i <= 0);
            }
        }

        private void ShowProperty(GameObject obj)
        {
            if (PisShow)
            {
                property.SetActive(false);
                PisShow = false;
                return;
            }
            // A new property view is built every time the panel is opened.
            var view = new TrumpPropertyView();
            view.initView(property, zizhiTips);
            view.SetPetProperty(trumpModelVo);
            property.SetActive(true);
            PisShow = true;
        }
        private void showEquip()
        {
            // The array holds five zeros, so every slot takes the else branch and shows its empty
            // label.
            var zhuanbei = new uint[5];   //默认五个装备的位置

            for (var i = 0; i < zhuanbei.Length; i++)
            {
                var equipobj = FindChild("bottom/zhuanbei/" + (i + 1));
                var itemcontianer = NGUITools.AddMissingComponent<ItemContainer>(equipobj).initContainer();
                var label = NGUITools.FindInChild<UILabel>(equipobj, "Label");
                if (zhuanbei[i] > 0)
                {
                    itemcontianer.setGoods(zhuanbei[i], 0, true);
                    itemcontianer.updateGoodsSprite();
                    NGUITools.SetActive(label, false);
                }
                else
                {
                    itemcontianer.Clear();
                    NGUITools.SetActive(label, true);
                }
            }
        }

        private void showPetSkill()
        {
            var skilllist = new List<GameObject>();
            for (var i = 1; i <= 4; i++)
            {
                skilllist.Add(FindChild("bottom/jineng/" + i));
                // The handler reads the trumpModelVo field when pressed, not when it was hooked
                // up.
                FindInChild<Button>("bottom/jineng/" + i).onPress =
                    (go, value) => { onPetSkillPress(go, value, trumpModelVo); };
            }

            UISprite skillicon;

            var skillListvo = trumpModelVo.normalSkillList;
            for (var i = 0; i < skilllist.Count; i++)
            {
                skillicon = NGUITools.FindInChild<UISprite>(skilllist[i], "icon");
                var label = NGUITools.FindInChild<UILabel>(skilllist[i], "Label");
                // Slot 1 always shows the talent skill. Slots 2 to 4 show normalSkillList[i - 1]
                // when that entry exists and is open, and otherwise show a blank icon with its
                // label.
                if (i == 0)
                {
                    var skillbasevo = BaseDataMgr.instance.GetSysSkillBaseVo(trumpModelVo.talentSkill);
                    skillicon.SetItemIcon((uint)skillbasevo.icon);
                    NGUITools.SetActive(label, false);
                }
                else if (i <= skillListvo.Count && skillListvo[i - 1].isOpen)
                {
                    skillicon.SetItemIcon((uint)skillListvo[i - 1].skillInfo.icon);
                    NGUITools.SetActive(label, false);
                }
                else
                {
                    skillicon.spriteName = string.Empty;
                    NGUITools.SetActive(label, true);
                }
            }
        }

        private void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (value)
            {
                // Slot names are 1-based. Slot "3" gives index 2, which shows normalSkillList[1]
                // at x = -60 + 2 * 45 = 30, while slot "1" shows the talent tips at x = -60.
                var index = int.Parse(go.name) - 1;
                if (index >= 1)
                {
                    if (trumpModelVo.normalSkillList[index - 1].isOpen)
                        TrumpSkillTips.Instance.ShowNormalSkillTips(
                            trumpModelVo.normalSkillList[index - 1], index, -60 + index * 45, -100);
                }
                else
                {
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60 + index * 55,
                            -100);
                }
            }
            else
            {
                // Releasing the press closes the tips.
                TrumpSkillTips.Instance.CloseView();
            }
        }
        /***********************模型展示**********************************/
        private void loadTrumpModel(TrumpVo trumpModelVo)
        {
            // Any earlier model is disposed so only one is on show.
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            // The callback is set on the vo before creation, so the loaded display comes back
            // here.
            trumpModelVo.ModelLoadCallBack = onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
        }

        void onTrumpModelLoadBack(BaseDisplay go)
        {
            // A display that arrives while one is already held is ignored.
            if (petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }

        private void setModel()
        {
            // Dragging turns the model's first child, at speed 3.
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3;
            var trumpVo = (TrumpVo)petDisplay.GetVo();

            // The final scale is model_radio times this factor, so 1.5 and 2 give a uniform 3.
            var scaleValue = TrumpView.ModelDisplayScale(trumpVo.trumpId);

            petDisplay.GoBase.transform.parent = modelContainer.transform;
            petDisplay.GoBase.transform.localPosition = Vector3.zero;

            // The yaw comes from show_angle.
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trumpVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpVo.SysTrump.model_radio * scaleValue, trumpVo.SysTrump.model_radio * scaleValue, trumpVo.SysTrump.model_radio * scaleValue);
            // The whole model is moved to the Mode layer, and its box collider is turned off.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }
        
        public override void Destroy()
        {
            // The model is disposed when the view is destroyed.
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }

        private void clg()
        {
            CloseView();
        }
    }
}
