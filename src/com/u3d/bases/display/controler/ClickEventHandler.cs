/*
 * Routes player interaction on the map. A clicked display object is saved as a pending target, and
 * Call clears that slot and dispatches the target by its display type: portal transfer, NPC
 * dialog, player info, monster requests or a guide. Update is polled to check whether the local
 * player stands on a transfer point. The shared hitMapPoint flag makes an instance entrance or
 * star maze portal fire once, until the player leaves or the flag is reset. Update also starts or
 * ends the goddess-light prayer based on the player's area, and IsHit tests whether the player is
 * close enough to the saved target.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.GodnessLight;
using com.game.module.StarMaze;
using Assets.Scripts.com.game.module.WaBao;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.module.NpcDialog;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.u3d.bases.display.controler
{
    class ClickEventHandler
    {
        /// <summary>
        /// Pending clicked target: set by SaveClicker, read by GetClicker and IsHit, and cleared by
        /// both Call overloads and by RemoveClicker.
        /// </summary>
        private static BaseDisplay _display = null;
        /// <summary>
        /// Config of the transfer point the player is standing on, set and cleared only by Update.
        /// </summary>
        private static SysTransPosVo currHitTransferPosVO = null;

        // 地图传送点命中拦截标志，当触发地图传送点的时候设为true，当玩家离开命中区域的时候设为false
        private static bool hitMapPoint = false;
        public delegate void MapPointHitCallback();
        /// <summary>
        /// Optional callback stored by HitCopyMapPoint and invoked by openCopyPoint; a later
        /// HitCopyMapPoint call without a callback overwrites it with null.
        /// </summary>
        private static MapPointHitCallback mapPointHitCallBack = null;
        public ClickEventHandler()
        {
        }

        /// <summary>
        /// Expects SaveClicker to have stored a target, since hitCallback reads its Type. The slot
        /// is cleared before dispatch, so a repeated Call does not handle the same target again,
        /// while a target saved during dispatch stays pending.
        /// </summary>
        public static void Call()
        {
            BaseDisplay display = _display;
            _display = null;
            hitCallback(display);
        }

        /// <summary>
        /// 拾取掉落物
        /// </summary>
        public static void PickDropthing()
        {
            IList<BaseDisplay> objectList = AppMap.Instance.ObjectList;
            // Walking from the end keeps the remaining indices valid if picking removes an item
            // from ObjectList.
            for (int i = objectList.Count - 1; i >= 0; i-- )
            {
                BaseDisplay target = objectList[i];
                if ( target.Type == DisplayConsts.DISPLAY_RES_OBJECT || target.Type == DisplayConsts.DISPLAY_PICK_OBJECT || target.Type == DisplayConsts.DISPLAY_BLUE_EQUIP || target.Type == DisplayConsts.DISPLAY_PURPLE_EQUIP)
                {
                    // Only objects with both a game object and a controller are checked for a
                    // DropGoodsController component; the rest are skipped.
                    if (target.GoBase != null && target.Controller != null)
                    {
                        DropGoodsController c = target.Controller.gameObject.GetComponent<DropGoodsController>();
                        if (c != null)
                        {
                            c.BePicked();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setting this to false lets Update trigger the entrance or portal again on the next poll
        /// while the player still stands on it; setting it to true suppresses triggering.
        /// </summary>
        public static bool HitMapPoint
        {
            get
            {
                return hitMapPoint;
            }
            set
            {
                hitMapPoint = value;
            }
        }

        /// <summary>
        /// Does nothing while a scene change is in progress or before the local player has a
        /// controller.
        /// </summary>
        public static void Update()
        {
            if (Singleton<MapMode>.Instance.IsChangingScene == false)
            {
                if (AppMap.Instance.me != null && null != AppMap.Instance.me.Controller)
                {
                    MapTransferVo transferVo = AppMap.Instance.CheckTransformPos(AppMap.Instance.me.Controller.transform.position);
                    if (transferVo != null)
                    {
                        SysTransPosVo posData = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transferVo.id);
                        if (posData != null)
                        {
                            currHitTransferPosVO = posData;
                            // Types 2 and 4 trigger only while the flag is false, and their Hit
                            // methods return true, so standing on the point sends a single request
                            // until the flag is cleared.
                            if (posData.type == 2)//生成副本入口点，需要做传送拦截动作
                            {
                                if (hitMapPoint == false)
                                {
                                    hitMapPoint = HitCopyMapPoint(transferVo);
                                }
                            }
                            else if (posData.type == 4)
                            {
                                if (hitMapPoint == false)
                                {
                                    // When Pos is 0, any star maze portal triggers; otherwise only
                                    // a matching sub_type does, e.g. Pos 3 accepts sub_type 3 and
                                    // ignores sub_type 2.
                                    if (Singleton<StarMazeMode>.Instance.Pos == 0 || posData.sub_type == Singleton<StarMazeMode>.Instance.Pos)
                                    {
                                        hitMapPoint = HitStarMazePoint(posData.sub_type);
                                    }
                                }
                            }
                            else if (Singleton<CopyMode>.Instance.IsRunOpenCopy && posData.type == 1)
                            {
                                //不关闭
                            }
                            else
                            {
                                // Any other type, and type 1 when no open-copy run is active,
                                // clears both the flag and the current point; type 1 during such a
                                // run leaves them unchanged.
                                hitMapPoint = false;///为了显示传送点，都重置为false
                                currHitTransferPosVO = null;
                            }
                        }
                    }
                    else
                    {
                        // Leaving every transfer point re-arms the flag for the next entry.
                        currHitTransferPosVO = null;
                        hitMapPoint = false;
                    }
                    //女神之光
                    if (Singleton<GoddessLightMode>.Instance.IsBegin() && Singleton<GoddessLightMode>.Instance.IsEnoughLv())
                    {
                        // Runs only once the event has begun and the player's level is high
                        // enough. Inside the area, prayer starts when blessing is not already
                        // active: the Normal type also needs bless time left, while Special needs
                        // nothing more. Outside the area, an active blessing is ended.
                        if (Singleton<GoddessLightMode>.Instance.IsInArea())
                        {
                            if (!Singleton<GoddessLightMode>.Instance.IsBlessBegin())
                            {
                                if (Singleton<GoddessLightMode>.Instance.type == GoddessLightMode.Type.Normal)
                                {
                                    if (Singleton<GoddessLightMode>.Instance.HasLeftBlessTime())
                                    {
                                        Singleton<GoddessLightControl>.Instance.BeginPray();
                                    }
                                }
                                else if (Singleton<GoddessLightMode>.Instance.type == GoddessLightMode.Type.Special)
                                {
                                    Singleton<GoddessLightControl>.Instance.BeginPray();
                                }
                            }
                        }
                        else
                        {
                            if (Singleton<GoddessLightMode>.Instance.IsBlessBegin())
                            {
                                Singleton<GoddessLightControl>.Instance.EndPray();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Dispatches the given display directly and also discards any saved target.
        /// </summary>
        public static void Call(BaseDisplay bd)
        {
            _display = null;
            hitCallback(bd);
        }

        /// <summary>
        /// Always returns true, so Update sets hitMapPoint after sending the portal request.
        /// </summary>
        public static bool HitStarMazePoint(int subType)
        {
            Singleton<StarMazeControl>.Instance.ReqStarMazeEnterPortal(subType);
            return true;
        }

        /// <summary>
        /// The callback is stored before the scene change request, so openCopyPoint can invoke it
        /// afterwards; always returns true.
        /// </summary>
        public static bool HitCopyMapPoint(MapTransferVo transferVo, MapPointHitCallback callBack = null)
        {
            mapPointHitCallBack = callBack;
            openCopyPoint(transferVo);
            return true;
        }

        /// <summary>
        /// Uses the implicit bool conversion of a Unity object, so a null or destroyed hovered
        /// object gives false.
        /// </summary>
        public static bool monseClickEnable()
        {
            if (UICamera.hoveredObject)
            {
                return true;
            }
            return false;
        }


        //打开副本传送点
        private static void openCopyPoint(MapTransferVo transferVo)
        {
            // The callback runs after the scene change request call returns.
            Singleton<MapControl>.Instance.changeSceneByTransPoint(transferVo);

            if (mapPointHitCallBack != null)
            {
                mapPointHitCallBack();
            }
        }

        public static void hitCallback(BaseDisplay display)
        {
            switch (display.Type)
            {
                case DisplayConsts.DISPLAY_PORTAL:
                    // The portal's Id selects the transfer data; only entrance points of type 2
                    // act on a click, and other portal types do nothing here.
                    MapTransferVo transferVo = MapParser.Instance.mapDataVo.getTransferVoById((int)display.GetVo().Id);
                    var posData = transferVo != null ? BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transferVo.id) : null;
                    if (transferVo != null && posData != null)
                    {
                        if (posData.type == 2)//生成副本入口点，需要做传送拦截动作
                        {
                            HitCopyMapPoint(transferVo);
                        }
                    }
                    break;
                case DisplayConsts.DISPLAY_FUNC_NPC:
                    ulong id = display.GetVo().Id;
                    ActionControler playerControl = display.Controller as ActionControler;
                    // Turns the NPC toward the local player when both objects exist.
                    if (playerControl != null && AppMap.Instance.me != null && AppMap.Instance.me.GoBase != null)
                    {
                        playerControl.SmoothAngleChange(AppMap.Instance.me.GoBase.transform.position);
                    }
                    // A function NPC whose Id is 20000 turns toward the player but opens no
                    // dialog.
                    if (id != 20000)
                    {
                        Singleton<NpcDialogModel>.Instance.CurrentNpcId = (uint)display.GetVo().Id;
                        Singleton<NpcDialogView>.Instance.OpenView();
                    }
                    break;
                case DisplayConsts.DISPLAY_NPC:

                    // NpcId comes from the NPC config, while display.GetVo().Id below is the
                    // server-side instance Id.
                    uint npcId = display.GetMeVoByType<NpcVo>().NpcId;
                    ActionControler npcControl = display.Controller as ActionControler;
                    if (npcControl != null && AppMap.Instance.me != null && AppMap.Instance.me.GoBase != null)
                    {
                        npcControl.SmoothAngleChange(AppMap.Instance.me.GoBase.transform.position);
                    }
                    // NPCs whose Id is in DiggerModle.list_NpcId open MysticalFBView instead of
                    // the dialog.
                    if (DiggerModle.list_NpcId.Contains((int)npcId))
                    {
                        Singleton<MysticalFBView>.Instance.OpenView(display);
                    }
                    else
                    {
                        Singleton<NpcDialogModel>.Instance.CurrentNpcId = npcId;
                        Singleton<NpcDialogView>.Instance.ServerNpcId = (uint) display.GetVo().Id;
                        // ServerNpcId must be assigned first, because it is the argument read here
                        // and by the dialog opened next.
                        Singleton<GuildMode>.Instance.GetRobberMapInfo(Singleton<NpcDialogView>.Instance.ServerNpcId);
                        Singleton<NpcDialogView>.Instance.OpenView();
                    }
                    break;
                case DisplayConsts.DISPLAY_FUNC_PLAYER:
                    {
                        PlayerVo pVo = display.GetVo() as PlayerVo;
                        // Other players' info opens only on wild maps; clicking yourself only logs
                        // a warning.
                        if (pVo.Id != MeVo.instance.Id && MapParser.Instance.MapVo.type == (uint)MapType.WILD)
                        {
                            Singleton<SeeOtherInfoAlert>.Instance.OpenView(pVo);
                        }
                        if (pVo.Id == MeVo.instance.Id)
                            Debug.LogWarning("click me");
                    }
                    break;
                case DisplayConsts.DISPLAY_MONSTER:
                    {
                        // id_t is the instance Id sent in requests, while monsterId picks the
                        // behaviour; other monsters do nothing on click.
                        var id_t = Convert.ToUInt32(display.GetVo().Id);
                        MonsterVo monsterVo = display.GetVo() as MonsterVo;
                        switch (monsterVo.monsterId)
                        {
                            case DiggerModle.DiggerMonsterId:
                                Singleton<DiggerModle>.Instance.Request67_3(id_t);
                                break;
                            case DiggerModle.DiggerBoxId:
                                {
                                    SysMonsterVo monsterVo_t = BaseDataMgr.instance.GetDataById<SysMonsterVo>(DiggerModle.DiggerBoxId);
                                    SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4900);
                                    // The first parsed reward value picks the name color, and the
                                    // second is shown in the message.
                                    int[] rewards = StringUtils.GetArrayStringToInt(monsterVo_t.goods_normal);
                                    string nameColor, colorHexStr;
                                    GoodsConst.GetNameColor((uint)rewards[0], out nameColor, out colorHexStr);
                                    // Clamped at zero, e.g. a limit of 3 with 5 boxes opened gives
                                    // -2, shown as 0.
                                    int leftTimes = Singleton<DiggerModle>.Instance.doubleLimitTimes - Singleton<DiggerModle>.Instance.boxTimes;
                                    if (leftTimes < 0) leftTimes = 0;
                                    // Request67_6 is sent only when the player confirms the alert.
                                    ConfirmMgr.Instance.ShowOkCancelAlert2(
                                        string.Format(LanguageManager.GetWord("ClickEventHandler_100"), priceVo.gold[0], rewards[1], nameColor, Singleton<DiggerModle>.Instance.doubleLimitTimes, leftTimes),
                                        "DIGGER_BOX",
                                        () => Singleton<DiggerModle>.Instance.Request67_6(id_t)
                                        );
                                }
                                break;
                        }
                    }
                    break;
                case DisplayConsts.DISPLAY_USELESS://挂机点
                    {
                        UIGuideConst.openByUIGuideID(UIGuideConst.UI_GUILD_ANIMAL);
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// A null clicker is ignored, so any target already saved stays pending.
        /// </summary>
        public static void SaveClicker(BaseDisplay clicker)
        {
            if (clicker == null)
            {
                return;
            }
            _display = clicker;
        }

        public static BaseDisplay GetClicker()
        {
            return _display;
        }

        public static void RemoveClicker()
        {
            _display = null;
        }

        /// <summary>
        /// Compares squared distances against 1.5488 and reports a hit if either check passes. For
        /// example, with the player at (0,0,0) and the target at (1,0,1), the first value is 2 and
        /// fails. If the collider centre maps to (0.5,0,0.5), the second value is 0.5 and passes.
        /// Without a collider, playerDistance stays at 1.5488 and fails its strict test, so only
        /// the first check decides.
        /// </summary>
        public static bool IsHit()
        {
            if (_display == null)
            {
                return false;
            }
            // Measures from the mount when the player is mounted, otherwise from the clothing
            // object.
            GameObject go = AppMap.Instance.me.GoMount==null?AppMap.Instance.me.GoCloth:AppMap.Instance.me.GoMount;
            GameObject clicker = _display.GoCloth;
            if (go == null || clicker == null)
            {
                return false;
            }
            float distance = (go.transform.position - clicker.transform.position).sqrMagnitude;
            float playerDistance = 1.5488f;
            BoxCollider box = go.GetComponent<BoxCollider>();
            if (box != null)
            {
                playerDistance = (go.transform.TransformPoint(box.center) - clicker.transform.position).sqrMagnitude;
            }
            return distance <= 1.5488f || playerDistance < 1.5488f;
        }

    }
}
