/*
 * Shows a popup listing every map instance ("line") held by SystemSettingMode and lets the player
 * switch between them. Init caches the grid, the row template and the label, and a click on the
 * mask closes the view. Opening the view builds one row per instance the first time, then
 * repositions the grid. A row click compares its instance with the current one and either shows a
 * message or asks the mode to move there. UpdateMyInstance rewrites the label with the line number
 * of the current instance.
 */
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.SystemSetting
{
    public class FenXianView : BaseView<FenXianView>
    {
        public override string url
        {
            get { return "UI/SystemSetting/FenXianView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override bool isDestroy { get { return true; } }

        GameObject fenXianItem;
        GameObject fenXianParent;
        private UILabel lblFenXian;
        private UIGrid fenxiangrid;
        protected override void Init()
        {
          FindInChild<UIWidgetContainer>("mask").onClick = (GameObject go) => { CloseView(); };

          fenXianItem = FindChild("fenxian/scrollview/grid/item");
          fenXianParent = FindChild("fenxian/scrollview/grid");
          lblFenXian = FindInChild<UILabel>("fenxian/label");

          fenxiangrid = fenXianParent.GetComponent<UIGrid>();
          IsinitItem = false;
        }

        public override void OpenView()
        {
            // Calling OpenView while the view is already open hides its object instead of opening
            // it again, so the call works as a toggle.
            if (IsOpened)
            {
                gameObject.SetActive(false);
                return;
            }
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            updateFenXianView();
        }

        void updateFenXianView()
        {
            List<uint> list_instance = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.MyMap_instance;
            // Rows are created only on the first open of this view instance; later opens only
            // reposition the grid.
            if (!IsinitItem)
            {
                for (int i = 0; i < list_instance.Count; i++)
                {
                    GameObject Item = NGUITools.AddChild(fenXianParent, fenXianItem);
                    // The zero-padded name keeps sibling order and also stores the list index that
                    // the click handler reads back, e.g. i = 7 gives "007" and int.Parse returns
                    // 7.
                    Item.name = string.Format("{0:D3}", i);
                    NGUITools.FindInChild<UILabel>(Item, "label").text = (i + 1).ToString() + LanguageManager.GetWord("FenXianView_100");
                    Item.GetComponent<Button>().onClick = (GameObject go) => {
                    
                        if (list_instance[int.Parse(Item.name)] == Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.My_instance)
                        {
                            MessageManager.Show(LanguageManager.GetWord("FenXianView_200"));
                            return;
                        }
                        Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.RequestMyMap_instance(list_instance[int.Parse(Item.name)]);
                    };
                }
                // The template is hidden only after all clones are made, so the clones keep the
                // active state it had while being copied.
                fenXianItem.SetActive(false);
                IsinitItem = true;
            }
            fenxiangrid.Reposition();
        }

        bool IsinitItem = false;

        public void UpdateMyInstance()
        {
            uint m = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.My_instance;
            int lineNum = Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.getListNum(m);
            lblFenXian.text = lineNum.ToString() + LanguageManager.GetWord("FenXianView_300");
        }
    }
}
