/*
 * Fills the world boss damage ranking panel, which BossView binds to its topList child and which
 * is kept after closing. Opening hides the panel and asks BossMode for the ranking. When BossMode
 * raises UPDATE_HURT_RANK, the panel shows again with the player's own rank and damage. Each
 * ranked role gets one row, with its reward read from SysWorldbossRewardVo by rank, and a time
 * label chosen by CheckTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.utils;
using com.game.module.SystemData;
using com.game.Public.UICommon;

namespace Com.Game.Module.Boss
{
    public class BossTopListView : BaseView<BossTopListView>
    {

        private UIGrid grid;
        private GameObject itemModel;
        private UILabel labMyNum;
        private UILabel labMyFight;
        private UILabel labTime;


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }


        protected override void Init()
        {
            grid = FindInChild<UIGrid>("Items/grid");
            // The child named 0 is the template, and it starts hidden. Row 0 reuses this child
            // itself because it already carries that name; later rows are clones named 1, 2 and so
            // on.
            itemModel = NGUITools.FindChild(grid.gameObject, "0");
            itemModel.SetActive(false);
            labMyNum = this.FindInChild<UILabel>("myNum");
            labMyFight = this.FindInChild<UILabel>("myFightNum");
            labTime = this.FindInChild<UILabel>("updateTime");
            datas = BaseDataMgr.instance.GetDicByType<SysWorldbossRewardVo>();
        }

        protected override void HandleAfterOpenView()
        {
            // The panel stays hidden until BossMode reports UPDATE_HURT_RANK, which makes it
            // visible again.
            gameObject.SetActive(false);
            Singleton<BossMode>.Instance.GetTopRank();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_HURT_RANK)
            {
                gameObject.SetActive(true);
                var info = Singleton<BossMode>.Instance.hurtRank;
                string div = info.myRank.ToString();
                // A rank of zero or less means the player is unranked, so a text is shown instead
                // of a number.
                if (info.myRank <= 0)
                {
                    div = LanguageManager.GetWord("BossTopListView_100");
                }
                labMyNum.text = div;
                labMyFight.text = info.myTotalDamge.ToString();

                for (int i = 0; i < info.rankList.Count; i++)
                {
                    GameObject go = NGUITools.FindChild(grid.gameObject, i.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(grid.gameObject, itemModel);
                        go.name = i.ToString();
                    }
                    InitItem(go, info.rankList[i], i);
                }
                grid.Reposition();
            }
        }

        private Dictionary<uint, object> datas;
        private void InitItem(GameObject item, PCustomDataType.PDamageRankRole pdr, int index)
        {
            item.SetActive(true);
            UISprite numSprite = NGUITools.FindInChild<UISprite>(item, "num");
            UILabel numLabel = NGUITools.FindInChild<UILabel>(item, "num");
            UISprite tagSprite = NGUITools.FindInChild<UISprite>(item, "Sprite");
            tagSprite.spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";

            // Indexes 0 to 2 show a rank sprite for ranks 1 to 3. From index 3 on, the label shows
            // the rank number instead: for example, index 4 shows 5.
            if (index <= 2) // 1-3
            {
                numSprite.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                numLabel.enabled = false;
                numSprite.enabled = true;
            }
            else
            {
                numSprite.enabled = false;
                numLabel.enabled = true;
                numLabel.text = (index + 1).ToString();
            }
            Button name= NGUITools.FindInChild<Button>(item, "btn_name");
            name.onClick = (go) => { Singleton<OtherInfoView>.Instance.OpenView(pdr.id); };
            name.label.text = ColorConst.Color2Text("[u]"+pdr.name+"[-]");
            UILabel vipLabel = NGUITools.FindInChild<UILabel>(item, "vipLv");
            vipLabel.text = pdr.vip.ToString();
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK) 
            {
                NGUITools.SetActive(vipLabel,false);
            }
            NGUITools.FindInChild<UILabel>(item, "fightNum").text = pdr.totalDamage.ToString();
            // The reward row is looked up by rank through the dictionary indexer, so a rank with
            // no row in the table throws.
            SysWorldbossRewardVo vo = datas[(uint)(index + 1)] as SysWorldbossRewardVo;
            int[] reward = StringUtils.GetArrayStringToInt(vo.reward);
            // The reward string is read as pairs. Each pass writes the same gold label, so the
            // label ends up showing the second value of the last pair.
            int rewardCount = reward.Length / 2;
            for (int j = 0; j < rewardCount; j++)
            {
               NGUITools.FindInChild<UILabel>(item, "gold").text = reward[j * 2 + 1].ToString();
            }
            DateTime now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            // Before the start, the label pairs the end time with the time 24 hours earlier. After
            // the end, it pairs the end time with now. During the activity, a third text is shown
            // with now.
            if (CheckTime(now) == 1)
            {
                labTime.text = string.Format(LanguageManager.GetWord("BossTopListView_200") + Singleton<BossMode>.Instance.ActivityTime.Split('-')[1], TimeUtil.GetTime(ServerTime.Instance.Timestamp - 24 * 3600));
            }
            else if (CheckTime(now) == 2)
            {
                labTime.text = string.Format(LanguageManager.GetWord("BossTopListView_300") + Singleton<BossMode>.Instance.ActivityTime.Split('-')[1], now);
            }
            else
                labTime.text = string.Format(LanguageManager.GetWord("BossTopListView_400"), now);
        }
        int startTime = 0, endTime = 0;
        public byte CheckTime(DateTime time)
        {
            // The parsed bounds are cached on first use. A start of 00:00 parses to 0, so it is
            // parsed again on every call.
            if (startTime <= 0)
            {
                string[] timeStr = Singleton<BossMode>.Instance.ActivityTime.Split(new char[] { '-', ':' }, StringSplitOptions.RemoveEmptyEntries);
                // Times become HHMM numbers: for 20:00-20:30, timeStr is 20, 00, 20, 30, so
                // startTime is 2000 and endTime is 2030.
                startTime = int.Parse(timeStr[0]) * 100 + int.Parse(timeStr[1]);
                endTime = int.Parse(timeStr[2]) * 100 + int.Parse(timeStr[3]);
            }

            int h = int.Parse(string.Format("{0:HH}", time));
            int m = int.Parse(string.Format("{0:mm}", time));
            int now = h * 100 + m;
            // With those bounds, 19:45 gives 1945 and returns 1, 20:45 returns 2, and 20:00
            // through 20:30 inclusive return 0.
            if (now < startTime)
            {
                return 1;
            }
            else if (now > endTime)
            {
                return 2;
            }
            return 0;
        }
    }
}
