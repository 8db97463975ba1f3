/*
 * Shows a popup with the attributes of two equipment items side by side, lets the player tick one
 * of them, and reports the choice through a callback. A caller passes the holy flag, both goods
 * ids and the callback to the public OpenView overload. The view reads those stored values when it
 * fills its labels after opening. The two toggles act as a pair where only one can be on. OK sends
 * 1 for left or 2 for right, then closes.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using com.game.module.test;
using PCustomDataType;

namespace game.module.Alchemy.Reborn
{
    class RebornSelectView : BaseView<RebornSelectView>
    {
        Button btnClose, btnOk;
        UILabel labTitle;
        UILabel left_desc, right_desc;
        UIToggle chkLeft, chkRight;
        UISprite left_gou, right_gou;

        /// <summary>
        /// Set from the isPoly argument. It picks both the attribute text variant and the title
        /// word, and it is passed back unchanged to the callback.
        /// </summary>
        bool _isHoly;
        uint _goodsId1;
        uint _goodsId2;

        public delegate void SelectCallback(bool isPoly, byte select);
        SelectCallback _callback;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("title");
            chkLeft = FindInChild<UIToggle>("chb_1");
            left_desc = FindInChild<UILabel>("chb_1/label");
            left_gou = FindInChild<UISprite>("chb_1/gou");
            chkRight = FindInChild<UIToggle>("chb_2");
            right_desc = FindInChild<UILabel>("chb_2/label");
            right_gou = FindInChild<UISprite>("chb_2/gou");

            btnClose = FindInChild<Button>("btn_close");
            btnOk = FindInChild<Button>("btn_ok");

            // Both toggles share one handler, which tells them apart through UIToggle.current.
            chkLeft.onStateChange = chkRight.onStateChange = new UIToggle.OnStateChange(onToggleChange);
            btnOk.onClick = new UIWidgetContainer.VoidDelegate(okOnClick);
            btnClose.onClick = delegate(GameObject go) { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            PGoods pg1 = com.game.consts.GoodsConst.GetEquipPGoodsInfoById(_goodsId1);
            left_desc.text = com.game.consts.GoodsConst.getEquipAttrStr(pg1, _isHoly);

            PGoods pg2 = com.game.consts.GoodsConst.GetEquipPGoodsInfoById(_goodsId2);
            right_desc.text = com.game.consts.GoodsConst.getEquipAttrStr(pg2, _isHoly);

            labTitle.text = _isHoly ? LanguageManager.GetWord("RebornSelectView_100") : LanguageManager.GetWord("RebornSelectView_200");
        }

        protected override void HandleBeforeCloseView()
        {
        }

        void okOnClick(GameObject go)
        {
            if (!chkLeft.value && !chkRight.value)
            {
                com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("RebornSelectView_300"));
                return;
            }

            // The check above guarantees that at least one toggle is on. If both were on, left
            // would win.
            int select = chkLeft.value ? 1 : 2;

            if (_callback != null) _callback(_isHoly, (byte)select);

            CloseView();
        }

        void onToggleChange(bool state)
        {
            // Only a toggle turning on is handled. Clearing the other toggle re-enters this method
            // with state false and does nothing there, so the two toggles never bounce each other.
            if (state)
            {
                if (UIToggle.current == chkLeft)
                {
                    chkRight.value = false;
                    NGUITools.SetActive(left_gou, true);
                    NGUITools.SetActive(right_gou, false);
                }
                else
                {
                    chkLeft.value = false;
                    NGUITools.SetActive(left_gou, false);
                    NGUITools.SetActive(right_gou, true);
                }
            }
        }

        /// <summary>
        /// The fields must be stored before OpenView() runs, because the after-open step reads them
        /// to fill the labels.
        /// </summary>
        public void OpenView(bool isPoly, uint goodsId1, uint goodsId2, SelectCallback callback)
        {
            _isHoly = isPoly;
            _goodsId1 = goodsId1;
            _goodsId2 = goodsId2;
            _callback = callback;

            OpenView();
        } 

    }
}
