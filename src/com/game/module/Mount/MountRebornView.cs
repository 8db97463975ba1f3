/*
 * Panel for rebirthing one mount. For each talent row it shows the current limit, the limit after
 * the next reborn and a percentage, plus the change in reborn level and the soul item cost against
 * the bag count. OpenView(mountId) stores the id and opens the panel. After it opens, update reads
 * the table row, the mount list in MountMode and GetAtt for the current and the next reborn level.
 * The reborn button sends the request through MountControl, and the panel closes when MountMode
 * raises UPDATE_REBORN.
 */
using System;
using System.Collections.Generic;

using com.game.module.test;
using com.game.data;
using UnityEngine;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;

namespace com.game.module.Mount
{
    class MountRebornView : BaseView<MountRebornView>
    {
        public override string url
        {
            get { return "UI/Mount/MountRebornView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        private ItemContainer item;
        /// <summary>
        /// Each entry holds the name, now, reborn and next labels of one child of the talent node,
        /// in that order, and update indexes them 0 to 3.
        /// </summary>
        private List<UILabel[]> listTalent;
        private UILabel labelReborn;
        private uint mountId;
        private PMount pMount;

        protected override void Init()
        {
            base.Init();
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
            item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            listTalent = new List<UILabel[]>();
            foreach(Transform trans in this.FindInChild<Transform>("talent"))
            {
                UILabel[] labels = new UILabel[] { trans.Find("name").GetComponent<UILabel>(),
                trans.Find("now").GetComponent<UILabel>(),trans.Find("reborn").GetComponent<UILabel>(),trans.Find("next").GetComponent<UILabel>()
                };
                listTalent.Add(labels);
            }
            labelReborn = this.FindInChild<UILabel>("reborn");
            this.FindInChild<Button>("btnReborn").onClick = onReborn;
        }

        private void onReborn(GameObject go)
        {
            // Does nothing until update has found the mount in the list.
            if(pMount!=null)
                Singleton<MountControl>.Instance.Reborn(pMount.mountId);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<MountMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<MountMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only events sent by the mount model are handled.
            if (sender == Singleton<MountMode>.Instance)
            {
                if (code == MountMode.UPDATE_REBORN)
                {
                    CloseView();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            update();
        }

        private void update()
        {
           // Any exception is caught and logged, and the labels keep whatever had been written
           // before it.
           try
            {
                SysMount sysMount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                List<PMount> mounts = Singleton<MountMode>.Instance.MountList;
                // Without the table row or the mount list, nothing is shown or changed.
                if (sysMount == null || mounts == null)
                    return ;
                pMount = mounts.Find(o => o.mountId == mountId);
                // A mount that is not owned counts as reborn level 0.
                byte proReborn = pMount == null ? (byte)0 : pMount.transLvl;
                uint[][] atts =Singleton<MountMode>.Instance.GetAtt(mountId, proReborn);
                // After ++, proReborn holds the next level and proReborn - 1 the current one.
                // Example: transLvl 2 reads atts at level 2 and nextArr at level 3.
                uint[][] nextArr = Singleton<MountMode>.Instance.GetAtt(mountId, ++proReborn);
                // atts needs at least as many rows as there are label sets.
                for (int i = 0; i < listTalent.Count; i++)
                {
                    listTalent[i][0].text = LanguageManager.GetWord("Role.Attr" + atts[i][0]) + LanguageManager.GetWord("MountRebornView_100");
                    listTalent[i][1].text = atts[i][2].ToString();
                    // At the last reborn level the next column is hidden and the reborn column
                    // shows a fixed word.
                    if (nextArr==null)
                    {
                        NGUITools.SetActive(listTalent[i][3], false);
                        listTalent[i][2].text = LanguageManager.GetWord("MountRebornView_200");
                    }
                    else
                    {
                        NGUITools.SetActive(listTalent[i][3], true);
                        // Shows 100 plus 50 for each current reborn level, so level 2 shows 200.
                        listTalent[i][3].text = string.Format("[279800]{0}[-]",((proReborn-1)*50+100).ToString());
                        listTalent[i][2].text =nextArr[i][2].ToString(); ;
                    }
                }
                // The reborn text is built without color, with current as proReborn - 1 and next
                // as proReborn.
                string current = Singleton<MountMode>.Instance.GetRebornString((byte)(proReborn - 1), false);
                string next = Singleton<MountMode>.Instance.GetRebornString(proReborn, false);
                labelReborn.text = nextArr==null?current: current + " → [279800]" + next + "[-]";

                 int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMount.soul_id);
                item.setGoods(sysMount.soul_id, 0, true);
                // rebirth_cost is indexed by the current level, so going from 0 to 1 costs
                // rebirth_cost[0]. At the last level the need is 0.
                uint needCount =(uint)(nextArr == null ? 0 : sysMount.rebirth_cost[(proReborn - 1)]);
                item.setItemCount(needCount,true,false);
                // The number turns red when the bag holds fewer soul items than needed.
                item.labelNumber.color = count >= needCount ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
                item.updateGoodsSprite();

            }
            catch (Exception)
            {
                Debug.LogError("更新坐骑转生信息出错" );
            }
            

           
        }

        /// <summary>
        /// The id must be set before the open, because update reads it after the view opens.
        /// </summary>
        public void OpenView(uint mountId)
        {
            this.mountId = mountId;
            OpenView();
        }
    }
}
