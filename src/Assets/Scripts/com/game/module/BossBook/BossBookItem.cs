/*
 * Shows one boss card as a row in the card list, with its name, owned level, attribute text,
 * fragment progress and upgrade buttons. InIt binds the child widgets and click handlers once, and
 * it must run before SetVo. SetVo can then be called again to redraw the same row for another card
 * or level. The row stores the card and level it last showed, and both the row and its upgrade
 * button open the view's level-up panel with that pair.
 */
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookItem : MonoBehaviour
    {

        UILabel lblName;
        UILabel lblState;
        UILabel lblPro;
        UILabel lblexpValue;
        UILabel lblmaxLvl;
        UISprite bossIcon;
        UISlider exp_slider;
        Button btn_add;
        Button btn_up;
        Button btn_item;

        /// <summary>
        /// Card and owned level from the last SetVo call; the click handlers read them.
        /// </summary>
        SysBossCard Vo;
        uint Lvl;
        bool isMaxLvl;
        public bool isCanUp;
        public BossBookItem()
        {

        }
        public void InIt()
        {
            lblName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            lblState = NGUITools.FindInChild<UILabel>(gameObject, "lvl");
            lblPro = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            lblexpValue = NGUITools.FindInChild<UILabel>(gameObject, "exp_progress/value");
            lblmaxLvl = NGUITools.FindInChild<UILabel>(gameObject, "lvlMax");
            bossIcon = NGUITools.FindInChild<UISprite>(gameObject, "touxiang/icon");
            exp_slider = NGUITools.FindInChild<UISlider>(gameObject, "exp_progress");
            btn_add = NGUITools.FindInChild<Button>(gameObject, "btn_add");
            btn_add.onClick = btnAddOnClick;
            btn_up = NGUITools.FindInChild<Button>(gameObject, "btn_up");
            btn_up.onClick = btnUpOnClick;
            btn_item = gameObject.GetComponent<Button>();
            btn_item.onClick = itemOnClick;
        }
        /// <summary>
        /// Returns true only when the bag holds enough fragments for the next level and the card is
        /// not yet at its top level. The view uses this result to pick which row to scroll to.
        /// </summary>
        public bool SetVo(uint lvl, SysBossCard vo)
        {
            Lvl = lvl;
            Vo = vo;
            lblName.text = vo.name;
            lblName.color = GoodsConst.ConvertColor((int)vo.color, false);
            lblState.text = lvl > 0 ? ColorConst.Color1Text("Lv." + lvl) : "[ff0000]" + LanguageManager.GetWord("BossBookItem_100");
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.fragment);
            // Fragments needed for the next level are number[lvl]. At the top level there is no
            // next entry, so the last cost is reused: with three entries and lvl 3, max is
            // number[2].
            uint max = lvl < vo.number.Length ? vo.number[lvl] : vo.number[lvl - 1];
            lblexpValue.text = count + "/" + max;
            exp_slider.value = (float)count / max;
            bossIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            bossIcon.spriteName = vo.icon.ToString();
            bossIcon.MakePixelPerfect();

            // A level-0 card gets the other colour, and its text is built for level 1, so it
            // previews what owning the card would give.
            lblPro.color = lvl == 0 ? ColorConst.Color3_color : ColorConst.Color2_color;
            if (lvl == 0)
            {
                lvl = 1;
            }
            lblPro.text = Singleton<BossBookMode>.Instance.GetAttrProStr(vo.att, lvl);
            isCanUp = count >= max;
            // This test uses the unraised Lvl, so an unowned card is never counted as top level.
            isMaxLvl = Lvl >= vo.number.Length;
            NGUITools.SetActive(lblmaxLvl, isMaxLvl);
            exp_slider.SetActive(!isMaxLvl);
            btn_add.SetActive(!isMaxLvl);
            btn_up.SetActive(!isMaxLvl);
            // Below the top level, exactly one of the two buttons shows: upgrade when enough
            // fragments are held, otherwise the button that points to where fragments come from.
            if (!isMaxLvl)
            {
                btn_up.SetActive(isCanUp);
                btn_add.SetActive(!isCanUp);
            }
            return isCanUp && !isMaxLvl;
        }

        /// <summary>
        /// Cards of type 1 open the fragment-source view for their fragment item, if one is set.
        /// Every other type opens the experience view on its wild-boss page.
        /// </summary>
        void btnAddOnClick(GameObject go)
        {
            if (Vo.type != 1)
            {
                Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.WILDBOSS);
            }
            else
            {
                if (Vo.fragment > 0)
                {
                    Singleton<Com.Game.Module.Trump.TrumpSourceView>.Instance.show(Vo.fragment);
                }
            }
        }

        void btnUpOnClick(GameObject go)
        {
             Singleton<BossBookView>.Instance.SetBookLvlUp(Vo.id, Lvl);
        }

        /// <summary>
        /// Clicking anywhere on the row does the same as the upgrade button: it opens the level-up
        /// panel for this card.
        /// </summary>
        void itemOnClick(GameObject go)
        {
             Singleton<BossBookView>.Instance.SetBookLvlUp(Vo.id, Lvl);
        }
    }
}
