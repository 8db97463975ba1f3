using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.Public;
using Confirm = com.game.Public.Confirm;
using SDKPayData = Assets.Plugins.SDKManager.SDKPayData;
using MySDKManager = com.game.Main.MySDKManager;
using AppStart = com.game.start.AppStart;
using ServerTime = com.game.module.SystemData.ServerTime;
using WaitingView = Com.Game.Module.Waiting.WaitingView;
using CommonNewItemsAlertView = Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView;
using CommonGetTreasureView = com.game.module.GetTrumpEffectView.CommonGetTreasureView;
using GoodsMode = Com.Game.Module.Role.GoodsMode;
using GoodsControl = Com.Game.Module.Role.GoodsControl;
using MainTopRightView = com.game.module.main.MainTopRightView;
using LocalVar = com.game.Public.LocalVar;

namespace com.game.module.Mall
{
    public class MallMode : BaseMode<MallMode>
    {
        public enum FirstPayStatus
        {
            CANNOT = 1, 		// 不能领取
            CANGET = 2,			// 可以领取
            HASGET = 3			// 已领取	
        }


        public readonly int UPDATE_PAY_INFO = 1;		//支付信息更新
        public readonly int UPDATE_LIMIT_INFO = 2;		//限购信息更新
        public readonly int UPDATE_FIRST_PAY_INFO = 3;	//首充信息更新
        public readonly int UPDATE_FIRST_PAY_REWARD = 4; // 首充领取奖励更新
        public readonly int UPDATE_VIP_RED_POINT_UPDATE = 5; // 更新VIP 红点按钮

        public readonly int UPDATE_BUY_INFO = 6;		//购物更新
        public readonly int PayCD = 120; //支付冷却时间

        // MY_Mall_Prefab_Zoom_left.prefab的二段菜单容器
        public List<GameObject> list_leftItem = new List<GameObject> ();

        // 商城类型
        public Dictionary<byte, List<PCustomDataType.PLimitGoods>> limit = new Dictionary<byte, List<PCustomDataType.PLimitGoods>> ();

        public List<uint> moneyList;       //价格列表
        public int mouthCardLeftDay;		//月卡剩余天数
        public int payCdEndTimestamp;		//支付cd结束时间
        public uint PushGoodsID = 0;        //推送的限时商品ID
        public byte PushGoodsPage = 0;      //推送的限时商品类型
        public float PushGoodsCountdown = 0; //推送限时商品的倒计时 除以100
        public SysVipGiftVo nextipGiftVo; 	//下一个VIP礼包
        public uint minShowVipGiftLevel;
        public List<uint> vipGiftLevels;	//vip等级列表
        private List<PCustomDataType.PKeyString> goodsCodeInfo;	//价格列表
        private List<PCustomDataType.PKeyString> goodsCodeInfo2;	//价格列表

        private bool isChangeList = false;
        public bool IsChangeList {
            get { return isChangeList;} set { isChangeList = value; }
        }

        public bool IsOpenVIP;
        private bool _VipReadPoint = false; //会员红点按钮
        public byte subType = 1;

        private float[] limitCd = new float[5];


        public bool VipRedPoint
        {
            get
            {
                return _VipReadPoint && !IsOpenVIP;
            }
            set
            {
                _VipReadPoint = value;
                this.DataUpdate(UPDATE_VIP_RED_POINT_UPDATE);
            }
        }

        public bool IsFirstPay
        {
            get
            {
                if (nextipGiftVo == null)
                {
                    return true;
                }
                else if (nextipGiftVo.level == 0 && (firstPayStatus == FirstPayStatus.CANNOT) )
                {
                    return false;
                }else 
                {
                    return true;
                }
            }
        }

        public bool ClickFirstPay = false; //充值天禧界面打开是不需要播放首充入口动画
        public bool ShowEffect{
            get{
                return firstPayStatus == FirstPayStatus.CANNOT;
            }
        }

        public override bool ShowTips
        {
            get
            {
                return firstPayStatus == FirstPayStatus.CANGET;
            }
        }
		
		public FirstPayStatus firstPayStatus = FirstPayStatus.CANNOT;
        public bool isFirstOpenMall = true;
        public void updatePayInfo(Proto.PayPayGoodsInfoMsg_45_3 msg)
        {
            moneyList = msg.moneyList;
            mouthCardLeftDay = msg.monthCardDays;
      
            DataUpdate(UPDATE_PAY_INFO);
        }

        private byte rewardId;
        public void updateFirstPayInfo(byte type,byte rewardId)
        {
            firstPayStatus = (FirstPayStatus)type;
            this.rewardId = rewardId;
            // 首充奖励领取完的状态下判断VIP等级，如果达到VIP礼包配置的等级，页面需跳转到VIP界面
            List<SysVipGiftVo> volist = BaseDataMgr.instance.GetDataListByType<SysVipGiftVo>();
            if (type == 3)
            {
                //所有的VIP礼包都领取完了，所以依然是已领取状态
                if (volist[volist.Count-1].level <= rewardId)
                {
                    firstPayStatus = FirstPayStatus.HASGET;
                    nextipGiftVo = null;
                }
                else
                {
                    foreach (var v in volist)
                    {
                        if (v.level > rewardId)
                        {
                            nextipGiftVo = v;
                            // 需要提升到下一级的VIP礼包时需要满足VIPlevel条件否则将显示不可领取状态
                            if (nextipGiftVo.level > MeVo.instance.vip)
                            {
                                firstPayStatus = FirstPayStatus.CANNOT;
                            }
                            else
                            {
                                firstPayStatus = FirstPayStatus.CANGET;
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                nextipGiftVo = volist[0];
            }

            if (vipGiftLevels == null)
            {
                vipGiftLevels = new List<uint>();
                for (int i = 0; i < volist.Count; i++)
                {
                    vipGiftLevels.Add(volist[i].level);
                }
            }
            if (volist[volist.Count - 1].level <= rewardId)
            {
                minShowVipGiftLevel = rewardId;
            }
            else
            {
                
                minShowVipGiftLevel = vipGiftLevels[vipGiftLevels.IndexOf(rewardId) + 1];
                if (type != 3 && rewardId == 0)
                {
                    minShowVipGiftLevel = rewardId;
                }
            }
            DataUpdate(UPDATE_FIRST_PAY_INFO);
        }

        public void VipUp()
        {
            List<SysVipGiftVo> volist = BaseDataMgr.instance.GetDataListByType<SysVipGiftVo>();
            if (nextipGiftVo != null)
            {
                if (volist[0] != this.nextipGiftVo)
                {
                    foreach (var v in volist)
                    {
                        if (v.level > rewardId)
                        {
                            nextipGiftVo = v;
                            // 需要提升到下一级的VIP礼包时需要满足VIPlevel条件否则将显示不可领取状态
                            if (nextipGiftVo.level > MeVo.instance.vip)
                            {
                                firstPayStatus = FirstPayStatus.CANNOT;
                            }
                            else
                            {
                                firstPayStatus = FirstPayStatus.CANGET;
                            }
                           
                            break;
                        }
                    }
                    DataUpdate(UPDATE_FIRST_PAY_INFO);
                }
               
            }


        }

        public void FirstPayRewardSucc()
        {
            if (nextipGiftVo != null && nextipGiftVo.level == 0)
            {
                //显示特效
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.OpenGodWeapon(delegate() {
                    if (Singleton<MallMode>.Instance.nextipGiftVo != null)
                    {
                        Singleton<MainTopRightView>.Instance.ShouChongOnClick(null);
                    }
                });
            }

            DataUpdate(UPDATE_FIRST_PAY_REWARD);
        }

        int CompareGoodsFunc(PCustomDataType.PLimitGoods left, PCustomDataType.PLimitGoods right)
        {
            if (left.order < right.order)
            {
                return -1;
            }
            else if (left.order > right.order)
            {
                return 1;
            }
            else if (left.id < right.id)
            {
                return -1;
            }
            else if (left.id > right.id)
            {
                return 1;
            }
            return 0;
        }

        public void updateGoodsCode(List<PCustomDataType.PKeyString> info1, List<PCustomDataType.PKeyString> info2)
        {
            this.goodsCodeInfo = info1;
            this.goodsCodeInfo2 = info2;

            #if !UNITY_EDITOR
            if (!AppStart.IsDebug())
            {
                LitJson.JsonData json = new LitJson.JsonData();
                LitJson.JsonData goodsCodes = new LitJson.JsonData();
                for (int i = 0; i < goodsCodeInfo.Count; ++i) 
                {
                    goodsCodes.Add(goodsCodeInfo[i].val);
                }
                json["goodscodes"] = goodsCodes;
                MySDKManager.SetGoodsCode(LitJson.JsonMapper.ToJson(json));
            }    
#endif
        }

		public void updateLimitInfo(Proto.MallLimitInfoMsg_15_2 msg)
        {
            if (limit.ContainsKey(msg.page))
            {
                limit[msg.page] = msg.limit;
                dictSubType [msg.page] = msg.list;
            }
            else
            {
                limit.Add(msg.page, msg.limit);
                dictSubType.Add(msg.page, msg.list);
            }

            limit[msg.page].Sort(CompareGoodsFunc);

            if (msg.page == 3)
            {
                CheckVipRedPoint();
            }

            if (isFirstOpenMall)
            {
                string mallShopListLocalInfo = LocalVar.LocalVarManager.GetString ("MallShopList", "0");
                List<PCustomDataType.PLimitGoods> listMall = getListPlimitgoods (2, 1);
                if (mallShopListLocalInfo != "0")
                {
                    if (mallListIsChange (listMall, mallShopListLocalInfo))
                    {
                        isChangeList = true;
                        LocalVar.LocalVarManager.SetString ("MallShopList", getWriteToLocalStr (listMall));
                    }
                }
                else
                {
                    isChangeList = true;
                    LocalVar.LocalVarManager.SetString ("MallShopList", getWriteToLocalStr (listMall));
                }
            }

            DataUpdate(UPDATE_LIMIT_INFO);
        }

        string getWriteToLocalStr(List<PCustomDataType.PLimitGoods> Mall_fqlist)
        {
            string result=string.Empty;
            if (Mall_fqlist != null && Mall_fqlist.Count > 0)
            {
                for (int i = 0; i < Mall_fqlist.Count; i++)
                {
                    if (i == 0)
                    {
                        result += Mall_fqlist [i].id.ToString();
                    }
                    else
                    {
                        result = result + "," + Mall_fqlist [i].id.ToString();
                    }
                }
            }
            return result;
        }

        bool mallListIsChange(List<PCustomDataType.PLimitGoods> Mall_fqlist,string mallListLocalStr)
        {
            string[] arr = mallListLocalStr.Split (',');
            List<string> listArr = new List<string> (arr);
            for (int i = 0; i < Mall_fqlist.Count; i++)
            {
                if (!listArr.Contains (Mall_fqlist [i].id.ToString ()))
                {
                    return true;
                }
            }
            return false;
        }

        public void CheckVipRedPoint()
        {
            this.VipRedPoint = false;
            byte pageType = 3;
            if (!Singleton<MallMode>.Instance.limit.ContainsKey(pageType))
            {
                return;
            }

            List<PCustomDataType.PLimitGoods> listPGoods = Singleton<MallMode>.Instance.limit[pageType];
            int count = listPGoods.Count;

            foreach (PCustomDataType.PLimitGoods pGoods in listPGoods)
            {
                bool isFix = MeVo.instance.vip >= pGoods.vipLimit;
                bool isLimitGet = pGoods.saleType != 1 && pGoods.count == 0 && isFix && pGoods.sum != 0;
                if (!isLimitGet && isFix)
                {
                    this.VipRedPoint = true;
                    break;
                }
            }
        }

        public void updateGiftGoods(Proto.MallGiveGoodsMsg_15_3 msg)
        {
            PCustomDataType.PLimitGoods limitGoods = GetLimitGoods(msg.page, msg.id);
            if (limitGoods.saleType == 6) {
                limitGoods.sum = limitGoods.sum = msg.restServerNum;
                DataUpdate(UPDATE_BUY_INFO);
            }
            // 用以额度实时更新
            limitGoods.giveMax = msg.giveMax;
        }
		
		public void updateBuyGoods(Proto.MallBuyGoodsMsg_15_1 msg)
		{
            PCustomDataType.PLimitGoods pg = GetLimitGoods(msg.page, msg.id);
            if (pg.saleType == 6)
            {
                pg.sum = (pg.sum == uint.MaxValue) ? uint.MaxValue : (pg.sum > msg.num ? pg.sum - msg.num : 0);
                pg.count = (pg.count == uint.MaxValue) ? uint.MaxValue : (pg.count > msg.num ? pg.count - msg.num : 0);
                DataUpdate(UPDATE_BUY_INFO);
            }
			else if (pg.count > 0)
			{
                pg.count -= msg.num;
				DataUpdate(UPDATE_BUY_INFO);
			}

            //快速挑战 （赛季自动战斗卡（400027）直接使用）
            if (pg.items.Count == 1 && pg.items[0].key == 400027)
            {
                PCustomDataType.PGoods pItem = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(400027);
                if (pItem == null)
                {
                    return;
                }
                Singleton<GoodsControl>.Instance.UseGoodsMany((uint)pItem.id,(ushort)msg.num);
            }
            else
            {
                #region 弹出toast
                uint vipLeveUpitem = 900166;
                for (int i = 0; i < pg.items.Count; i++)
                {
                    int itemIndex = i;
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(pg.items[itemIndex].key, pg.items[itemIndex].val * msg.num);
                    //vip道具特效
                    if (pg.items[itemIndex].key == vipLeveUpitem)
                    {
                        Singleton<CommonNewItemsAlertView>.Instance.CallBack = delegate ()
                         {
                             Singleton<CommonGetTreasureView>.Instance.OpenGetSpecialFromChoujiang(vipLeveUpitem, pg.items[itemIndex].val,null,true);
                         };
                    }
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                #endregion
            }
        
		}
		
		public void RemoveLimitGoods(byte page, uint id)
		{
			List<PCustomDataType.PLimitGoods> tmpList = limit[page];
			for (int i = 0; i < tmpList.Count; ++i)
			{
                if (tmpList[i].id == id)
				{
					tmpList.RemoveAt(i);
				}
			}
		}

		public PCustomDataType.PLimitGoods GetLimitGoods(byte page, uint id)
        {
            List<PCustomDataType.PLimitGoods> tmpList = limit[page];
			for (int i = 0; i < tmpList.Count; ++i)
			{
                if (tmpList[i].id == id)
				{
					return tmpList[i];
				}
			}
            return null;
        }

        public string GetGoodsCode(int price)
        {
            string codes = string.Empty;
            List<PCustomDataType.PKeyString> list = goodsCodeInfo;
            if (list != null)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i].key == price)
                    {
                        return list[i].val;
                    }
                    codes += list[i].key + ",";
                }
            }
            return string.Empty;
        }

        public void ApplyPlayerPayInfo()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_45.write_45_3(stream);
            AppNet.gameNet.send(stream, 45, 3);
        }

        public void ApplyBuyGoods(byte page, uint id, uint num)
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_15.write_15_1(stream, page, id, num);
            AppNet.gameNet.send(stream, 15, 1);
        }

        public void ApplyGiftGoods(ulong roleId, byte page, uint id, uint num)
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_15.write_15_3(stream, roleId, page, id, num);
            AppNet.gameNet.send(stream, 15, 3);
        }

        public void ApplyLimitInfo(byte page,bool force)
        {
            if (!force && ServerTime.Instance.Timestamp < limitCd[page - 1])
            {
                return;
            }
            limitCd[page-1] = ServerTime.Instance.Timestamp + 300;
            MemoryStream stream = new MemoryStream();
            Proto.Module_15.write_15_2(stream, page);
            AppNet.gameNet.send(stream, 15, 2);
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void ApplyGoodsCode()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_45.write_45_5(stream);
            AppNet.gameNet.send(stream, 45, 5);
        }

        public void ApplyPayOrderInfo(SDKPayData data)
        {
            _currentPayData = data;
            Singleton<WaitingView>.Instance.OpenView();        
            MemoryStream stream = new MemoryStream();
            Proto.Module_45.write_45_6(stream, (uint)data.amount);
            AppNet.gameNet.send(stream, 45, 6);
        }

        //瀛字充值
        public void ApplyIPayOrderInfo(SDKPayData data)
        {
            _currentPayData = data;
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            Proto.Module_45.write_45_34(stream, _currentPayData.productId);
            AppNet.gameNet.send(stream, 45, 34);
        }

        public SDKPayData _currentPayData;

        //瀛字
        public void GetIPayOrderInfo(Proto.PayAibeiCreateOrderMsg_45_34 msg)
        {
            Singleton<WaitingView>.Instance.CloseView();
            if (_currentPayData == null)
            {
                Debug.LogError("错误的45_34回调!");
                return;
            }
            _currentPayData.extInfo = msg.orderId;
            _currentPayData.extInfo2 = msg.sign;

            MySDKManager.SDKPay(_currentPayData);
            _currentPayData = null;
        }

        //U8SDK充值
        public void ApplyU8SDKInfo(SDKPayData data)
        {
            _currentPayData = data;
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            Proto.Module_45.write_45_35(stream, _currentPayData.productId);
            AppNet.gameNet.send(stream, 45, 35);
        }

        public void GetU8SDKInfo(string orderId, string extend)
        {
            Singleton<WaitingView>.Instance.CloseView();
            if (_currentPayData == null)
            {
                Debug.LogError("错误的45_34回调!");
                return;
            }
            _currentPayData.extInfo = orderId;
            _currentPayData.extInfo2 = extend;

            MySDKManager.SDKPay(_currentPayData);
            _currentPayData = null;
        }

        public void GetPayOrderInfo(Proto.PayGioneePayOrderMsg_45_6 msg)
        {
            Singleton<WaitingView>.Instance.CloseView();
            if (_currentPayData == null)
            {
                Debug.LogError("错误的45_6回调!");
                return;
            }
            _currentPayData.extInfo = msg.order;
            _currentPayData.extInfo2 = msg.submitTime;

            MySDKManager.SDKPay(_currentPayData);
            _currentPayData = null;
        }

        //根据商品id获取一条 Plimitgoods
        public PCustomDataType.PLimitGoods  GetPLimitgoods(byte pageType, uint goodsid)
        {
            List<PCustomDataType.PLimitGoods> listPGoods = null;
            if (goodsid == 0)
            {
                return null;
            }

            if (limit.ContainsKey(pageType))
            {
                listPGoods = limit[pageType];

                uint mallId = com.game.consts.MallConst.GetMallId(goodsid);
                if (mallId > 0)
                {
                    PCustomDataType.PLimitGoods pGoods = listPGoods.Find (
                    delegate (PCustomDataType.PLimitGoods o) {
                            return o.id == mallId;
                        }
                    );
                    if (pGoods != null)
                    {
                        return pGoods;
                    }
                }

                for (int i = 0; i < listPGoods.Count; i++)
                {
                    for (int j = 0; j < listPGoods[i].items.Count; j++)
                    {
                        if (listPGoods[i].items[j].key == goodsid)
                        {
                            return listPGoods[i];
                        }
                    }
                }
                return null;
            }
            return null;
        }

        //根据商品id和赠送额度自动跳转到购买界面
        public void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, Confirm.ClickCallback okFun,
            Confirm.ClickCallback cancelFun = null)
        {   
            string name = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PCustomDataType.PLimitGoods goods = GetPLimitgoods(1, itemId);
            if (goods == null)
            {
                return;
            }
            string word = null;
            if(useBindDiamond) {
                word = string.Format(LanguageManager.GetWord ("MallMode_300"), name, goods.price);
            } else {
                word = string.Format(LanguageManager.GetWord ("MallMode_200"), name, goods.price);
            }
        
            Confirm.ConfirmMgr.Instance.ShowCommonAlert2(word, confirmCommand, okFun, LanguageManager.GetWord ("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord ("ConfirmView.Cancel"), cancelFun);
        }

        #region 二级菜单列表
        Dictionary<byte, List<PCustomDataType.PSubTypeInfo>> dictSubType = new Dictionary<byte, List<PCustomDataType.PSubTypeInfo>>();
        public List<PCustomDataType.PSubTypeInfo> GetListSubTypeInfo(byte page)
        {
            if (page > 0 && dictSubType.ContainsKey(page))
            {
                return dictSubType[page];
            }
            return null;
        }

        /// <summary>
        /// 检查二级标签页是否全部数量都为空
        /// </summary>
        /// <param name="page">Page.</param>
        /// <param name="subPage">Sub page.</param>
        public void CheckSubTypeNumIsZero(byte page, byte subPage)
        {
            List<PCustomDataType.PLimitGoods> listPlimitgoods = getListPlimitgoods(page, subPage);

            if (listPlimitgoods.Count <= 0)
            {
                Singleton<MallView>.Instance.NoneObj.SetActive(false);

                //页面没有商品就收起左侧菜单以及不让入口显示
                if (limit[page].Count <= 0)
                {
                    Singleton<MallView>.Instance.TabObj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// vip小于8 或者 战力小于xx万 自动屏蔽商品
        /// </summary>
        public bool CanGif
        {
            get
            {
                if (MeVo.instance.vip < 8 ||
                    MeVo.instance.FightPoint < 30000)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }


        //通过二级菜单获取商品列表
        List<PCustomDataType.PLimitGoods> listPGoods;
        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="pageType">Page type.</param>
        /// <param name="subType">Sub type.</param>
        public List<PCustomDataType.PLimitGoods> getListPlimitgoods(byte pageType, byte subType)
        {
            List<PCustomDataType.PLimitGoods> listpl = null;
            if (listPGoods == null)
            {
                listPGoods = new List<PCustomDataType.PLimitGoods>();
            }
            else
            {
                listPGoods.Clear();
            }
            if (limit.ContainsKey(pageType))
            {
                listpl = limit[pageType];
                foreach (PCustomDataType.PLimitGoods pGoods in listpl)
                {
                    if (pGoods.subType == subType && !listPGoods.Contains(pGoods))
                    {
                        if (Singleton<Com.Game.Module.Closet.ClosetMode>.Instance.IsOwnById(pGoods.items [0].key) == false)
                        {
                            listPGoods.Add(pGoods);
                        } else
                        {
                            if ((pGoods.giveMax > 0) && (CanGif == true))
                            {
                                listPGoods.Add(pGoods);
                            }
                        }
                    }
                }
            }
            return listPGoods;
        }

        /// <summary>
        /// 新的商品列表
        /// </summary>
        /// <returns>The plimitgoods.</returns>
        /// <param name="pageType">Page type.</param>
        public List<PCustomDataType.PLimitGoods> getPlimitgoods(byte pageType)
        {
            if (limit.ContainsKey(pageType))
            {
                return limit[pageType];
            }
            return new List<PCustomDataType.PLimitGoods>();
        }

        /// <summary>
        /// 创建二段菜单
        /// </summary>
        public void MakeLeftItems(GameObject parent,byte openType, int itemsCount, GameObject subTypePrefab, List<PCustomDataType.PSubTypeInfo> list_subType)
        {
            if (parent == null || subTypePrefab == null)
            {
                return;
            }

            int idx = list_leftItem.Count;
            if (idx < itemsCount)
            {
                for (int i = 0; i < itemsCount - idx; ++i)
                {
                    GameObject item = parent.AddChild(subTypePrefab);
                    list_leftItem.Add(item);
                }
            }
            List<Assets.Scripts.com.game.module.Mall.LeftSubType> list_left_subTypeInfo = new List<Assets.Scripts.com.game.module.Mall.LeftSubType>();

            Assets.Scripts.com.game.module.Mall.LeftSubType leftSubTypeComp = null;
            for (int i = 0; i < list_leftItem.Count; i++)
            {
                if(i < itemsCount && getListPlimitgoods(openType, list_subType[i].subType).Count != 0)
                {
                    list_leftItem[i].SetActive(true);
                    Assets.Scripts.com.game.module.Mall.LeftSubType subType = list_leftItem[i].AddMissingComponent<Assets.Scripts.com.game.module.Mall.LeftSubType>();
                    subType.SetInfo(list_leftItem[i],openType, list_subType[i]);
                    list_left_subTypeInfo.Add(subType);
                    if (subType.isCurrToggle)
                    {
                        leftSubTypeComp = subType;
                    }                  
                }
                else
                {
                    list_leftItem[i].SetActive(false);
                }
            }
            //用于处理 刚打开商场 没有possion 0 的Left SubType Item 会导致没有内容显示的问题
            if (leftSubTypeComp == null || (!leftSubTypeComp.leftItem.activeInHierarchy))
            {
                for (int i = 0; i < list_left_subTypeInfo.Count; i++)
                {
                    if (list_left_subTypeInfo [i].leftItem.activeInHierarchy)
                    {
                        if (leftSubTypeComp != null)
                        {
                            leftSubTypeComp.btn_toggle.value = false;
                            leftSubTypeComp.isCurrToggle = false;
                        }
						Singleton<MallMode>.Instance.subType = list_left_subTypeInfo [i].subTypeInfo.subType;
                        list_left_subTypeInfo [i].btn_toggle.value = true;
                        break;
                    }
                }
            }
            subTypePrefab.SetActive(false);
            parent.GetComponent<UIGrid>().Reposition();
        }

        public int CompareListsubTypeFunc(PCustomDataType.PSubTypeInfo left, PCustomDataType.PSubTypeInfo right)
        {
            if (left.subType < right.subType)
            {
                return -1;
            }
            else if (left.subType > right.subType)
            {
                return 1;
            }
            return 0;
        }
        #endregion
    }
}
