/*
 * Drives a panel with a countdown label, an entry count, an item count, a join button and a
 * preview monster model. Init wires the buttons and starts the model load. After opening, the view
 * sends request88_1 and fills the count labels from data already cached. RedTowerMode answers
 * through DataUpdatedWithParm, which stores a state byte and an end time in seconds and may switch
 * the countdown on. Update then calls showTime about once a second. showTime decrements the stored
 * seconds itself rather than reading a clock, so the label follows the last server value counted
 * down locally.
 */
using System;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;
using com.u3d.bases.consts;
using Object = UnityEngine.Object;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerView:BaseView<RedTowerView>
    {
        /// <summary>
        /// Both countdown prefixes are looked up once, when the view object is built. showTime
        /// picks between them by curState.
        /// </summary>
        private string startStr = LanguageManager.GetWord("RedTowerView_700");
        private string str2 = LanguageManager.GetWord("RedTowerView_800");

        private UILabel lbl_time;
        private UILabel lbl_count;
        private UILabel lbl_itemCount;

        private Button btn_join;

        private const uint goodsId = 100082;
        private UISprite icon;

        /// <summary>
        /// Gates the per-second tick in Update. DataUpdatedWithParm sets it for states 0 and 2, and
        /// showTime clears it when the count runs out or exceeds a day.
        /// </summary>
        private bool TimeUpdate = false; //是否倒计时
        /// <summary>
        /// Remaining seconds, copied from the server message and decremented by one on each
        /// displayed tick.
        /// </summary>
        private int time_end = 0; //结束时间
        /// <summary>
        /// Time.time value after which Update may run the next tick.
        /// </summary>
        private float nextShowTipsTime;
        /// <summary>
        /// Last state from DataUpdatedWithParm: 0, 1, or 2 for any other server value.
        /// </summary>
        private byte curState;

        public override string url
        {
            get { return "UI/RedTower/RedTowerView.assetbundle"; }
        }
        public override int panelID
        {
            get { return (int) PanelConst.RedTowerView; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Opens the rules window keyed by this panel's id.
            FindInChild<Button>("rule").onClick = (GameObject go) =>
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };
            // The sprite name is goodsId as text, so the CommonIcon atlas needs a sprite with that
            // name.
            icon = FindInChild<UISprite>("item/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = goodsId.ToString();

            lbl_time = FindInChild<UILabel>("item/time");
            lbl_count = FindInChild<UILabel>("item/count");
            lbl_itemCount = FindInChild<UILabel>("item/itemcount");

            modelBg = FindChild("juesebg");

            btn_join = FindInChild<Button>("item/btn_join");
            btn_join.onClick = onJoinClick;

            // A monster description built only for the preview model; loadMonsterMode creates it
            // and finishes placing it in a callback.
            MonsterVo vo = new MonsterVo();
            vo.Type = (int)MonsterType.CHAT;
            vo.monsterId = 980015;

            loadMonsterMode(vo);

        }

        protected override void HandleAfterOpenView()
        {
            // The reply arrives later through DataUpdatedWithParm; the labels below use data that
            // is already cached.
            Singleton<RedTowerMode>.Instance.request88_1();

            // With no entry for this panel, lbl_count keeps whatever text it already had.
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)PanelConst.RedTowerView))
            {
                lbl_count.text = Singleton<ExperienceMode>.Instance.Infos[(uint)(PanelConst.RedTowerView)].count + "/3";
            }
            // Bag count of goodsId against 1, e.g. "0/1" or "2/1".
            lbl_itemCount.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) + "/1";
        }

        public override void RegisterUpdateHandler()
        {
            // Must stay paired with the removal in CancelUpdateHandler, or the mode keeps calling
            // into this view after it closes.
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParm;
        }

        /// <summary>
        /// Only UPDATE_INFO is handled. param must be a uint array with at least two entries:
        /// element 0 is the state and element 1 the seconds. State 1 leaves TimeUpdate unchanged,
        /// so a countdown that is already running keeps ticking.
        /// </summary>
        public void DataUpdatedWithParm(object sender, int code, object param)
        {
            if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)
            {
                uint[] datas = param as uint[];
                this.time_end = (int) datas[1];
                if (datas[0] == 0)
                {
                    curState = 0;
                    TimeUpdate = true;
                }
                else if (datas[0] == 1)  //活动中
                {
                    curState = 1;
                }
                else
                {
                    curState = 2;
                    TimeUpdate = true;
                }
            }
        }

        public override void Update()
        {
            // Throttles showTime to at most once a second. The first tick after TimeUpdate turns
            // on runs as soon as nextShowTipsTime has passed.
            if (Time.time > nextShowTipsTime && TimeUpdate)
            {
                this.nextShowTipsTime = Time.time + 1.0f;
                showTime();
            }
        }
        private void showTime()
        {
            // The decrement comes before display, so the first tick shows one second less than the
            // server value.
            time_end--;
            if (time_end <= 0)
            {
                TimeUpdate = false;
                // Reached at zero or below; the tick stops and the label stays frozen at zeros.
                lbl_time.text = "[ff0000]00:00:00[-]";
                return;
            }

            // Example: 3725 seconds gives 0 days, (3725)/3600 = 1 hour, (3725-3600)/60 = 2 minutes
            // and 3725 % 60 = 5 seconds. The plain modulo for seconds works because 86400 and 3600
            // are both multiples of 60.
            int day = time_end / 86400;
            int hour = (time_end - day * 86400) / 3600;
            int min = (time_end - day * 86400 - hour * 3600) / 60;
            int second = time_end % 60;

            // Example: 90000 seconds gives 1 day and 1 hour. Only days and hours are shown, and
            // ticking stops, so the label stays fixed until a new server update turns TimeUpdate
            // back on.
            if (day >= 1) //大于一天
            {
                TimeUpdate = false;
                lbl_time.text = "[279800]" + string.Format("{0:D2}", day) + LanguageManager.GetWord("RedTowerView_300") + string.Format("{0:D2}", hour) + LanguageManager.GetWord("RedTowerView_400");
            }
            else
            {
                TimeUpdate = true;

                // State 0 picks str2 and every other state picks startStr as the prefix. Hours are
                // printed when at least one remains, followed by minutes and seconds.
                string prefix = curState == 0 ? str2 : startStr;

                lbl_time.text = ColorConst.Color2Text(prefix) + ColorConst.Color1Text((hour > 0 ? string.Format("{0:D2}", hour) + LanguageManager.GetWord("RedTowerView_400") : "") + string.Format("{0:D2}", min) + LanguageManager.GetWord("RedTowerView_900") + string.Format("{0:D2}", second) + LanguageManager.GetWord("RedTowerView_1000"));
            }
        }

        private void onJoinClick(GameObject go)
        {
            // Reads RedTowerMode.TowerState, not this view's curState, so the button can act on a
            // different value from the one the label shows.
            switch (Singleton<RedTowerMode>.Instance.TowerState)
            {
                case 0:
                    Singleton<MapMode>.Instance.changeScene(98001);
                    break;
                case 1:
                    global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("RedTowerView_500"));
                    break;
                default:
                    global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("RedTowerView_1100"));
                    break;
            }
        }

        private MonsterDisplay MonModel;
        private GameObject modelBg;
        /// <summary>
        /// Any earlier model is disposed first. The load callback is assigned before CreateMonster,
        /// so it is in place when loading completes.
        /// </summary>
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {

                monsterVo.ModelLoadCallBack = (dp) =>
                {
                    LoadMonsterCallback(dp, monsterVo);
                };
                MonModel = MonsterDisplay.CreateMonster(monsterVo);
                // The model is parented under modelBg at first; LoadMonsterCallback later moves it
                // under modelContianer.
                MonModel.GoBase.transform.parent = modelBg.transform;
            }
        }

        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            // If the view has closed before the model finished loading, the display is disposed
            // instead of being placed.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }

            SysMonsterVo mVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId); //资源ID
            display.GoBase.transform.parent = FindChild("modelContianer").transform;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = Vector3.zero;
            // Scale equals model_radio on each axis, since 100 * 0.01 = 1; e.g. a model_radio of
            // 150 gives (150, 150, 150).
            display.GoBase.transform.localScale = new Vector3(100, 100, 100) * mVo.model_radio * 0.01f;
            display.ChangeDire(3); //朝向
            // Removing the AI component leaves the preview model without monster AI behaviour.
            MonsterAiController ai = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != ai)
            {
                GameObject.Destroy(ai);
            }
        }

        /// <summary>
        /// The base teardown runs first, then the preview model is disposed and cleared so it is
        /// not disposed twice.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }
    }
}
