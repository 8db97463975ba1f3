/*
 * Draws one contract level as a row: the item's name, the attribute bonus earned so far, and one
 * slot per item the level holds. Filled slots show the item and open ContractTipsView for viewing.
 * The next free slot shows an empty icon and, when clicked, opens the same view for filling; any
 * later slots are locked. Awake must run before SetInfo, since SetInfo uses the labels and the
 * item pool that Awake finds.
 */
using com.game.data;
using com.game.manager;
using com.game.vo;
using UnityEngine;
using com.game.module.Bag;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.Contract
{
    public class ContractLineView : MonoBehaviour
    {
        private UILabel lab_attr;
        private UILabel lab_name;
        private ItemAsynCreater boxGrid;

        private SysContractVo _sysVO;
        private PContract info;

        void Awake()
        {
            lab_attr = NGUITools.FindInChild<UILabel>(gameObject, "lab_attr");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            boxGrid = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "boxGrid"));
            boxGrid.itemTemplete = NGUITools.FindChild(boxGrid.gameObject, "item");
        }

        public void SetInfo(SysContractVo sysVO, PContract info = null)
        {
            var m_sysVO = BaseDataMgr.instance.GetDataById<SysItemVo>(sysVO.goods[0]);
            lab_name.text = m_sysVO.name;
            // cur is how many items are already put into this level; a missing info counts as
            // zero, so the attribute shows att[1] times 0.
            int cur = info != null ? info.n : 0;
            lab_attr.text = PlayerConst.getPropertyNameById((PropertyConst)sysVO.att[0], true) + "+" + sysVO.att[1] * cur;
            _sysVO = sysVO;

            // Slot i is filled when i < cur, fillable when i == cur, and locked otherwise. For
            // example, number 5 and n 2 give filled slots 0 to 1, fillable slot 2 and locked slots
            // 3 to 4; when n equals number, no slot is fillable.
            for (int i = 0; i < _sysVO.number; i++)
            {
                var container = (boxGrid.GetPoolItem<ItemContainer>(i)).initContainer();
                container.setTipsActive(false);
                if (cur > i)
                {
                    container.setGoods(_sysVO.goods[0]);
                    container.updateGoodsSprite();
                    container.FindChild("lab_sign").SetActive(false);
                    container.FindChild("hhhd").SetActive(false);
                    // The handler reads the _sysVO field at click time, so it uses whatever level
                    // the row was last set to; filled slots open the tips with the flag set to
                    // true.
                    container.onClick = (go) =>
                    {
                        Singleton<ContractTipsView>.Instance.OpenView(_sysVO, go, true);
                    };
                }
                else
                {
                    container.setGoods(0);
                    container.updateGoodsSprite();
                    bool canFill = (cur == i);
                    Singleton<ItemManager>.Instance.InitItem(container, canFill ? Singleton<ItemManager>.Instance.EMPTY_ICON : Singleton<ItemManager>.Instance.LOCK_ICON, ItemType.BaseGoods);
                    container.FindChild("lab_sign").SetActive(canFill);
                    // parameter carries canFill to OnItemClick, which ignores clicks on locked
                    // slots.
                    container.parameter = canFill;
                    uint lvl = 0;
                    if (canFill)
                    {
                        // lvl stays 0 unless this is the fillable slot and ContractMode has a
                        // level recorded for the type; the red dot then shows only when that
                        // recorded level is this row's level.
                        Singleton<ContractMode>.Instance.redPointDic.TryGetValue((ContractType)(int)_sysVO.type, out lvl);
                    }
                    var redPoint = container.FindChild("hhhd");
                    redPoint.SetActive(lvl == _sysVO.lvl);
                    container.onClick = OnItemClick;
                }
            }
        }

        void OnItemClick(GameObject go)
        {
            var container = go.GetComponent<ItemContainer>();
            var canUp = (bool)container.parameter;
            if (canUp)
            {
                Singleton<ContractTipsView>.Instance.OpenView(_sysVO, go, false);
            }
        }
    }
}
