/*
 * Wraps the UI of one exploration entry. The constructor finds the child widgets and wires the
 * buttons. updateView fills the entry from a SysExploration row, and the button handlers use that
 * row's map id. Fighting is blocked when the entry limit is reached or the end timestamp is still
 * ahead; otherwise it changes scene. Sweeping goes through one or two confirm dialogs before
 * requesting a fast fight.
 */
using UnityEngine;
using Com.Game.Module.Exploration;
using com.game.manager;
using System.Collections.Generic;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.module.map;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Exploration
{
    class ExplorationItemView
    {
        public GameObject gameObject;

        private GameObject starsParetObj;
        private GameObject itemsParetObj;


        //战斗按钮
        public Button btnFight;
        //扫荡按钮
        public Button btnSweep;
        //标题
        private UILabel txtTitle;
        //描述
        private UILabel txtDesc;
        /// <summary>
        /// 图片
        /// </summary>
        private UISprite pic;
        /// <summary>
        /// 问号按钮
        /// </summary>
        private Button btnQuestion;
        /// <summary>
        /// 星形
        /// </summary>
        private List<UISprite> stars;

        private List<ItemContainer> items;
        public GameObject tips;

        public ExplorationItemView(GameObject go)
        {
            this.stars = new List<UISprite>();
            this.items = new List<ItemContainer>();
            this.gameObject = go;
            this.init();
        }

        public void init()
        {
            btnFight = NGUITools.FindInChild<Button>(this.gameObject, "btn_fight");
            btnQuestion = NGUITools.FindInChild<Button>(this.gameObject, "question");

            txtTitle = NGUITools.FindInChild<UILabel>(this.gameObject, "title");
            txtDesc = NGUITools.FindInChild<UILabel>(this.gameObject, "desc");

            pic = NGUITools.FindInChild<UISprite>(this.gameObject, "pic");
            tips = NGUITools.FindChild(gameObject, "tips"); tips.SetActive(false);
            btnSweep = NGUITools.FindInChild<Button>(this.gameObject, "btn_sd");

            // The sweep button shows only at level 42 and above; below that, the fight button
            // moves to x 0.
            if (MeVo.instance.Level >= 42)
            {
                btnSweep.SetActive(true);
            }
            else
            {
                btnSweep.SetActive(false);
                btnFight.transform.localPosition = new Vector3(0, btnFight.transform.localPosition.y, 0);
            }

            this.starsParetObj = NGUITools.FindChild(this.gameObject, "stars");
            this.itemsParetObj = NGUITools.FindChild(this.gameObject, "items");

            // The stars and items parents must each have children named 1, 2 and 3.
            for (int i = 1; i <= 3; i++)
            {
                this.stars.Add(NGUITools.FindInChild<UISprite>(this.starsParetObj, i.ToString()));
                this.items.Add(NGUITools.FindChild(this.itemsParetObj, i.ToString()).AddComponent<ItemContainer>().initContainer());
            }

            this.btnQuestion.onPress = onBtnQuestinPress;
            this.btnFight.onClick = this.onFightClick;
            btnSweep.onClick = SweepOnClick;
        }


        /// <summary>
        /// Set by updateView; the question, fight and sweep handlers read map_id from it, so
        /// updateView must run first.
        /// </summary>
        public SysExploration data { get; private set; }

        public void updateView(uint id)
        {
            this.data = BaseDataMgr.instance.GetDataById<SysExploration>(id);

            this.txtTitle.text = data.name;
            this.txtDesc.text = data.desc;
            this.pic.spriteName = data.res_id.ToString();

            int i = 0;

            for (; i < 3; i++)
            {
                NGUITools.SetActive(this.stars[i], i < data.star);
            }

            // Each missing star shifts the star row 32 to the right: with 2 stars the offset is
            // 32.
            this.starsParetObj.transform.localPosition = new Vector3((3 - data.star) * 32, this.starsParetObj.transform.localPosition.y);

            int[] showList = StringUtils.GetStringToInt(data.reward_show);
            i = 0;

            for (; i < this.items.Count; i++)
            {
                if (i < showList.Length)
                {
                    this.items[i].setGoods((uint)showList[i], 0, true);
                    this.items[i].updateGoodsSprite();
                    this.items[i].SetActive(true);
                }
                else
                {
                    this.items[i].SetActive(false);
                }
            }

            // The reward row shifts 35 per unused slot: with 1 reward the offset is 70. Only the
            // first three rewards are shown.
            this.itemsParetObj.transform.localPosition = new Vector3((3 - showList.Length) * 35, this.itemsParetObj.transform.localPosition.y);
        }

        /// <summary>
        /// The tip shows while the button is held; its text is set to the map description when the
        /// press starts.
        /// </summary>
        private void onBtnQuestinPress(GameObject go, bool state)
        {
            if (state)
            {
                SysMapVo mapData = BaseDataMgr.instance.GetMapVo((uint)this.data.map_id);
                NGUITools.FindInChild<UILabel>(this.tips, "txt").text = mapData.desc;
            }
            this.tips.SetActive(state);
        }

        private void onFightClick(GameObject go)
        {
            // A positive value means endTimestamp is still ahead of server time.
            int timer = Singleton<ExplorationMode>.Instance.endTimestamp- ServerTime.Instance.Timestamp;

			// The entry limit is checked before the timer.
			if (Singleton<ExplorationMode>.Instance.data.enterCounter >= Singleton<ExplorationMode>.Instance.enterCountMax)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ExplorationItemView_100"));
                return;
            }
            else if(timer>0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("ExplorationItemView_200"));
                return;
            }
            choiceTrumpBack();
        }

        private void choiceTrumpBack()
        {

            Singleton<MapMode>.Instance.changeScene((uint)data.map_id, false);
        }

        private void SweepOnClick(GameObject go)
        {
            ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ExplorationItemView_300"), string.Empty, this.sweepBefor,
                LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"), null);
        }
        private void sweepBefor()
        {
            // A sweep needs 5 of goods 100002. If fewer are held, the diamond cost is the price
            // times the shortfall: with a price of 10 and 2 held, the cost is 30.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002) < 5)
            {
                string itemName = BaseDataMgr.instance.getGoodsVo(100002).name;
                int price = (int)BaseDataMgr.instance.GetSysPriceVos(1100).diam[0];
                int needDiam = price * (5 - (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002));
                ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), itemName, needDiam), "DAMIN_SD",
                    this.sweepFB, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"), null);
            }
            else
            {
                sweepFB();
            }
        }
        private void sweepFB()
        {
            Singleton<CopyPointMode>.Instance.ApplyFastFight((uint)data.map_id, 1);
            // Shows the waiting view for the sweep button after the fast-fight request.
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] {btnSweep});
        }
        public void destroy()
        {
            this.stars = null;
            this.items = null;
        }
    }
}
