/*
 * Wraps one box slot of SilkRoadView's grid as a plain object, not a component. The constructor
 * caches the child icon, the has-marker, the help-marker and the count label, plus the slot's own
 * sprite. SetInfo draws a PSilkRoadsBox and Select toggles the highlight. Both choose the box
 * sprite by whether the box is still unfilled and add a suffix when it is selected, so the two
 * always agree on sprite names.
 */
using com.game;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadItem
    {
        private UISprite spIcon, spHas, spHelp,spBox;
        private UILabel labelNum;
        public PSilkRoadsBox vo { get; private set; }
        private GameObject go;
        /// <summary>
        /// Kept so that SetInfo redraws the highlighted sprite variant after a data refresh.
        /// </summary>
        private bool isSelect;

        public SilkRoadItem(GameObject go)
        {
            this.go = go;
            spIcon = NGUITools.FindInChild<UISprite>(go, "icon");
            spHas = NGUITools.FindInChild<UISprite>(go, "has");
            spHelp = NGUITools.FindInChild<UISprite>(go, "help");
            labelNum = NGUITools.FindInChild<UILabel>(go, "num");
            spBox = go.GetComponent<UISprite>();
        }

        public GameObject Go
        {
            get { return go; }
            set { go = value; }
        }
        internal void SetInfo(PSilkRoadsBox vo)
        {
            this.vo = vo;
            // The object is renamed to the position; SilkRoadView.onItem parses this name to find
            // the box.
            go.name = vo.pos.ToString();
            ItemSpriteExt.SetItemIcon(spIcon, GoodsConst.GetIcon(vo.goodsId));
            // Unfilled box: shows the help marker when isHelp is 1, the bag count against the
            // requirement, and the has-marker once the bag holds enough. Example: 3 in the bag
            // with num 5 shows 3/5 and no has-marker.
            if (vo.nowNum < vo.num)
            {
                spBox.spriteName = "sczl_box2" + (isSelect ? "-1" : string.Empty);
                NGUITools.SetActive(spHelp, vo.isHelp == 1);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goodsId);
                NGUITools.SetActive(spHas, count >= vo.num);
                labelNum.text = count + "/" + vo.num;
            }
            else
            {
                // Filled box: both markers are hidden and the count is cleared.
                spBox.spriteName = "sczl_box1" + (isSelect ? "-1" : string.Empty);
                NGUITools.SetActive(spHelp, false);
                NGUITools.SetActive(spHas, false);
                labelNum.text = string.Empty;
            }
        }

       /// <summary>
       /// Needs SetInfo first, because it reads vo. A selected slot is scaled to 1.1 and takes the
       /// suffixed sprite.
       /// </summary>
       public void Select(bool value=true)
        {
            isSelect = value;
            string select = string.Empty;
            if (value)
            {
                select = "-1";
                go.transform.localScale = Vector3.one * 1.1f;
            }
            else
            {
                go.transform.localScale = Vector3.one;
            }
            if (vo.nowNum < vo.num)
            {
                spBox.spriteName = "sczl_box2" + select;
            }
            else
            {
                spBox.spriteName = "sczl_box1" + select;
            }
        }
    }
}
