/*
 * Shows the lover intimacy reward track. The current intimacy is read from the friend record of
 * MeVo.instance.loveId. The code then walks every SysLoveRewardVo row, asks LoveMode for its claim
 * status, and fills the matching "info/{id}" slot and "progress/{id-1}" bar segment. The first row
 * that cannot be claimed yet is marked as the next goal, and bar segments fill in thirds of the
 * intimacy span between consecutive rows. A claim goes out through LoveControl, and LoveMode's
 * code-13 reply redraws that slot as claimed. Role and pet models shown in slots are cached per
 * reward id and disposed before the view closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display;
using com.game.vo;
using Com.Game.Module.Role;
using com.u3d.bases.display.controler;
using com.game.consts;
using Com.Game.Module.Trump;
using Com.Game.Module.Closet;
using com.u3d.bases.display.character;
using com.game.utils;
using Com.Game.Module.Friend;
using com.game.Public.Message;
using com.game.autoroad;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using com.game.Public.core;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveIntimateRewardView : BaseView<LoveIntimateRewardView>
    {
        private UILabel txtCurIntimate;
        /// <summary>
        /// Last intimacy value read by updateIntimate; SetProgress computes its fill ratio from
        /// this field, so it must be assigned before the reward loop runs.
        /// </summary>
        private uint intimate;
        public bool isRequestDataAndOpenView;   //是否是当界面打开时，请求数据，打开界面
        /// <summary>
        /// Set by OpenView(UIPanel) before the base open; when present, Init nests this view under
        /// that panel instead of showing it standalone.
        /// </summary>
        private UIPanel parent;
        public override string url
        {
            get { return "UI/Love/LoveIntimateRewardView.assetbundle"; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        /// <summary>
        /// Keyed by reward id. An entry holds null while its model is still loading, so a second
        /// draw of the same slot does not start another load.
        /// </summary>
        Dictionary<uint, PetDisplay> dicPetMode = new Dictionary<uint, PetDisplay>();
        /// <summary>
        /// Keyed by reward id; the RoleDisplay is stored before its model finishes loading, so the
        /// entry exists even when the load callback has not run yet.
        /// </summary>
        Dictionary<uint, RoleDisplay> dicRoleMode = new Dictionary<uint, RoleDisplay>();

        protected override void Init()
        {
            Button btn = FindInChild<Button>("btn_close");
            btn.onClick = delegate(GameObject e)
            {
                CloseView();
            };
            txtCurIntimate = FindInChild<UILabel>("flower/Label");
            // Embedded mode: the view takes the parent's transform, and its own close button and
            // mask are hidden because the host view owns closing.
            if (parent != null)
            {
                gameObject.transform.parent = parent.transform;
                gameObject.transform.localEulerAngles = Vector3.zero;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                // Panels, including inactive ones, are sorted by their current depth and
                // renumbered consecutively above the parent, keeping their relative order; a
                // parent at depth 5 with three child panels gives depths 6, 7 and 8.
                UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>(true);
                Array.Sort<UIPanel>(panels, delegate(UIPanel a, UIPanel b)
                {
                    return a.depth.CompareTo(b.depth);
                });
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].depth = parent.depth + i + 1;
                }
                btn.SetActive(false);
                FindChild("mask").SetActive(false);
            }

            // The add-flower button closes LoveView first and then opens FlowerView aimed at the
            // current lover.
            FindInChild<UIWidgetContainer>("flower/add").onClick = delegate(GameObject o)
            {
                Singleton<global::com.game.module.Love.LoveView>.Instance.CloseView();

                Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(MeVo.instance.loveId);
            };
        }

        /// <summary>
        /// Only sends the reward-info request and raises the flag; the view is not opened here, and
        /// HandleAfterOpenView clears the flag on open.
        /// </summary>
        public void RequestDataAndOpenView()
        {
            Singleton<LoveControl>.Instance.RequestLoveRewardInfo();
            isRequestDataAndOpenView = true;
        }
        protected override void HandleAfterOpenView()
        {
            isRequestDataAndOpenView = false;
            updateIntimate();
        }

        /// <summary>
        /// The parent is stored before the base OpenView, because Init reads it when it lays out
        /// the view.
        /// </summary>
        public void OpenView(UIPanel parent)
        {
            this.parent = parent;
            OpenView();
        }
        private void updateIntimate()
        {
            // With no friend record for the lover, intimacy falls back to 0 and an upload log is
            // pushed; the log text depends on whether the friend list had been initialised yet.
            PCustomDataType.PRelationInfo relationInfo = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            if (relationInfo == null)
            {
                if (Singleton<FriendMode>.Instance.IsFriendListInit)
                {
                    DZLog.PushUploadLog(string.Format("恋人({0})不是自己{1}的好友", MeVo.instance.loveId, MeVo.instance.Id));
                }
                else
                {
                    DZLog.PushUploadLog("打开亲密度界面的时候好友列表没返回");
                }
                intimate = 0;
            }
            else
            {
                intimate = relationInfo.intimate;
            }
            txtCurIntimate.text = string.Format(LanguageManager.GetWord("LoveIntimateRewardView_100"), intimate);

            // Rows are processed in list order, so the next-goal logic assumes rows come in
            // ascending id and intimacy.
            var datas = BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>();
            int curProgress = -1;   //-1代表已完成,或者小于第一个领取条件
            foreach (var i in datas)
            {
                LoveMode.GetStatus status = Singleton<LoveMode>.Instance.getRewardGetStatus(i, intimate);
                // Only the first unclaimable row is drawn as the next goal, and its id becomes
                // curProgress; later unclaimable rows use the default colouring.
                if (curProgress == -1 && status == LoveMode.GetStatus.cannotGet)
                {
                    SetRewardItem(i.id, FindChild("info/" + i.id), i, status, true);
                    curProgress = (int)i.id;
                }
                else
                {
                    SetRewardItem(i.id, FindChild("info/" + i.id), i, status);
                }

                // The bar segment before a row is named by id minus one, so for row 1 the code
                // looks up "progress/0", and SetProgress returns at once if that child is absent.
                SetProgress(FindChild("progress/" + (i.id - 1)), i, curProgress);
            }
        }

        //销毁
        protected override void HandleBeforeCloseView()
        { 
            // Null entries are skipped; a pet model still loading has a null entry, and its load
            // callback disposes the model itself once IsOpened is false.
            foreach (var item in dicRoleMode.Values)
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
            dicRoleMode.Clear();

            foreach (var item in dicPetMode.Values)
            {
                if (item != null)
                {
                    item.Dispose();
                }
            } 
            dicPetMode.Clear();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<FriendMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<FriendMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// FriendMode codes 11 and 12 both trigger a full redraw of the track; other codes and
        /// other senders only reach the base handler.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<FriendMode>.Instance)
            {
                if (code == 12)
                {
                    updateIntimate();
                }
                else if (code == 11)
                {
                    updateIntimate();
                }
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // The param carries the reward id as a boxed byte, so the unboxing cast below needs
            // exactly a byte.
            if (sender == Singleton<LoveMode>.Instance && code == 13)
            {
                //如果是物品奖励，如果在领取时候，直接领取到背包的话，就弹出获得物品窗口
                byte id = (byte)param;
                SysLoveRewardVo vo = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>(id);
                if (vo.type == 1)
                {
                    // With more than one reward row, the row is chosen by job (job 1 uses
                    // reward[0]); otherwise row 0 is shared. Index 0 of a row is the item id and
                    // index 1 is the count.
                    var item = vo.reward.Length > 1 ? vo.reward[MeVo.instance.job - 1][0] : vo.reward[0][0];
                    var count = vo.reward.Length > 1 ? vo.reward[MeVo.instance.job - 1][1] : vo.reward[0][1];
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods((uint)item, (uint)count);
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                }

                // Only this slot is redrawn as claimed; the bars and the next-goal marker stay as
                // they were until updateIntimate runs again.
                SetRewardItem(vo.id, FindChild("info/" + vo.id), vo, LoveMode.GetStatus.geted);
            }
        }

        /// <summary>
        /// Each segment has three "full" pips. With curProgress -1 all pips are lit, and rows past
        /// the next goal are cleared. Otherwise pip j lights when the fraction reaches j/3. For
        /// example, previous row 100, this row 400 and intimacy 250 give 150/300 = 0.5, which
        /// lights pip 1 only.
        /// </summary>
        private void SetProgress(GameObject go, SysLoveRewardVo i, int curProgress)
        {
            if (go == null)
            {
                return;
            }
            if (curProgress == -1)
            {
                for (int j = 1; j <= 3; j++)
                {
                    NGUITools.FindChild(go, j + "/full").SetActive(true);
                }
            }
            else
            {
                if (i.id > curProgress)
                {
                    for (int j = 1; j <= 3; j++)
                    {
                        NGUITools.FindChild(go, j + "/full").SetActive(false);
                    }
                    return;
                }
                // The previous row is looked up by id minus one; if there is none, the pips are
                // left untouched.
                var prevVo = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>(i.id - 1);
                if (prevVo == null)
                {
                    return;
                }
                float progress = (float)(intimate - prevVo.intimate) / ((float)(i.intimate - prevVo.intimate) * 1f);
                // Mathf.Max keeps the ratio from going below 0 before it is compared against the
                // pip thresholds.
                progress = Mathf.Max(progress, 0);
                for (int j = 1; j <= 3; j++)
                {
                    NGUITools.FindChild(go, j + "/full").SetActive(progress >= j / 3f);
                }
            }
        }

        /// <summary>
        /// Redraws one slot from scratch: background spin, click handler, label colour and icon or
        /// model, chosen by reward type. Each call assigns onClick anew, so repeated redraws do not
        /// pile up handlers.
        /// </summary>
        private void SetRewardItem(uint id, GameObject go, SysLoveRewardVo sysData, LoveMode.GetStatus status, bool isCurNext = false)
        {
            if (go == null)
            {
                return;
            }
            ItemContainer ic = NGUITools.FindChild(go, "icon/ItemContainer").AddMissingComponent<ItemContainer>().initContainer();
            UISprite headIpicon = NGUITools.FindInChild<UISprite>(go, "icon");
            UILabel label = NGUITools.FindInChild<UILabel>(go, "txt");
            // The claimed tag is looked up from the view root at "tags/{id}", not inside the slot
            // object.
            UISprite finishIp = FindInChild<UISprite>("tags/" + id);
            TweenRotation tr = NGUITools.FindInChild<TweenRotation>(go, "bg");
            tr.enabled = status == LoveMode.GetStatus.canGet;
            NGUITools.SetActive(finishIp, false);
            ic.SetActive(false);
            UIWidgetContainer button = go.GetComponent<UIWidgetContainer>();
            // Claiming only sends the request; the slot turns claimed when LoveMode's reply
            // reaches DataUpdatedWithParam.
            if (status == LoveMode.GetStatus.canGet)
            {
                button.onClick = delegate(GameObject e)
                {
                    Singleton<LoveControl>.Instance.RequestGetLoveReward((byte)sysData.id);
                };
            }
            else
            {
                button.onClick = null;
            }
            if (status == LoveMode.GetStatus.canGet)
            {
                label.text = string.Format("[279800]{0}[-]", LanguageManager.GetWord("LoveIntimateRewardView_200"));
            }
            else
            {
                // The default colour applies to claimed rows; the next goal and other unclaimable
                // rows get their own colours.
                string color = "[ee456d]";
                if (isCurNext)
                {
                    color = "[ff00f0]";
                }
                else if (status == LoveMode.GetStatus.cannotGet)
                {
                    color = "[976969]";
                }

                label.text = color+string.Format(LanguageManager.GetWord("LoveIntimateRewardView_300"), sysData.intimate, sysData.desc);
            }

            // The sprite is cleared first so an icon from an earlier draw does not linger; types 3
            // and 4 set their own icon below.
            headIpicon.spriteName = string.Empty;
            if (sysData.type == 1)
            {
                NGUITools.SetActive(finishIp, status == LoveMode.GetStatus.geted);
                var item = sysData.reward.Length > 1 ? sysData.reward[MeVo.instance.job - 1][0] : sysData.reward[0][0];
                SysItemVo itemData = BaseDataMgr.instance.getGoodsVo((uint)item);
                // An item reward is shown in one of three ways: a closet item as a role model
                // wearing it, an item of type 20 and subtype 2 as a pet model whose id is the
                // first integer of its other field, and anything else as a plain item icon.
                if (GoodsConst.isClosetItem((uint)item))
                {
                    uint closetId = Singleton<ClosetMode>.Instance.getClosetIdFromItemOhter(BaseDataMgr.instance.GetDataById<SysItemVo>((uint)item));
                    loadRoleMode(sysData.id, headIpicon.transform, 0, closetId, 0);
                }
                else if (itemData != null && itemData.type == 20 && itemData.subtype == 2)
                {
                    uint trumpId = (uint)BaseDataMgr.instance.GetDataById<SysItemVo>((uint)item).other.GetStringToInt()[0];
                    loadTrumpModel(sysData.id, headIpicon.transform, trumpId);
                }
                else
                {
                    ic.SetActive(true);
                    ic.setTipsActive(false);
                    ic.setGoods((uint)item);
                    ic.updateGoodsSprite();

                    // Only when the reward is not claimable is the tips popup hooked up; at this
                    // point onClick is null, so += leaves the tips opener as the only handler.
                    if (status != LoveMode.GetStatus.canGet)
                    {
                        button.onClick += delegate(GameObject o)
                        {
                            Singleton<EquiptTipsView>.Instance.OpenViewByVo(ic.GoodsInfo,EquiptTipsState.NoBtns, PopupRule.B_ManualRule, ic.gameObject);
                        };
                    }
                    // The container's collider is turned off so clicks reach the slot's own
                    // button.
                    var boxCollider = ic.GetComponent<BoxCollider>();
                    if (boxCollider != null)
                    {
                        boxCollider.enabled = false;
                    }
                }
            }
            else if (sysData.type == 2) //主人形象显示
            {
                loadRoleMode(sysData.id, headIpicon.transform, 0, 0, 0, false, true);
                // The indexer lookup cannot miss, because loadRoleMode always stores an entry for
                // this reward id before it returns.
                dicRoleMode[sysData.id].ChangeMount(20001, 1);
            }
            else if (sysData.type == 3)
            {
                headIpicon.spriteName = "icon_zh";
                headIpicon.width = headIpicon.height = 60;
            }
            else if (sysData.type == 4)    //会影路线
            {
                // Once reachable, this reward replaces the label and click: the player auto-walks
                // to the NPC and LoveView closes.
                if (status != LoveMode.GetStatus.cannotGet)
                {
                    label.text = string.Format("[279800]{0}[-]", LanguageManager.GetWord("LoveIntimateRewardView_400"));
                    button.onClick = delegate(GameObject o)
                    {
                        AutoRoad.intance.MoveToNpc(100002);
                        Singleton<global::com.game.module.Love.LoveView>.Instance.CloseView();
                    };
                }
                headIpicon.spriteName = "icon_hunyan_1";
            }
            else //默认显示
            {
                headIpicon.spriteName = "icon_hunyan_1";
            }
        }

        /// <summary>
        /// Loads a pet model at most once per reward id. The callback disposes the model if the
        /// view closed or was destroyed during the load. Otherwise it stores the model and places
        /// it under the slot icon, scaled by model_radio times the display scale times 0.66666.
        /// </summary>
        private void loadTrumpModel(uint rewardid, Transform parent, uint petId)
        {
            if (!dicPetMode.ContainsKey(rewardid))
            {
                TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(petId, 1, 0, 0);
                dicPetMode[rewardid] = null;
                trumpVo.ModelLoadCallBack = (go) =>
                {
                    if (this.gameObject == null || IsOpened == false)
                    {
                        go.Dispose();
                        go = null;
                        return;
                    }
                    PetDisplay pet = (PetDisplay)go;
                    dicPetMode[rewardid] = pet;
                    float adjust = TrumpView.ModelDisplayScale(trumpVo.trumpId) * 0.66666f;
                    pet.GoBase.transform.parent = parent;
                    pet.GoBase.transform.localPosition = new Vector3(0f, -45f, -200f);
                    pet.GoBase.transform.localRotation = Quaternion.Euler(pet.GoBase.transform.localRotation.x, trumpVo.SysTrump.show_angle, pet.GoBase.transform.localRotation.z);
                    pet.GoBase.transform.localScale = new Vector3(trumpVo.SysTrump.model_radio * adjust, trumpVo.SysTrump.model_radio * adjust, trumpVo.SysTrump.model_radio * adjust);
                    NGUITools.SetLayer(pet.GoBase, LayerMask.NameToLayer("Mode"));
                    pet.BoxCollider.enabled = false;
                };
                PetDisplay.CreatePet(trumpVo);
            }
        }

        /// <summary>
        /// Builds a RoleDisplay of the player's own job at most once per reward id. The callback
        /// places it under the icon at scale 100, turned 180 degrees. For a mount it uses scale 50,
        /// raises it, turns it 230 degrees and hides the cloth children. A callback arriving after
        /// close just returns, leaving disposal to HandleBeforeCloseView.
        /// </summary>
        private void loadRoleMode(uint rewardid, Transform parent, uint WeaponId, uint fashionId, uint wingId ,bool showWeapon =false ,bool isMount = false)
        {
            if (!dicRoleMode.ContainsKey(rewardid))
            {
                dicRoleMode[rewardid] = new RoleDisplay();
                RoleDisplay roleMode = dicRoleMode[rewardid];
                roleMode.CreateRole(MeVo.instance.job, WeaponId, 0, fashionId, 0, wingId, 0,
                      new Com.Game.Module.Role.ModelControl(delegate(GameObject go)
                      {
                          if (this.gameObject == null || IsOpened == false)
                          {
                              return;
                          }
                          if (roleMode != null && roleMode.GoBase != null)
                          {
                              roleMode.GoBase.transform.parent = parent;
                              NGUITools.SetLayer(roleMode.GoBase, LayerMask.NameToLayer("Mode"));
                              NGUITools.SetActive(roleMode.GoBase, true);
                              roleMode.GoBase.transform.localPosition = new Vector3(0, 10, -200);
                              roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                              roleMode.GoBase.transform.localScale = Vector3.one * 100;
                              roleMode.GoCloth.GetComponent<BoxCollider>().enabled = false;

                              if (isMount)
                              {
                                  roleMode.GoBase.transform.localPosition = new Vector3(0, 25, -200);
                                  roleMode.GoBase.transform.localScale = Vector3.one * 50;
                                  for (int i = 0; i < roleMode.GoCloth.transform.childCount; i++)
                                  {
                                      roleMode.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                                  }

                                  roleMode.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                              }

                          }
                      }), showWeapon ? 1 : 2
                );
            }
        }
    }
}
