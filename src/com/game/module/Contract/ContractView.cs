/*
 * Shows the contract panel: four attribute tabs, each with its running bonus total, and a list of
 * contract level rows for the selected tab. Opening the view requests the full contract list. The
 * resulting UPDATE_CONTRACT_INFO event, subscribed through RegisterUpdateHandler, refreshes all
 * tab totals and redraws the selected list from ContractMode.dic and the contract config.
 * Switching tabs redraws only the list, and Update refreshes the tab red dots from
 * ContractMode.redPointDic about once a second.
 */
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.Public.Confirm;

namespace com.game.module.Contract
{
    public class ContractView : BaseView<ContractView>
    {
        private UIToggle ckb_atk;
        private UIToggle ckb_hp;
        private UIToggle ckb_defM;
        private UIToggle ckb_defP;
        private ItemAsynCreater contLineList;

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 186;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            ckb_atk = FindInChild<UIToggle>("AttrGrid/ckb_atk");
            ckb_hp = FindInChild<UIToggle>("AttrGrid/ckb_hp");
            ckb_defM = FindInChild<UIToggle>("AttrGrid/ckb_defM");
            ckb_defP = FindInChild<UIToggle>("AttrGrid/ckb_defP");
            // tabDic links each contract type to its tab; InitListView and the red-dot and
            // attribute refreshes all iterate it.
            tabDic[ContractType.TYPE_HP] = ckb_hp;
            tabDic[ContractType.TYPE_ATK] = ckb_atk;
            tabDic[ContractType.TYPE_DEF_M] = ckb_defM;
            tabDic[ContractType.TYPE_DEF_P] = ckb_defP;
            contLineList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/list"));
            contLineList.itemTemplete = NGUITools.FindChild(contLineList.gameObject, "item");
            InitListView();
        }

        protected override void HandleAfterOpenView()
        {
            // Each open asks the server for the full list; the reply raises UPDATE_CONTRACT_INFO,
            // which UpdateInfo handles.
            Singleton<ContractControl>.Instance.ReqContractInfo();
        }

        /// <summary>
        /// Initialised with the instance, so InitListView draws the HP list first and turns on its
        /// tab.
        /// </summary>
        ContractType selectType = ContractType.TYPE_HP;
        Dictionary<ContractType, UIToggle> tabDic = new Dictionary<ContractType, UIToggle>();
        private void InitListView()
        {
            foreach (var type in tabDic.Keys)
            {
                UIToggle toggle = tabDic[type];
                toggle.parameter = type;
                toggle.onStateChange = OnStateChange;
            }
            UpdateContractListByType(selectType);
            tabDic[selectType].value = true;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ContractMode>.Instance.dataUpdatedWithParam += Instance_dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ContractMode>.Instance.dataUpdatedWithParam -= Instance_dataUpdatedWithParam;
        }

        private void Instance_dataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case ContractMode.UPDATE_CONTRACT_INFO:
                    {
                        UpdateInfo();
                    }
                    break;
                default:
                    break;
            }
        }

        private void OnStateChange(bool state)
        {
            // Only the toggle being switched on reacts, and the list is rebuilt only when the type
            // actually changes.
            if (state)
            {
                UIToggle toggle = UIToggle.current;
                ContractType type = (ContractType)toggle.parameter;
                if (selectType != type)
                {
                    UpdateContractListByType(type);
                    selectType = type;
                }
            }
        }

        private void UpdateInfo()
        {
            foreach (var type in tabDic.Keys)
            {
                UpdateAttrByType(type);
            }
            UpdateContractListByType(selectType);
        }

        /// <summary>
        /// 刷新当前属性文本
        /// </summary>
        /// <param name="type"></param>
        private void UpdateContractListByType(ContractType type)
        {
            var dic = Singleton<ContractMode>.Instance.dic;
            Dictionary<int, PCustomDataType.PContract> lvlDic = null;
            if (dic.ContainsKey(type))
            {
                lvlDic = dic[type];
            }

            // Rows come from the configured levels of the type; a level the server has not
            // reported gets null info and shows as empty.
            var contractList = BaseDataMgr.instance.GetContractDic()[type];
            for (int i = 0; i < contractList.Count; i++)
            {
                var sysVO = contractList[i];
                // Rows are pooled by index, so row i is reused for level i on each redraw.
                var lineView = contLineList.GetPoolItem<ContractLineView>(i);
                PCustomDataType.PContract info = null;
                if (lvlDic != null)
                {
                    lvlDic.TryGetValue((int)sysVO.lvl, out info);
                }
                lineView.SetInfo(sysVO, info);
            }
            contLineList.Reposition();
        }

        private void UpdateAttrByType(ContractType type)
        {
            UILabel label = tabDic[type].FindInChild<UILabel>("label");
            string name;
            int val;
            CalcAttrByType(type, out name, out val);
            label.text = string.Format(ColorConst.Attr_Format, name + "：", val);
        }

        private void CalcAttrByType(ContractType type,out string name,out int val)
        {
            // The tab label takes its attribute name from level 1's config; attribute id 33 uses
            // the localized word ContractView_100 instead.
            var sysVO = BaseDataMgr.instance.GetContractVO((int)type, 1);
            name = PlayerConst.getPropertyNameById((PropertyConst)sysVO.att[0], true);
            if (sysVO.att[0] == 33u)
            {
                name = LanguageManager.GetWord("ContractView_100");
            }
            val = 0;
            var dic = Singleton<ContractMode>.Instance.dic;
            dic.TryGetValue(type, out var lvlDic);
            // The total is att[1]×n summed over reported levels. For example, level 1 with att[1]
            // 10 and n 3, plus level 2 with att[1] 20 and n 1, gives 50.
            if (lvlDic != null && lvlDic.Count > 0)
            {
                foreach (var pc in lvlDic.Values)
                {
                    var vo = BaseDataMgr.instance.GetContractVO(pc.type, pc.lvl);
                    val +=(int) vo.att[1] * pc.n;
                }
            }
        }


        float lastUpTime =0;
        public override void Update()
        {
            // Red dots are refreshed at most about once a second; this only reads redPointDic and
            // never recomputes it.
            if(Time.time - lastUpTime > 1)
            {
                UpdateRedPoint();
                lastUpTime = Time.time;
            }
        }


        private void UpdateRedPoint()
        {
            foreach (var type in tabDic.Keys)
            {
                var toggle = tabDic[type];
                uint lvl=0;
                Singleton<ContractMode>.Instance.redPointDic.TryGetValue(type, out lvl);
                var redPoint = toggle.FindChild("hhhd");
                // A tab's red dot shows when CheckRedPoint recorded a nonzero level for its type.
                redPoint.SetActive(lvl != 0);
            }
        }
    }
}
