/*
 * Shows the star-war task board: one row per configured SysStarWarVo, each with progress, an
 * accept or commit button and up to four rewards. It also has a countdown and an enter button that
 * work only while StarWarMode reports the event as started. Init requests the server's task list,
 * and each UPDATE_TASK event rebuilds the rows from config merged with that list. Rows are pooled:
 * the scene's first row is the template, extra rows are cloned under the same grid, surplus rows
 * are hidden, and then the grid repositions.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.net;
using com.game.data;
using com.game.module.map;
using com.game.manager;
using com.game.consts;
using com.game.utils;
using Com.Game.Module.Copy;
using com.game.Public.Rules;

namespace com.game.module.StarWar
{

    class StarWarView : BaseView<StarWarView>
    {
        List<UnityEngine.GameObject> items;
        UnityEngine.GameObject template;
        UIGrid grid;
        UIScrollView scrollView;
        UILabel time;
        Button btn_in;

        public override string url
        {
            get
            {
                return "UI/StarWar/StarWarView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 279;
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        public void DataUpdatedWithParam(System.Object sender, int code, object param)
        {
            if (code == StarWarMode.UPDATE_TASK)
            {
                List<PCustomDataType.PStarWarTask> swlist = param as List<PCustomDataType.PStarWarTask>;
                initItems(swlist);
            }
        }

        void updateMyAreaInfo()
        {
            var m = Singleton<StarWarMode>.Instance;
            if (m.IsStart)
            {
                NGUITools.SetActive(time, true);
                // The int cast truncates the seconds left, e.g. 65.7 shows as 65.
                time.text = TimeUtil.GetCountdown((int)(Singleton<StarWarMode>.Instance.EndTime - UnityEngine.Time.realtimeSinceStartup));
                btn_in.isEnabled = true;
            }
            else
            {
                NGUITools.SetActive(time, false);
                btn_in.isEnabled = false;
            }
        }

        protected override void Init()
        {
            // The request goes out from Init; the reply reaches this view as an UPDATE_TASK event
            // once StarWarMode stores it.
            Singleton<StarWarControl>.Instance.GetTask();
            FindInChild<Button>("btn_close").onClick = OnCloseClick;
            FindInChild<UIWidgetContainer>("rule").onClick = (e) => RulesView.instance.ShowWindow(panelID, null);
            template = FindChild("reward/panel/grid/0");
            grid = FindInChild<UIGrid>("reward/panel/grid");
            scrollView = FindInChild<UIScrollView>("reward/panel");
            time = FindInChild<UILabel>("time");
            btn_in = FindInChild<Button>("btn_in");
            btn_in.onClick = OnIn;
            // Every Reposition of the grid also resets the scroll view's position.
            grid.onReposition = scrollView.ResetPosition;
            items = new List<UnityEngine.GameObject>();
            // The template is row 0 and is reused as the first row rather than kept hidden.
            items.Add(template);
        }

        private void OnIn(UnityEngine.GameObject go)
        {
            // Changes to scene 60007; updateMyAreaInfo enables this button only while IsStart is
            // true.
            Singleton<MapMode>.Instance.changeScene(60007, false, 0, 0, 0, null);
        }

        void initItems(List<PCustomDataType.PStarWarTask> swlist)
        {
            var xlist = BaseDataMgr.instance.GetDataListByType<SysStarWarVo>();
            int i = 0;
            foreach (var vo in xlist)
            {
                int curr = 0;
                var color = ColorConst.Color1_color;
                // A config row with no server entry keeps progress 0 and the default colour and
                // gets an accept button.
                var sw = swlist.Find(e => e.taskId == vo.id);
                // State 2 is treated like no entry for count and colour, and its target line uses
                // the StarWarView_500 text instead.
                if (sw != null && sw.state != 2)
                {
                    curr = sw.num;
                    color = (sw.state == 0) ? ColorConst.BLUE_COLOR : ColorConst.GREEN_COLOR;
                }
                UnityEngine.GameObject item = null;
                if(items.Count > i)
                {
                    item = items[i];
                    item.SetActive(true);
                }
                else
                {
                    item = NGUITools.AddChild(template.transform.parent.gameObject, template);
                    item.name = i.ToString();
                    items.Add(item);
                }
                item.FindInChild<UILabel>("name").text = vo.name;
                item.FindInChild<UILabel>("act").text = (vo.type == 2) ? LanguageManager.GetWord("StarWarView_100") : LanguageManager.GetWord("StarWarView_200");

                var btn = item.FindInChild<Button>("btn");
                // The lambda captures this row's id and its sw, so a click accepts when no server
                // entry existed at build time and commits otherwise.
                var sendId = vo.id;
                 btn.onClick = (o) => OnTask(sendId, sw == null);
                 if (null != sw)
                 {
                     // With a server entry, the button shows only at state 1; without one, the
                     // accept button is always visible.
                     btn.SetActive(sw.state == 1);
                     btn.label.text = LanguageManager.GetWord("StarWarView_300");
                }
                else
                 {
                	btn.SetActive(true);
                    btn.label.text = LanguageManager.GetWord("StarWarView_400");
                }

                var target = item.FindInChild<UILabel>("target");
                if (sw != null && sw.state == 2)
                {
                    target.text = string.Format(LanguageManager.GetWord("StarWarView_500"), vo.name);
                }
                else
                {
                    // Progress shows curr against vo.target[1], e.g. curr 3 and target[1] 10 give
                    // "name(3/10)".
                    target.text = string.Format("{0}({1}/{2})", vo.name, curr, vo.target[1]);
                }
                target.color = color;

                var rs = vo.reward;
                // Four fixed slots, items/0 to items/3. Each reward pair gives the goods at [0]
                // and the count at [1]. Slots past the reward count are hidden, and any reward
                // past the fourth is never shown.
                for(int j = 0; j < 4; ++j)
                {
                    var go = item.FindChild("items/"+ j);
                    if(rs.Length > j)
                    {
                        // AddMissingComponent reuses the container already on a pooled row instead
                        // of adding a second one.
                        var ic = go.AddMissingComponent<ItemContainer>();
                        ic.initContainer();
                        go.SetActive(true);
                        ic.setGoods(rs[j][0]);
                        ic.setItemCount(rs[j][1]);
                        ic.updateGoodsSprite();
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }

                var sp = item.FindInChild<UISprite>();
                // Alternating backgrounds: even indexes use liebiaodi2, odd indexes use
                // liebiaodi1.
                sp.spriteName = (i % 2 == 0) ? "liebiaodi2" : "liebiaodi1";

                ++i;
            }
            if (items.Count > xlist.Count)
            {
                // Hides pooled rows left over from an earlier, longer build.
                for(int x=xlist.Count; x < items.Count; ++x)
                {
                    items[x].SetActive(false);
                }
            }
            grid.Reposition();
        }

        private void OnTask(byte p, bool isAccept)
        {
            if(isAccept)
            {
                Singleton<StarWarControl>.Instance.TaskAccept(p);
            }
            else
            {
                Singleton<StarWarControl>.Instance.TaskCommit(p);
            }
        }

        private void OnCloseClick(UnityEngine.GameObject obj)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            updateMyAreaInfo();
        }

        float nextTime;
        public override void Update()
        {
            // nextTime starts at 0, so the first Update refreshes at once and later ones refresh
            // once a second.
            if (UnityEngine.Time.realtimeSinceStartup > nextTime)
            {
                updateMyAreaInfo();
                nextTime = UnityEngine.Time.realtimeSinceStartup + 1;
            }
        }
    }
}
