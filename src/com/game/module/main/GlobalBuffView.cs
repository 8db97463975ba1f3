/*
 * Runs the buff button and its popup list on the main screen. UpdateBuffList rebuilds buffVOList
 * whenever the view opens or BuffMode reports a change to the player's buffs, and decides whether
 * the button is visible. Clicking the button fills a pooled GlobalBuffItem for each entry and
 * sizes the background; clicking the mask or the close button hides the list. Buff changes are
 * also forwarded to GlobalBuffMode listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.module.test;
using UnityEngine;
using com.game.consts;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using com.game.data;
using PCustomDataType;
using com.game.sound;
using Assets.Scripts.com.game.module;

namespace com.game.module.main
{
    public class GlobalBuffView : BaseView<GlobalBuffView>
    {

        private GameObject buffListView;
        private UISprite listBG;
        private Button btn_close;
        private ItemAsynCreater buffListCreater;
        private UIWidgetContainer sp_mask;
        private UIWidgetContainer btn_buff;
        private List<BuffData> buffVOList;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Wires the button and the two close targets, then hides the list and points the pooled
        /// creator at the "item" template under panel/grid.
        /// </summary>
        protected override void Init()
        {
            btn_buff = FindInChild<UIWidgetContainer>("buffIcon");
            btn_buff.onClick = OnOpenBuffList;
            btn_buff.SetActive(true);

            buffListView = FindChild("list");
            buffListView.SetActive(false);

            listBG = buffListView.GetComponent<UISprite>();//获取背景控件

            sp_mask = FindInChild<UIWidgetContainer>("list/mask");//全屏幕遮罩
            sp_mask.onClick = OnHideBuffList;//全屏幕遮罩，点击事件

            btn_close = NGUITools.FindInChild<Button>(buffListView, "btn_close");//获取关闭按钮
            btn_close.onClick = OnHideBuffList;//按钮控件收到点击事件

            buffListCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(buffListView, "panel/grid"));//创建Buff列表
            buffListCreater.itemTemplete = NGUITools.FindChild(buffListCreater.gameObject, "item"); //模板预制
            
        }

        protected override void HandleAfterOpenView()
        {
            UpdateBuffList();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<BuffMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<BuffMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Rebuilds the list and then re-broadcasts UPDATE_BUFF, so GlobalBuffMode listeners
        /// recompute bonuses after the list is current.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<BuffMode>.Instance.UPDATE_ME_BUFF)
            {
                UpdateBuffList();
                Singleton<GlobalBuffMode>.Instance.DataUpdate(GlobalBuffMode.UPDATE_BUFF);
            }
        }


        /// <summary>
        /// Opening is skipped entirely while MainTopGongNengView is open.
        /// </summary>
        public override void OpenView()
        {
            if (Singleton<MainTopGongNengView>.Instance.IsOpened)
            {
                return;
            }
            base.OpenView();
        }
        /// <summary>
        /// Keeps only buffs that VoUtils.IsGlobalBuff accepts, then always appends a synthetic
        /// id-999999 entry that GlobalBuffItem renders from world-level data.
        /// </summary>
        private void UpdateBuffList()
        {
            buffVOList = MeVo.instance.FindtBuffAll((e) =>
            {
                return VoUtils.IsGlobalBuff(e.pBuff);
            });

            BuffData worldLevelBuff = new BuffData(new PBuff { id = 999999 });
            buffVOList.Add(worldLevelBuff);

            // Drops the synthetic entry while function 20003 is closed; the break stops after the
            // one removal.
            for (int i = 0; i < buffVOList.Count; i++)
            {
                if (buffVOList[i].id == 999999)
                {
                    if (!GameConfig.isFuncOpen(20003))
                    {
                        buffVOList.Remove(buffVOList[i]);
                        break;
                    }
                }
            }
            // Because the synthetic entry is usually present, the button mostly depends on the
            // map: it is hidden on map types 7 and 11.
            btn_buff.SetActive(buffVOList != null && buffVOList.Count > 0 && MapParser.Instance.MapVo.type != 7 && MapParser.Instance.MapVo.type!= 11);
        }

        private void OnOpenBuffList(GameObject go)
        {
            buffListView.SetActive(true);
            // Hides every pooled item first so rows left from a longer earlier list do not stay
            // visible.
            buffListCreater.SetItemListActive(false);
            for (int i = 0; i < buffVOList.Count; i++)
            {
                GlobalBuffItem buffItem = buffListCreater.GetPoolItem<GlobalBuffItem>(i);
                buffItem.SetInfo(buffVOList[i]);
            }

            // The background grows per row up to three rows, plus 40 when more entries must
            // scroll. With 5 entries and cellHeight 100 it is 136 + 2 × 100 + 40 = 376; with one
            // entry it is 136.
            int shownRows = Mathf.Min(buffVOList.Count, 3);
            listBG.height = 136 + (shownRows - 1) * (int)buffListCreater.grid.cellHeight + (buffVOList.Count > 3 ?40 : 0);

            buffListCreater.Reposition();
        }

        private void OnHideBuffList(GameObject go)
        {
            buffListView.SetActive(false);
        }

        
    }
}
