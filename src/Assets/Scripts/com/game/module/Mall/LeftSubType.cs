/*
 * Drives one sub-type tab in a left-hand list. SetInfo binds a UI item, its toggle, a PSubTypeInfo
 * and an open type, then Init labels the item and preselects it when its subType matches the
 * shared MallMode.subType. Turning the tab on writes its subType back to MallMode, fetches that
 * sub-type's goods and hands them to MallView.
 */
using UnityEngine;
using PCustomDataType;
using com.game.module.test;
using com.game.module.Mall;

namespace Assets.Scripts.com.game.module.Mall
{
    public class LeftSubType : MonoBehaviour
    {
        public GameObject leftItem;
        public PSubTypeInfo subTypeInfo;
        private byte openType;

        public UIToggle btn_toggle;
        public bool isCurrToggle;

        /// <summary>
        /// Must run before the toggle is used, because Init reads leftItem and subTypeInfo and
        /// hooks the handler.
        /// </summary>
        public void SetInfo(GameObject leftItem, byte openType, PSubTypeInfo subTypeInfo)
        {
            isCurrToggle = false;
            this.leftItem = leftItem;
            this.btn_toggle = leftItem.GetComponent<UIToggle>();
            this.subTypeInfo = subTypeInfo;
            this.openType = openType;
            Init();
        }

        private void Init()
        {
            leftItem.name = subTypeInfo.subType.ToString();
            leftItem.FindInChild<UILabel>("label").text = subTypeInfo.name;
            btn_toggle.startsActive = false;
            btn_toggle.optionCanBeNone = true;
            // Preselected only when this is MallMode's current sub-type and the item is active in
            // the hierarchy; an inactive item stays off even if it matches.
            if ((subTypeInfo.subType == Singleton<MallMode>.Instance.subType) && leftItem.activeInHierarchy)
            {
                btn_toggle.value = true;
                isCurrToggle = true;
            }
            else
            {
                btn_toggle.value = false;
                isCurrToggle = false;
            }
            btn_toggle.onStateChange = OnStateChange;
        }

        public void OnStateChange(bool state)
        {
            // Turning the tab off only updates isCurrToggle; the goods list is refreshed only when
            // a tab turns on.
            if (state)
            {
                Singleton<MallMode>.Instance.subType = subTypeInfo.subType;
                var goods = Singleton<MallMode>.Instance.getListPlimitgoods(openType, subTypeInfo.subType);
                Singleton<MallView>.Instance.updateViewBySubType(goods);
            }
            isCurrToggle = state;
        }
    }
}
