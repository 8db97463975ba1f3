/*
 * Shows star-soul strengthening for equip positions: the player steps through positions from
 * SoulStarMode with wrap-around, and each change is passed to parentView.changeEquip. Material
 * items are supplied through updateMaterials, which previews the experience gained, the cost and
 * the level reached. onStren sends their ids, and a later updateView refreshes the slot and
 * animates the progress bar. A pop-up list edits the star and level filters kept as 1-based values
 * on SoulStarMode. The list reuses pooled toggle objects that are cloned from a hidden template.
 */
using System.Collections;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.Role;
using com.game.module.SoulStar;
using com.game.Public.Message;
using com.game.Public.Confirm;
using UnityEngine;

namespace Assets.Scripts.com.game.module.SoulStar
{
    public class SoulStarStren : SimpleView, ISoulStarSubView
    {
        UILabel posName, grade, lvl1, lvl2, money, progressLabel;
        UISlider progress1, progress2;
        Button btn_oneKey, btn_tupo, left, right;

        private int curIndex = 0;
        public SoulStarView parentView;
        public PCustomDataType.PEquipPos curEquipPos { get; set; }
        List<PCustomDataType.PEquipPos> equipPos;
        List<PCustomDataType.PGoods> materials;

        protected override void Init()
        {
            posName = this.FindInChild<UILabel>("posName");
            grade = this.FindInChild<UILabel>("grade");
            lvl1 = this.FindInChild<UILabel>("lvl1");
            lvl2 = this.FindInChild<UILabel>("lvl2");
            money = this.FindInChild<UILabel>("money");
            progressLabel = this.FindInChild<UILabel>("progress/value");
            progress1 = this.FindInChild<UISlider>("progress");
            progress2 = this.FindInChild<UISlider>("progress2");

            btn_oneKey = this.FindInChild<Button>("btn_oneKey");
            btn_oneKey.onClick = onOneKey;
            btn_tupo = this.FindInChild<Button>("btn_tupo");
            btn_tupo.onClick = onStren;
            left = this.FindInChild<Button>("btnLeft");
            right = this.FindInChild<Button>("btnRight");
            // Both arrow buttons share one handler, which tells them apart by comparing the
            // clicked object with left.
            right.onClick = left.onClick = onChangePos;

            this.FindInChild<Button>("rules").onClick = OpenDescView;
            selectToggles = new List<GameObject>();

            colorView = FindChild("colorView");
            btn_starSelect = this.FindInChild<Button>("btn_starSelect");
            btn_levelSelect = this.FindInChild<Button>("btn_levelSelect");
            
            btn_starSelect.onClick = delegate { OpenSelectView(true); };
            btn_levelSelect.onClick = delegate { OpenSelectView(false); };

            lbl_starName = this.FindInChild<UILabel>("btn_starSelect/name");
            lbl_levelName = this.FindInChild<UILabel>("btn_levelSelect/name");

            // The filter values are 1-based, so 1 maps to the first entry of stars or levels; the
            // arrays are field initializers and are filled before Init runs.
            lbl_starName.text = stars[Singleton<SoulStarMode>.Instance.StarStrenStarSelect - 1];
            lbl_levelName.text = levels[Singleton<SoulStarMode>.Instance.StarStrenLevelSelect - 1];
            
            // xz is the hidden template that list entries are cloned from, which is why it is
            // deactivated right after lookup.
            xz = FindChild("colorView/Grid/xz0");
            xz.SetActive(false);
            colorGrid = this.FindInChild<UIGrid>("colorView/Grid");
            Button btn_close = this.FindInChild<Button>("colorView/btn_close");
            btn_close.onClick += closeColorView;

            UIWidgetContainer bg = this.FindInChild<UIWidgetContainer>("colorView/bg");
            bg.onClick += closeColorView;
            colorView.SetActive(false);
        }

        private UILabel lbl_starName, lbl_levelName;
        private GameObject colorView,xz;
        private Button btn_starSelect, btn_colorClose, btn_levelSelect;
        private UIGrid colorGrid;
        private bool openOrCloseColorView = false;

        /// <summary>
        /// The eight entries match the toggle names "1" to "8" created in OpenSelectView;
        /// selectColor parses those names back into the stored selection.
        /// </summary>
        private string[] stars = new string[]
        {
            LanguageManager.GetWord("SoulStarStren_200"),LanguageManager.GetWord("SoulStarStren_300"),LanguageManager.GetWord("SoulStarStren_400"),LanguageManager.GetWord("SoulStarStren_500"),LanguageManager.GetWord("SoulStarStren_600"),
            "6星以下星魂","7星以下星魂","8星以下星魂"
        };
        private string[] levels = new string[]
        {
            LanguageManager.GetWord("SoulStarStren_700"),LanguageManager.GetWord("SoulStarStren_800"),LanguageManager.GetWord("SoulStarStren_900"),LanguageManager.GetWord("SoulStarStren_1000"),LanguageManager.GetWord("SoulStarStren_1100")
        };
        private List<GameObject> selectToggles ;

        /// <summary>
        /// Each call flips the pop-up's visibility, so pressing the same button twice closes it.
        /// For example, opening the star list creates eight toggles; the level list then reuses the
        /// first five and leaves the other three hidden.
        /// </summary>
        public void OpenSelectView(bool isStar)
        {
            openOrCloseColorView = !openOrCloseColorView;
            colorView.SetActive(openOrCloseColorView);
            isSelectStar = isStar;

            string[] selectArrays = isStar ? stars : levels;
            for (int i = 0; i < selectToggles.Count; i++)
            {
                selectToggles[i].SetActive(false);
            }
            for (int j = 0; j < selectArrays.Length; j++)
            {
                GameObject tmpGo = null;
                if (j < selectToggles.Count)
                {
                    tmpGo = selectToggles[j];
                }
                else
                {
                    tmpGo = NGUITools.AddChild(colorGrid.gameObject, xz);
                    selectToggles.Add(tmpGo);
                    UIToggle t = tmpGo.GetComponent<UIToggle>();
                    // The handler is subscribed only when a toggle is created, so reused toggles
                    // are not subscribed again.
                    t.onStateChange += selectColor;
                }
                tmpGo.SetActive(true);
                tmpGo.name = (j + 1).ToString();
                NGUITools.FindInChild<UILabel>(tmpGo, "hh").text = selectArrays[j];
            }
            colorGrid.Reposition();
            updateSelectState();
        }

        /// <summary>
        /// Turns on the toggle for the stored value; this assumes OpenSelectView has already built
        /// at least that many toggles.
        /// </summary>
        public void updateSelectState()
        {
            int selectIndex = isSelectStar ? (Singleton<SoulStarMode>.Instance.StarStrenStarSelect - 1) : (Singleton<SoulStarMode>.Instance.StarStrenLevelSelect - 1);
            selectToggles[selectIndex].GetComponent<UIToggle>().value = true;
        }

        void closeColorView(GameObject go)
        {
            openOrCloseColorView = false;
            colorView.SetActive(false);
        }

        bool isSelectStar = true;
        /// <summary>
        /// Reacts only when a toggle turns on. UIToggle.current is the toggle that raised the
        /// event, and its name holds the 1-based index.
        /// </summary>
        void selectColor(bool state)
        {
            if (state)
            {
                if (isSelectStar)
                {
                    Singleton<SoulStarMode>.Instance.StarStrenStarSelect = byte.Parse(UIToggle.current.name);
                    lbl_starName.text = stars[Singleton<SoulStarMode>.Instance.StarStrenStarSelect-1];
                }
                else
                {
                    Singleton<SoulStarMode>.Instance.StarStrenLevelSelect = byte.Parse(UIToggle.current.name);
                    lbl_levelName.text = levels[Singleton<SoulStarMode>.Instance.StarStrenLevelSelect-1];
                }
            }
        }

        void onOneKey(GameObject go)
        {
            Singleton<SoulStarView>.Instance.onStrenSelectAll();
        }

        private void OpenDescView(GameObject go)
        {
            global::com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 253, null);
        }

        /// <summary>
        /// Needs equipPos, which only updateView fills. For example, with three positions, left
        /// from index 0 wraps to 2. With one position the index comes back to itself and nothing is
        /// refreshed.
        /// </summary>
        void onChangePos(GameObject go)
        {
            int index = curIndex;
            if (go == left.gameObject)
            {
                index--;
            }
            else
            {
                index++;
            }
            if (index < 0)
            {
                index = equipPos.Count - 1;
            }
            else if (index >= equipPos.Count)
            {
                index = 0;
            }
            if (index != curIndex)
            {
                curIndex = index;
                updateView();
                parentView.changeEquip(curEquipPos);
            }
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            destroy();
        }

        public void destroy()
        {
            stopTask();
        }

        /// <summary>
        /// Returns true when the selected materials would take the slot past the last level in the
        /// experience table. Experience is the sum of goods_price × smeltLvl and cost is the sum of
        /// vo.value × 1000. For example, materials priced 50 at level 2 and 30 at level 1 give 130
        /// experience.
        /// </summary>
        public bool updateMaterials(List<PCustomDataType.PGoods> goods)
        {
            bool isFull = false;
            int exp = 0;
            materials = goods;
            FindChild("arrow").SetActive(true);
            NGUITools.SetActive(lvl2, true);
            int mo = 0;
            foreach (PCustomDataType.PGoods material in materials)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(material.goodsId);
                exp += vo.goods_price * (int)material.starSoul[0].smeltLvl;
                mo += int.Parse(vo.value) * 1000;
            }
            money.text = mo.ToString();
            uint lvl = curEquipPos.starSoulLvl;
            lvl1.text = "Lv." + lvl;
            SysStarSoulExpVo expVo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(lvl);
            float total = curEquipPos.starSoulExp + exp;
            progressLabel.text = total + "/" + expVo.exp;

            // The preview bar shows only the current level's fill and is capped at full, even when
            // the experience would cross several levels.
            float percent2 = total / (float)expVo.exp;
            if (percent2 > 1f)
            {
                percent2 = 1f;
            }
            progress2.value = percent2;

            SysStarSoulExpVo nextVo = expVo;
            // Rolls surplus experience into later levels. For example, 40 held plus 130 added
            // against 100 needed leaves 70; if the next level needs 200, the loop stops and shows
            // one level gained. A missing next entry ends the loop with isFull set.
            while (total >= (int)expVo.exp)
            {
                total -= (int)expVo.exp;
                expVo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(lvl + 1);
                if (expVo == null)
                {
                    isFull = true;
                    break;
                }
                nextVo = expVo;
                lvl += 1;
            }
            lvl2.text = "Lv." + lvl;
            // Skipped at the table's end, so the bonus label keeps its previous text.
            if (expVo != null)
            {
                grade.text = "[4e321e]Lv." + lvl + "([-][279800]+" + nextVo.percent / 100 + "%[-][4e321e])[-]";
            }
            return isFull;
        }

        void onStren(GameObject go)
        {
            if (materials == null || materials.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulStarStren_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            List<uint> ids = new List<uint>();
            foreach (PCustomDataType.PGoods material in materials)
            {
                ids.Add(material.id);
            }
            Singleton<SoulStarControl>.Instance.requestStren(curEquipPos.pos, ids);
        }

        /// <summary>
        /// Resets the preview, reloads the positions and redraws curIndex. When materials are still
        /// set from a preview, this is taken as the result of a strengthen: the list is cleared and
        /// the bar is animated instead of set directly.
        /// </summary>
        public void updateView(object data = null)
        {
            FindChild("arrow").SetActive(false);
            money.text = "0";
            NGUITools.SetActive(lvl2, false);
            progress2.value = 0;
            equipPos = Singleton<SoulStarMode>.Instance.getEquipPos();

            curEquipPos = equipPos[curIndex];
            parentView.changeEquip(curEquipPos);
            posName.text = GoodsConst.GetEquipPosName(curEquipPos.pos);

            uint lvl = curEquipPos.starSoulLvl;
            lvl1.text = "Lv." + lvl;
            SysStarSoulExpVo vo = BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(lvl);
            grade.text = "[4e321e]Lv." + lvl + "([-][279800]+" + vo.percent / 100 + "%[-][4e321e])[-]";
            float percent = (float)curEquipPos.starSoulExp * 1f / (float) vo.exp;
            progressLabel.text = curEquipPos.starSoulExp + "/" + vo.exp;

            // A tween still running is snapped to its target and stopped, so two coroutines never
            // drive progress1 at once.
            if (isRunning)
            {
                progress1.value = toValue;
                isRunning = false;
                stopTask();
            }
            if (materials != null)
            {
                materials = null;
                toValue = percent;
                TweenTask = CoroutineManager.StartCoroutine(Tween());
            }
            else
            {
                progress1.value = percent;
            }
        }

        void stopTask()
        {
            if (TweenTask != null)
            {
                CoroutineManager.StopCoroutine(TweenTask);
                TweenTask = null;
            }
        }

        private CoroutineTask TweenTask;
        private float toValue;
        private bool isRunning;

        /// <summary>
        /// Moves 0.02 per frame. If the target is below the current value, the level went up, so
        /// the bar first fills to 1, holds for one frame, resets to 0 and then climbs. For example,
        /// going from 0.8 to 0.3 fills, wraps, then rises to 0.3.
        /// </summary>
        IEnumerator Tween()
        {
            isRunning = true;
            if (toValue < progress1.value)
            {
                while (true)
                {
                    float v = progress1.value;
                    v += 0.02f;
                    if (v >= 1)
                    {
                        progress1.value = 1;
                        yield return 0;
                        progress1.value = 0;
                        break;
                    }
                    progress1.value = v;
                    yield return 0;
                }
            }
            // isRunning is also cleared from outside by updateView, which ends this loop on the
            // next frame.
            while (isRunning)
            {
                float v = progress1.value;
                v += 0.02f;
                if (v > toValue)
                {
                    v = toValue;
                    isRunning = false;
                }
                progress1.value = v;
                yield return 0;
            }
        }
    }
}
