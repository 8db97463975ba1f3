/*
 * Shows a panel of three reward panels, one per material-return type, for materials tied to the
 * wing, fashion and mount features. Opening goes through a server round trip:
 * RequestDataAfterOpenView sends request3 and sets waitingData, and GoodsSendControl opens the
 * view once the reply has filled GoodsSendMode. After opening, SetUI fills each child panel from
 * GoodsSendMode data: countdown, reward item, attribute preview, a 3D role model, and a button
 * whose handler depends on the claim state (1, 2 or 3). A claim reply marks the entry claimed in
 * the mode, which raises UPDATE_4 with the type, and only that panel is redrawn. Role models are
 * cached in dicRoleMode per panel index and disposed when the view closes.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module;
using Com.Game.Module.Closet;
using Com.Game.Module.Role;
using Com.Game.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.GoodsSend
{
    /// <summary>
    /// 急速返还资源（武神印，时装）
    /// </summary>
    public class BackMaterialsView : BaseView<BackMaterialsView>
    {
        private Button btnClose;
        /// <summary>
        /// Indexed by MeVo.instance.job - 1 in Init, so job 1 picks 1007 and job 3 picks 1009; any
        /// job outside 1..3 throws ArgumentOutOfRangeException.
        /// </summary>
        static List<uint> ClosetIdList = new List<uint>() { 1007, 1008, 1009 }; //不同性别职业的衣服ID
        //武神印突破等级
        static uint WingLv = 20;
        /// <summary>
        /// Static and overwritten in every Init, so it always holds the outfit for the current
        /// character's job.
        /// </summary>
        static uint ClosetId = 0;
        /// <summary>
        /// Strength level passed to ClosetMode.GetClosetBaseAttr to compute the previewed attribute
        /// value.
        /// </summary>
        static byte ClosetStren = 7;
        //座驾
        static uint MountId = 10001;
        /// <summary>
        /// Converted to a grade by MountMode.GetGradeFromStar for the model, and shown as a number
        /// in the attribute text.
        /// </summary>
        static byte MountStar = 5;
        /// <summary>
        /// True only between RequestDataAfterOpenView and the following OpenView; GoodsSendControl
        /// checks it when a request3 reply arrives, so a reply the view did not ask for does not
        /// pop it open.
        /// </summary>
        public bool waitingData = false; //页面第一次打开的时机是在请求完毕协议返回之后

        /// <summary>
        /// Keyed by panel index (1..3); loadRoleMode adds an entry only when the key is missing, so
        /// redrawing a panel reuses its model instead of building a new one.
        /// </summary>
        private Dictionary<uint, RoleDisplay> dicRoleMode = new Dictionary<uint, RoleDisplay>();

        public override string url
        {
            get
            {
                return "UI/GoodsSend/BackMaterialsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the view by way of the network: the view itself is opened later from the request3
        /// reply handler, so its panels never draw before GetBackInfoByType has data.
        /// </summary>
        public void RequestDataAfterOpenView()
        {
            waitingData = true;
            Singleton<GoodsSendControl>.Instance.request3();
        }

        public override void OpenView()
        {
            // Cleared before the base open so a later request3 reply, such as a refresh, does not
            // reopen the view.
            waitingData = false;
            base.OpenView();
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate (GameObject e)
            {
                CloseView();
            };
            //拿当前角色职业的对应衣服
            ClosetId = ClosetIdList[MeVo.instance.job - 1];
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsSendMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsSendMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }


        /// <summary>
        /// Only claim results reach here; the param is the claimed type as a byte, which is also
        /// the name of that panel's child ("1", "2" or "3"), so only that one panel is redrawn.
        /// </summary>
        public void DataUpdateWithParam(object sender, int code, object param)
        {
            if (Singleton<GoodsSendMode>.Instance == sender && code == GoodsSendMode.UPDATE_4)
            {
                byte type = (byte)param;
                SetUI(FindChild(type + ""), type);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The three child panels are named "1" to "3", and each name doubles as the
            // BackMaterialsType value and the cache key for its role model.
            for (byte i = 1; i <= 3; i++)
            {
                SetUI(FindChild(i + ""), i);
            }
        }

        /// <summary>
        /// Reads the mode entry for this type and fills one panel. Claim states: 1 means the entry
        /// is open but not yet claimable, 2 means claimable, and 3 means claimed. The button's
        /// click handler and label both depend on the state, on whether the entry has run out of
        /// time, and on whether the player already owns the matching feature.
        /// </summary>
        private void SetUI(GameObject go, byte index)
        {
            BackMaterialsType fType = (BackMaterialsType)index;
            PCustomDataType.PMaterialBack data = Singleton<GoodsSendMode>.Instance.GetBackInfoByType(fType);
            Button btn_get = NGUITools.FindInChild<Button>(go, "btn_get");
            UILabel desc = NGUITools.FindInChild<UILabel>(go, "desc");
            UILabel progress = NGUITools.FindInChild<UILabel>(go, "progress");
            UILabel attr = NGUITools.FindInChild<UILabel>(go, "attr");
            UILabel time = NGUITools.FindInChild<UILabel>(go, "time");
            ItemContainer mItemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "reward")).initContainer();
            Transform modelContainer = NGUITools.FindInChild<Transform>(go, "modelContainer");
            SpinWithMouse roleBg = NGUITools.FindInChild<SpinWithMouse>(go, "roleBg");

            // Stays false when endTime is 0. It is used at the end to decide whether the button is
            // enabled.
            bool isTimeOut = false;

            //设置时间
            if (data.endTime == 0)
            { //没有时间限制
                time.text = LanguageManager.GetWord("BackMaterialsView_100");
            }
            else
            {
                // Remaining time from the server clock; for example, an endTime 90 seconds ahead
                // of the timestamp shows 90 seconds formatted by GetTimeDdHhmmss2, and 0 or less
                // counts as timed out.
                int seconds = (int)(data.endTime - ServerTime.Instance.Timestamp);
                if (seconds > 0)
                {
                    time.text = string.Format(LanguageManager.GetWord("BackMaterialsView_200"), TimeUtil.GetTimeDdHhmmss2(seconds));
                }
                else
                {
                    time.text = LanguageManager.GetWord("BackMaterialsView_300");
                    isTimeOut = true;
                }
            }
            //item
            mItemContainer.setGoods(data.material[0].key, 0, true); //物品图标
            mItemContainer.updateGoodsSprite();
            mItemContainer.setItemCount(data.material[0].val, false, false);            //条件

            //可领取
            if (data.state == 2)
            {
                // For a claimable entry the button sends request4 with the panel's type; the claim
                // result comes back through Fun_78_4 and DataUpdateWithParam.
                btn_get.onClick = (e) =>
                {
                    Singleton<GoodsSendControl>.Instance.request4(index);
                };
            }
            // Cleared first because the wing case appends one line per grow attribute with +=.
            attr.text = string.Empty;
            // Each case overwrites this with an ownership check. Each lambda below captures the
            // value computed here, so ownership is decided when the panel is drawn, not when it is
            // clicked.
            bool isOwn = true;
            switch (fType)
            {
                case BackMaterialsType.wing:
                    SysWingGrowVo sysWingGrowVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(WingLv);
                    uint wingId = (uint)sysWingGrowVo.wing;
                    // The wing panel shows the character in its current fashion together with the
                    // wing taken from the level-WingLv grow data.
                    loadRoleMode(index, modelContainer, roleBg, 0, MeVo.instance.fashionId, wingId);
                    desc.text = LanguageManager.GetWord("BackMaterialsView.100");
                    progress.text = string.Format("[8f602f]{0}[-]", string.Format(LanguageManager.GetWord("BackMaterialsView_400"), data.n));

                    List<PCustomDataType.PKeyValue> growAttrs = Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingMode>.Instance.GetWingGrowAttrs(WingLv);
                    for (int i = 0; i < growAttrs.Count; i++)
                    {
                        attr.text += VoUtils.RoleAttrFormat1((int)growAttrs[i].key, growAttrs[i].val.ToString()) + "\n";
                    }
                    // Ownership here means having at least one grown wing, not owning the specific
                    // previewed wing.
                    isOwn = Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingMode>.Instance.GetGrowWingCount() > 0;
                    if (data.state == 1)
                    {
                        // In state 1 the button does not claim. If the player owns the feature, it
                        // opens guide 65 and closes this view; otherwise it shows a message naming
                        // the wing's equipment entry.
                        btn_get.onClick = (e) =>
                        {
                            if (isOwn)
                            {
                                UIGuideConst.openByUIGuideID(65, null);
                                this.CloseView();
                            }
                            else
                            {
                                MessageManager.Show(string.Format(LanguageManager.GetWord("BackMaterialsView_500"), BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId).name), MessageManager.ShowType.NORMAL);
                            }
                        };
                    }
                    break;
                case BackMaterialsType.fashion:
                    // Shows the character wearing the job-specific outfit chosen in Init, with no
                    // wing.
                    loadRoleMode(index, modelContainer, roleBg, 0, ClosetId, 0);
                    SysWardrobeVo sysClosetVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(ClosetId);
                    desc.text = LanguageManager.GetWord("BackMaterialsView.101", sysClosetVo.name);
                    progress.text = string.Format("[8f602f]{0}[-]", string.Format(LanguageManager.GetWord("BackMaterialsView_600"), data.n));
                    // Only the first attribute id of the wardrobe entry is shown, paired with the
                    // base value at strength ClosetStren.
                    int fAttrId = (int)sysClosetVo.att[0];
                    uint fAttrVal = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(ClosetId, ClosetStren);
                    attr.text = VoUtils.RoleAttrFormat1(fAttrId, fAttrVal + "");
                    isOwn = Singleton<ClosetMode>.Instance.IsOwn(ClosetId);
                    if (data.state == 1)
                    {
                        btn_get.onClick = (e) =>
                        {
                            if (isOwn)
                            {
                                UIGuideConst.openByUIGuideID(134, null);
                                this.CloseView();
                            }
                            else
                            {
                                MessageManager.Show(string.Format(LanguageManager.GetWord("BackMaterialsView_700"), sysClosetVo.name), MessageManager.ShowType.NORMAL);
                            }
                        };
                    }
                    break;
                case BackMaterialsType.mount:
                    // The model is created bare first, and the mount is then attached through the
                    // cached RoleDisplay. The lookup dicRoleMode[index] works because loadRoleMode
                    // stores the entry before it returns.
                    loadRoleMode(index, modelContainer, roleBg, 0, 0, 0);
                    dicRoleMode[index].ChangeMount(MountId, MountMode.GetGradeFromStar(MountId, MountStar), 0, 0);
                    SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(MountId);
                    desc.text = LanguageManager.GetWord("BackMaterialsView.102", sysMount.name);
                    progress.text = string.Format("[8f602f]{0}[-]", string.Format(LanguageManager.GetWord("BackMaterialsView_800"), data.n)) ;
                    attr.text = string.Format(LanguageManager.GetWord("BackMaterialsView_900"), MountStar);
                    isOwn = Singleton<MountMode>.Instance.IsOwn(MountId);
                    if (data.state == 1)
                    {
                        btn_get.onClick = (e) =>
                        {
                            if (isOwn)
                            {
                                UIGuideConst.openByUIGuideID(125, null);
                                CloseView();
                            }
                            else
                            {
                                MessageManager.Show(string.Format(LanguageManager.GetWord("BackMaterialsView_1000"), sysMount.name), MessageManager.ShowType.NORMAL);
                            }
                            
                        };
                    }
                    break;
            }
            //未达到条件或已领取
            btn_get.label.text = LanguageManager.GetWord("BackMaterialsView_1100");

            NGUITools.SetActive(progress, false); //默认不显示进度

            if (data.state == 3) //已领取
            {
                btn_get.isEnabled = false;
                btn_get.label.text = LanguageManager.GetWord("BackMaterialsView_1200");
            }
            else
            {
                // State 2 is always enabled. State 1 is enabled only while not timed out: for
                // example, state 1 with endTime 0 is enabled, and state 1 past endTime is
                // disabled.
                btn_get.isEnabled = data.state == 2 || isTimeOut == false; //可领取
                // Only here is the progress label shown and the button relabelled, matching the
                // state-1 click handlers that lead into the owned feature.
                if (data.state == 1 && isOwn && isTimeOut == false) //已开启,并且拥有这个对应功能，未失效
                {
                    NGUITools.SetActive(progress, true); //已开启，显示进度
                    btn_get.label.text = LanguageManager.GetWord("BackMaterialsView_1300");
                }
            }
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        private void loadRoleMode(uint rewardid, Transform parent, SpinWithMouse spin, uint WeaponId, uint fashionId, uint wingId, bool showWeapon = false)
        {
            // Creates the model once per panel key. Later calls for the same key, including the
            // ones made on redraw, change nothing, so the wing, fashion and mount arguments matter
            // only on the first call.
            if (!dicRoleMode.ContainsKey(rewardid))
            {
                dicRoleMode[rewardid] = new RoleDisplay();
                RoleDisplay roleMode = dicRoleMode[rewardid];
                // Role creation finishes in the callback, which may run after the view has closed.
                roleMode.CreateRole(MeVo.instance.job, WeaponId, 0, fashionId, 0, wingId, 0, (go) =>
                 {
                     // Stops if the view was closed or destroyed before the model finished
                     // loading, so nothing is parented to a panel that no longer exists.
                     if (gameObject == null || !IsOpened)
                         return;
                     if (roleMode != null && roleMode.GoBase != null)
                     {
                         roleMode.GoBase.transform.parent = parent;
                         spin.target = roleMode.GoBase.transform;
                         NGUITools.SetLayer(roleMode.GoBase, LayerMask.NameToLayer("Mode"));
                         NGUITools.SetActive(roleMode.GoBase, true);
                         roleMode.GoBase.transform.localPosition = new Vector3(0, 0, 0);
                         roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                         // The model is placed at the container origin, turned 180 degrees to face
                         // the camera, and scaled by 120 to fit the UI.
                         roleMode.GoBase.transform.localScale = Vector3.one * 120;
                         //装备外边需要关闭碰撞体时使用
                         roleMode.GoCloth.GetComponent<BoxCollider>().enabled = false;
                         // Panel 3 hides every child of the cloth object and turns the model to
                         // 230 degrees instead of 180.
                         if (rewardid == 3) //时装情况下
                         {
                             //关闭武器装备的显示（右手，剑）
                             for (int i = 0; i < roleMode.GoCloth.transform.childCount; i++)
                             {
                                 roleMode.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                             }
                             roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                         }
                     }
                 }, showWeapon ? 1 : 2);
            }
        }

        /// <summary>
        /// Disposes every cached model and empties the cache. Since isDestroy is true, the next
        /// open builds fresh panels, and loadRoleMode must then create new models.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            foreach(RoleDisplay role in dicRoleMode.Values)
            {
                if(role!=null)
                    role.Dispose();
            }
            dicRoleMode.Clear();
        }
    }
}
