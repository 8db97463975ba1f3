/*
 * Keeps the client state for treasure digging: the dig positions from the server, the last dig's
 * result list, box counters and the dig item in use. GetDiggerInfo turns each position into a run
 * path for item 100019 or 100020. AutoWabao closes the views and auto-walks to that path, and on
 * arrival ShowDiggerIcon raises the ShowTips flag. A dig result opens DiggerView, keeps its first
 * entry as the reward, pads the list with display items from config and shuffles it. After
 * claiming, getRewardAfter shows the reward, and nextWaBao may use another item so the next
 * GetDiggerInfo auto-walks again.
 */
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using com.game.autoroad;
using com.game.module.map;
using Com.Game.Module.CommonNewItemsAlert;
using com.u3d.bases.display.controler;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.effect;

namespace Assets.Scripts.com.game.module.WaBao
{
    class DiggerModle :BaseMode<DiggerModle>
    {
        public const int UPDATE_DIGGEREWARD = 1;
        public const uint DiggerMonsterId = 670001;
        public const uint DiggerBoxId = 670002;
        /// <summary>
        /// Backing field of ShowTips: set when the auto-walk arrives, cleared when a dig result
        /// comes in.
        /// </summary>
        private bool _showIsWAbao = false;

        public List<PCustomDataType.PDiggerPos> listDiggerPos;
        public List<PCustomDataType.PDiggerTreasure> listDiggerResult;

        /// <summary>
        /// Run path for dig item 100019 (low) and for every other dig item (high). Each is set by
        /// GetDiggerInfo and reset to null after a dig with that item.
        /// </summary>
        public RunPathVo CurRunPathVo_low;
        public RunPathVo CurRunPathVo_High;
        public static List<uint> list_DiggerId = new List<uint> { 100019, 100020};
        public static List<int> list_NpcId = new List<int> { 100135, 100136, 100137 };

        public override bool ShowTips
        {
            get { return _showIsWAbao; }
            set { _showIsWAbao = value; }
        }

        /// <summary>
        /// Holds the last random insertion index used by listSort.
        /// </summary>
        public int pos;
        public ushort boxTimes;
        public byte doubleLimitTimes;

        /// <summary>
        /// The first entry of the last dig result, used by getRewardAfter and nextWaBao.
        /// </summary>
        private byte rewardType;
        private uint rewardGoodsId;
        private uint rewardNum;
        /// <summary>
        /// Dig item in use. AutoWabao sets it, and Request67_2, addShowItemToList and nextWaBao
        /// read it.
        /// </summary>
        public uint goodsId;
        /// <summary>
        /// Set by nextWaBao; the next GetDiggerInfo with positions clears one of them and
        /// auto-walks for that item.
        /// </summary>
        public bool isFirstRequest_low = false;
        public bool isFirstRequest_high = false;

        public void GetDiggerInfo(DiggerInfoMsg_67_1 message)
        {
            listDiggerPos = message.list;
            if (listDiggerPos.Count > 0)
            {
                foreach (PCustomDataType.PDiggerPos item in listDiggerPos)
                {
                    // A later position for the same item overwrites the earlier path. Server x and
                    // y are passed as world x and z to getWabaoNewPoint.
                    if (item.goods == 100019)
                    {
                        UnityEngine.Vector3 sitePoint = Singleton<MapControl>.Instance.getWabaoNewPoint(item.mapId, new UnityEngine.Vector3(item.x, 0, item.y));
                        CurRunPathVo_low = new RunPathVo(item.mapId, sitePoint.x, sitePoint.z);
                    }
                    else if (item.goods == 100020)
                    {
                        UnityEngine.Vector3 sitePoint = Singleton<MapControl>.Instance.getWabaoNewPoint(item.mapId, new UnityEngine.Vector3(item.x, 0, item.y));
                        CurRunPathVo_High = new RunPathVo(item.mapId, sitePoint.x, sitePoint.z);
                    }
                }
            }
            // The low flag is checked first, and a call starts at most one auto-walk.
            if (isFirstRequest_low && listDiggerPos.Count > 0)
            {
                isFirstRequest_low = false;
                AutoWabao(100019);
                return;
            }
            if (isFirstRequest_high && listDiggerPos.Count > 0)
            {
                isFirstRequest_high = false;
                AutoWabao(100020);
                return;
            }
            
        }
        public const uint BOSSMIN_ID = 610280;
        public const uint BOSSMAX_ID = 610281;
        public const uint GOLDTREE_ID = 900147;
        public const uint BOX_ID = 900151;
        public const uint MysticalFB_ID = 900149; 

        /// <summary>
        /// 挖宝寻路
        /// </summary>
        /// <param name="goodsId"></param>
        public void AutoWabao(uint goodsId)
        {
            // Walks for every position whose goods matches. Any goods other than 100019 uses the
            // high path, which must already have been set by GetDiggerInfo.
            if (listDiggerPos != null)
            {
                foreach (PCustomDataType.PDiggerPos item in listDiggerPos)
                {
                    if (item.goods == goodsId)
                    {
                        this.goodsId = goodsId;
                        RunPathVo pathVo = (goodsId == 100019 ? CurRunPathVo_low : CurRunPathVo_High);
                        ViewManager.CloseAllView();

                        SysMapVo sysMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(pathVo.MapId);
                        // The map name is wrapped in NGUI colour markup before being inserted into
                        // the message.
                        string showWord = String.Format(LanguageManager.GetWord("DiggerModle_100") ,"[279800]"+sysMapVo.name + "[-]");

                        MessageManager.Show(showWord, MessageManager.ShowType.NORMAL);

                        // ShowDiggerIcon is passed as the callback for the move.
                        AutoRoad.intance.moveTo(pathVo, this.ShowDiggerIcon);

                        // If the player stands on a transfer point whose configured type is 3 and
                        // the route has steps, the scene change to the first route entry starts at
                        // once.
                        MapTransferVo transferVo = global::com.game.AppMap.Instance.CheckTransformPos(global::com.game.AppMap.Instance.me.Controller.transform.position);
                        if( transferVo != null)
                        {
                            SysTransPosVo pos = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transferVo.id);
                            if (pos!=null && pos.type==3 && AutoRoad.intance.rolePaths.Count > 0)
                            {
                                Singleton<MapMode>.Instance.changeScene(AutoRoad.intance.rolePaths[0]);
                            }
                        }
                    }
                }
            }
        } 

        public bool listDiggerPosCountsId(uint goodsId)
        {
            if (listDiggerPos != null)
            {
                foreach (PCustomDataType.PDiggerPos item in listDiggerPos)
                {
                    if (item.goods == goodsId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void GetListDiggerResult(DiggerDoMsg_67_2 message)
        {
            // message.list must hold at least one entry, since its first entry is read as the
            // reward.
            Singleton<DiggerView>.Instance.OpenView();
            listDiggerResult = message.list;
            rewardType = message.list[0].type;
            rewardGoodsId = message.list[0].id;
            rewardNum = message.list[0].num;
            
            // listDiggerResult is the same list object as message.list here, so the display items
            // are appended to it before listSort copies everything into a new shuffled list.
            addShowItemToList();
            listDiggerResult = listSort(message.list);

            if (message.goods == 100019)
            {
                CurRunPathVo_low = null;
                _showIsWAbao = false;
            }
            else
            {
                CurRunPathVo_High = null;
                _showIsWAbao = false;
            }
            // DataUpdate(1) matches UPDATE_DIGGEREWARD.
            DataUpdate(1);
        }

        /// <summary>
        /// 小wabao闪动提示
        /// </summary>
        /// <param name="controler"></param>
        public void ShowDiggerIcon(BaseControler controler)
        {
            MessageManager.Show(LanguageManager.GetWord("DiggerModle_200"), MessageManager.ShowType.NORMAL);
            _showIsWAbao = true;
        }

        /// <summary>
        /// 挖宝奖励排序
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<PCustomDataType.PDiggerTreasure> listSort(List<PCustomDataType.PDiggerTreasure> list)
        {
            // Takes the elements from last to first and inserts each at a random index below the
            // new list's current count. The input list is left unchanged and a new list is
            // returned. Example: with three elements, the first two insertions always go to index
            // 0, and the third goes to index 0 or 1.
            System.Random random = new System.Random();
            List<PCustomDataType.PDiggerTreasure> listDiggerTreasure = new List<PCustomDataType.PDiggerTreasure>();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                pos = random.Next(listDiggerTreasure.Count);
                listDiggerTreasure.Insert(pos, list[i]);
            }
            return listDiggerTreasure;
        }

        /// <summary>
        /// 获取其余显示的ItemId
        /// </summary>
        private void addShowItemToList()
        {
            // The box item's other field is parsed as a number and matched against SysDigger.type.
            // It throws if that text is not numeric.
            SysItemVo boxMes = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            uint boxNumber = uint.Parse(StringUtils.GetValueString(boxMes.other));
            List<SysDigger> listDigger = BaseDataMgr.instance.GetDataListByType<SysDigger>();
            SysDigger IsLvlData = null;
            SysDigger OrdinaryData = null;
            // OrdinaryData ends as the last row of the table. IsLvlData becomes the last row with
            // the matching type whose lvl is at least the player's level, and falls back to the
            // last row when none matches.
            foreach (SysDigger item in listDigger)
            {
                OrdinaryData = item;
                if (item.type == boxNumber && MeVo.instance.Level <= item.lvl)
                {
                    IsLvlData = item;
                }
            }
            if (IsLvlData == null)
            {
                IsLvlData = OrdinaryData;
            }
            // show is read in triples of type, id and num. Example: {1,100,2, 2,200,1} adds
            // (1,100,2) and (2,200,1); its length must be a multiple of 3.
            for (int i = 0; i < IsLvlData.show.Length; i += 3)
            {
                PCustomDataType.PDiggerTreasure pGoods = new PCustomDataType.PDiggerTreasure();
                pGoods.type = (byte)IsLvlData.show[i];
                pGoods.id = (uint)IsLvlData.show[i + 1];
                pGoods.num = (uint)IsLvlData.show[i + 2];
                listDiggerResult.Add(pGoods);
            }
        }

        /// <summary>
        /// 领取奖励后在出CommonNewItemsAlertView
        /// </summary>
        public void getRewardAfter()
        {
            // Types 2 to 6 replace the goods id with a fixed constant; any other type keeps the id
            // from the dig result. The amount is never changed.
            switch (rewardType)
            {
                case 2:
                    rewardGoodsId = BOSSMIN_ID;
                    break;
                case 3:
                    rewardGoodsId = BOSSMAX_ID;
                    break;
                case 4:
                    rewardGoodsId = GOLDTREE_ID;
                    break;
                case 5:
                    rewardGoodsId = BOX_ID;
                    break;
                case 6:
                    rewardGoodsId = MysticalFB_ID;
                    break;
            }
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(rewardGoodsId, rewardNum);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            // The callback is set after addComplete so that nextWaBao runs when the alert finishes
            // with it.
            Singleton<CommonNewItemsAlertView>.Instance.CallBack = nextWaBao;
        }
        private void nextWaBao()
        {
            // Continues only when the reward type is 1 and the bag still holds the same dig item.
            // It uses one and flags the item so the next position info auto-walks again.
            if (rewardType == 1 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
            {
                PCustomDataType.PGoods pgoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId);
                Singleton<GoodsControl>.Instance.UseGoods(pgoods.id);
                if (goodsId == 100019)
                {
                    isFirstRequest_low = true;
                }
                else
                {
                    isFirstRequest_high = true;
                }
            }
        }

        internal void UpdateBoxTimes(ushort times, byte doubleLimitTimes)
        {
            this.boxTimes = times;
            this.doubleLimitTimes = doubleLimitTimes;
        }

        public void Request67_1()
        {
            // Each request writes its payload through Module_67 and sends it under module 67 with
            // a matching sub-id; replies come back to DiggerControl.
            MemoryStream memory = new MemoryStream();
            Module_67.write_67_1(memory);
            global::com.game.AppNet.gameNet.send(memory, 67, 1);

        }

        public void Request67_2()
        {
            MemoryStream memory = new MemoryStream();
            // Sends the goodsId field, so AutoWabao must have set it for the intended item.
            Module_67.write_67_2(memory, goodsId);
            global::com.game.AppNet.gameNet.send(memory, 67, 2);

        }
        public void Request67_3(uint tree_id)
        {
            MemoryStream memory = new MemoryStream();
            Module_67.write_67_3(memory, tree_id);
            global::com.game.AppNet.gameNet.send(memory, 67, 3);

        }
        public void Request67_4()
        {
            MemoryStream memory = new MemoryStream();
            Module_67.write_67_4(memory);
            global::com.game.AppNet.gameNet.send(memory, 67, 4);

        }
        /// <summary>
        /// 领取箱子奖励
        /// </summary>
        /// <param name="boxId"></param>
        public void Request67_6(uint boxId)
        {
            MemoryStream memory = new MemoryStream();
            Module_67.write_67_6(memory, boxId);
            global::com.game.AppNet.gameNet.send(memory, 67, 6);

        }

    }
}
