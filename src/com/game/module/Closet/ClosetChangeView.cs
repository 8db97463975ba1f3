/*
 * Drives the wardrobe change panel: a rotatable model of the player's character, slots for the
 * worn weapon, fashion and wing items, and a tips area with one operate button for the item
 * selected in ClosetView. OnRegiest subscribes to ClosetMode updates, builds the model and fills
 * the slots. OnWardrobeSelect fills the tips and sets the button caption, and onOperateClick later
 * compares that caption text to decide which request to send. Slot GameObjects are renamed to the
 * id they show, so the shared slot click handler can read the id back from the name.
 */
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using com.game.Public.Confirm;
using UnityEngine;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Closet
{
    class ClosetChangeView : SimpleView
    {
        private SpinWithMouse modelSpin;
        public RoleDisplay RoleModel;
        private GameObject modelContianer;
        private GameObject wingItemGo;
        private GameObject weaponItemGo;
        private GameObject fashionItemGo;
        private GameObject tipsGo;
        private Button btnOperate;
        /// <summary>
        /// The caption doubles as the button's state: 0 or 1 for an owned, unexpired item (by its
        /// isEquip flag), 2 when it can be activated, 3 or 4 when expired without or with the
        /// activation goods in the bag, 5 otherwise.
        /// </summary>
        private string[] btnOperateLable = new string[] {LanguageManager.GetWord("ClosetChangeView_700"),
                                                         LanguageManager.GetWord("ClosetChangeView_800"),
                                                         LanguageManager.GetWord("ClosetChangeView_900"),
                                                         LanguageManager.GetWord("ClosetChangeView_1000"),
                                                         LanguageManager.GetWord("ClosetChangeView_1100"),
                                                         LanguageManager.GetWord("ClosetChangeView_1200")};

        protected override void Init()
        {
            // The suit button is hidden at start, though it keeps a handler that opens
            // ClosetSuitView.
            FindInChild<Button>("btn_taozhuang").SetActive(false);
            FindInChild<Button>("btn_taozhuang").onClick = delegate(GameObject e)
           {
               Singleton<ClosetSuitView>.Instance.OpenView();
           };

            FindInChild<Button>("btn_property").onClick = delegate(GameObject e)
            {
                Singleton<ClosetPropertyTips>.Instance.OpenView();
            };
            modelContianer = FindChild("modelContianer");
            modelSpin = FindInChild<SpinWithMouse>("modelContianer");
            weaponItemGo = FindChild("equipts/1");
            // The weapon slot is hidden here, yet showEquiped still fills it and renames it.
            weaponItemGo.SetActive(false);

            fashionItemGo = FindChild("equipts/2");
            wingItemGo = FindChild("equipts/3");
            
            NGUITools.FindInChild<UILabel>(wingItemGo, "pos").text = GoodsConst.GetEquipPosName(12);
            NGUITools.FindInChild<UILabel>(weaponItemGo, "pos").text = GoodsConst.GetEquipPosName(10);
            NGUITools.FindInChild<UILabel>(fashionItemGo, "pos").text = GoodsConst.GetEquipPosName(11);

            // One handler serves all three slots: it parses the clicked slot's name, and only an
            // id above 0 changes ClosetView's selection, so slots named "0" by showEquiped ignore
            // clicks. Before showEquiped renames them, the slots keep the names 1, 2 and 3 from
            // their paths.
            weaponItemGo.GetComponent<Button>().onClick = fashionItemGo.GetComponent<Button>().onClick = wingItemGo.GetComponent<Button>().onClick = delegate (GameObject e)
                {
                    uint id = uint.Parse(e.name);

                    if (id > 0)
                    {
                        Singleton<ClosetView>.Instance.SetCurSelectId(id);
                    }
                };

            // The tips area stays hidden until OnWardrobeSelect finds config for a selected id.
            tipsGo = FindChild("bottom");
            tipsGo.SetActive(false);

            btnOperate = FindInChild<Button>("bottom/btn");
            btnOperate.onClick = onOperateClick;
        }

        protected override void OnRegiest()
        {
            // Paired with the unsubscribe in OnRemove; the model is requested before the slots are
            // filled.
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
            loadRoleMode();
            showEquiped();
        }

        protected override void OnRemove()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdated(object sender, int code)
        {
            // Reacts only to UPDATE_1 and UPDATE_2 raised by ClosetMode itself, refreshing the
            // slots and re-running the selection so the caption matches the new owned state.
            if (sender == Singleton<ClosetMode>.Instance && (code == Singleton<ClosetMode>.Instance.UPDATE_2 || code == Singleton<ClosetMode>.Instance.UPDATE_1))
            {
                showEquiped();
                OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
            }   
        }

        private void showEquiped()
        {
            // The wing slot shows the wing only when IsWardrobe accepts its id; otherwise it gets
            // the empty icon and the name "0", so clicks on it are ignored.
            if (GoodsConst.IsWardrobe(MeVo.instance.WingId))
            {
                Singleton<ItemManager>.Instance.InitItem(wingItemGo, MeVo.instance.WingId <= 0 ? Singleton<ItemManager>.Instance.EMPTY_ICON : MeVo.instance.WingId, ItemType.Wardrobe);
                wingItemGo.name = MeVo.instance.WingId.ToString();
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(wingItemGo, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Wardrobe);
                wingItemGo.name = "0";
            }

           

            // Fashion has no IsWardrobe check: a fashionId of 0 shows the empty icon and the name
            // "0".
            Singleton<ItemManager>.Instance.InitItem(fashionItemGo, MeVo.instance.fashionId <= 0 ? Singleton<ItemManager>.Instance.EMPTY_ICON : MeVo.instance.fashionId, ItemType.Wardrobe);
            fashionItemGo.name = MeVo.instance.fashionId.ToString();

            if (GoodsConst.IsWardrobe(MeVo.instance.WeaponId))
            {
                Singleton<ItemManager>.Instance.InitItem(weaponItemGo, MeVo.instance.WeaponId , ItemType.Wardrobe);
                weaponItemGo.name = MeVo.instance.WeaponId.ToString();
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(weaponItemGo, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Wardrobe);
                weaponItemGo.name = "0";
            }
        }

        /// <summary>
        /// Reads the player's owned record for id (null when not owned) and the static config; with
        /// no config the tips are hidden and the method returns before CheckChange.
        /// </summary>
        public void OnWardrobeSelect(uint id)
        {
            PCustomDataType.PWardrobe my = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);

            if (vo == null)
            {
                tipsGo.SetActive(false);
                return;
            }

            tipsGo.SetActive(true);
            Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(tipsGo, "item"), id, ItemType.Wardrobe);
            UILabel equipname = NGUITools.FindInChild<UILabel>(tipsGo, "equipname");
            UILabel attr = NGUITools.FindInChild<UILabel>(tipsGo, "attr");
            UILabel time = NGUITools.FindInChild<UILabel>(tipsGo, "time");

            equipname.text = Singleton<ClosetMode>.Instance.GetClosetName(vo.name);
            time.text = ColorUtils.SetTextColor(LanguageManager.GetWord("ClosetChangeView_1300"), Singleton<ClosetMode>.Instance.GetClosetTimeDesc(id));
            // The attribute line pairs the name of the first attribute in vo.att with the value
            // from GetClosetBaseAttr.
            uint baseAttr = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(id);

            attr.text = ColorUtils.SetTextColor(VoUtils.GetRoleAttr((int)vo.att[0]) + "：" , baseAttr.ToString());

            // Caption choice, e.g. an owned, unexpired, equipped item gets caption 1; an expired
            // one gets 4 if the activation goods are in the bag, else 3; an unowned item gets 2 if
            // CanActive, else 5.
            if (my != null)
            {
                if (Singleton<ClosetMode>.Instance.IsOutDate(my))
                {
                    // Looks up goods for ClosetView's current selection rather than the id
                    // argument; the two match when called from DataUpdated.
                    uint needGoodsId = Singleton<ClosetMode>.Instance.GetActiveNeedGoodsId(Singleton<ClosetView>.Instance.curSelectId);
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(needGoodsId) > 0)
                    {
                        btnOperate.label.text = btnOperateLable[4];
                    }
                    else
                    {
                        btnOperate.label.text = btnOperateLable[3];
                    }
                        
                }else
                {
                    btnOperate.label.text =  my.isEquip ? btnOperateLable[1] : btnOperateLable[0];
                }   
            }
            else if (Singleton<ClosetMode>.Instance.CanActive(id))
            {
                btnOperate.label.text = btnOperateLable[2];
            }
            else
            {
                btnOperate.label.text = btnOperateLable[5];
            }

            // Updates the preview model after the tips, so a selection without config never
            // reaches CheckChange.
            CheckChange(id);
        }

        /// <summary>
        /// Branches on the button text set by OnWardrobeSelect. Captions 0, 1 and 3 are set only
        /// when an owned record exists, and those branches use data.id.
        /// </summary>
        private void onOperateClick(GameObject go)
        {
            PCustomDataType.PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(Singleton<ClosetView>.Instance.curSelectId);
            string label = go.GetComponent<Button>().label.text;
            if (label == btnOperateLable[0])
            {
                Singleton<ClosetControl>.Instance.request2(data.id);
            }
            else if (label == btnOperateLable[1])
            {
                Singleton<ClosetControl>.Instance.request3(data.id);
            }
            else if (label == btnOperateLable[2] || label == btnOperateLable[4])
            {
                // Activation uses the matching goods from the bag; nothing is sent when no goods
                // id is configured or none is in the bag.
                uint needGoodsId = Singleton<ClosetMode>.Instance.GetActiveNeedGoodsId(Singleton<ClosetView>.Instance.curSelectId);
                if (needGoodsId > 0)
                {
                    PGoods goodsData = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(needGoodsId);

                    if (goodsData != null)
                    {
                        Singleton<Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(goodsData.id, string.Empty);
                    }
                }
                
                
            }
            else if (label == btnOperateLable[3])
            {
                // Puts the item's name and renew value into the confirm text; request4 is sent
                // only from the OK callback.
                SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(data.id);
                string confirmText = string.Format(LanguageManager.GetWord("ClosetChangeView_1400"), vo.name, vo.renew);
                ConfirmMgr.Instance.ShowOkCancelAlert(confirmText, "OK_CANCEL", delegate
                {
                    Singleton<ClosetControl>.Instance.request4(data.id);
                });
            }else if(label == btnOperateLable[5])
            {
                
                // For caption 5, opens the guide view when a SysGuideProduct entry exists for the
                // goods id. Otherwise it opens dyeing from the item's nonzero dye_source, and if
                // there is none it shows a message.
                uint needGoodsId = Singleton<ClosetMode>.Instance.GetActiveNeedGoodsId(Singleton<ClosetView>.Instance.curSelectId);
                if (BaseDataMgr.instance.GetDataById<SysGuideProduct>(needGoodsId) != null)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(needGoodsId);
                }
                else if (BaseDataMgr.instance.GetDataById<SysWardrobeVo>(Singleton<ClosetView>.Instance.curSelectId).dye_source != 0)
                {
                    Singleton<ClosetView>.Instance.openDye(BaseDataMgr.instance.GetDataById<SysWardrobeVo>(Singleton<ClosetView>.Instance.curSelectId).dye_source);
                }
                else
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetChangeView_1500"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                }
            }
        }

        /// <summary>
        /// Dresses the preview model in the selected item by its config type (1 weapon, 3 wing, 2
        /// fashion), changing only when the model does not already show that id. Before a fashion
        /// change, LoadRoleCallBack is set as modelControl.
        /// </summary>
        private void CheckChange(uint id)
        {
            if (RoleModel == null)
                return;

            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            // vo is not null-checked here; OnWardrobeSelect, the one caller, returns early when
            // config is missing.
            if (vo.type == 1 && id != RoleModel.GetVo().WeaponId)
            {
                RoleModel.ChangeWeapon(id);
            }
            else if (vo.type == 3 && id != RoleModel.GetVo().WingId)
            {
                RoleModel.ChangeWing(id);
            }
            else if (vo.type == 2 && id != RoleModel.GetVo().fashionId)
            {
                RoleModel.modelControl = LoadRoleCallBack;
                RoleModel.ChangeFashion(id);
            }
        }


        /// <summary>
        /// Creates the model only once; later OnRegiest calls reuse it until destoryModel clears
        /// RoleModel.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole((byte)MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // Skips setup when the view object is null, since modelSpin and modelContianer belong
            // to it.
            if (view == null)
            {
                return;
            }

            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;

            SetModel();
        }





        /// <summary>
        /// Places the model under the container on the "Mode" layer at the local origin, turns it
        /// 180 degrees about the vertical axis and disables the BoxCollider on its cloth object.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContianer.transform;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }


        /// <summary>
        /// Disposes the model and clears the reference so the next loadRoleMode builds a new one.
        /// </summary>
        public void destoryModel()
        {
            if(RoleModel!=null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
    }
}
