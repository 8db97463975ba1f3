/*
 * Shows a top-layer popup that lists the summed wardrobe attributes. Each time it opens, it
 * rebuilds the text from ClosetMode.GetTotalAttrDic, one formatted line per attribute.
 */
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Closet;

namespace Com.Game.Module.Closet
{
    class ClosetPropertyTips : BaseView<ClosetPropertyTips>
    {
        private UILabel txt;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = (go) =>
            {
                CloseView();
            };
            txt = FindInChild<UILabel>("window/attr");
        }

        /// <summary>
        /// Rebuilt on every open so the text matches the current wardrobe state; an empty
        /// dictionary leaves the label blank.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            string attrText = string.Empty;
            foreach (var att in ClosetMode.Instance.GetTotalAttrDic())
            {
                attrText += VoUtils.RoleAttrFormat1((int)att.Key, att.Value.ToString()) + "\n";
            }
            txt.text = attrText;
        }
    }
}
