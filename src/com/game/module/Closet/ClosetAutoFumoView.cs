/*
 * Dialog for starting automatic 附墨 on ClosetFumoView. Entries 1 to 4 under selectQaulity/list
 * correspond to colour values 4 to 7. Picking one stores its value in ClosetFumoView.color, shows
 * its name and colour in the selector and closes the toggle. The material and diamond buttons set
 * their own mode flag, clear the other flag and isStop, start the run and close this dialog.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.consts;

namespace Com.Game.Module.Closet
{
    public class ClosetAutoFumoView : BaseView<ClosetAutoFumoView>
    {

        public override string url
        {
            get
            {
                return "UI/Closet/ClosetAutoFumoView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private UILabel mySelected;
        private UIToggle selectToggle;
        private List<string> selectList;
        protected override void Init()
        {
            selectList = new List<string>();
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            FindInChild<Button>("btnMaterial").onClick = OnMaterial;
            FindInChild<Button>("btnDiam").onClick = OnDiam;

            selectToggle = FindInChild<UIToggle>("selectQaulity/my");
            mySelected = FindInChild<UILabel>("selectQaulity/my/name");
            // Entry i maps to colour i + 4. index is copied because a C# for-loop variable is
            // shared by every closure made in the loop.
            for (int i = 0; i < 4; i++)
            {
                UILabel lab = FindInChild<UILabel>("selectQaulity/list/" + (i + 1) + "/name");
                lab.color = GoodsConst.ConvertColor(i + 4, false);
                selectList.Add(lab.text);
                int index = i;
                FindInChild<Button>("selectQaulity/list/" + (index + 1)).onClick = delegate(GameObject o) 
                {
                    mySelected.text = selectList[index];
                    selectToggle.value = false;
                    ClosetFumoView.color = index + 4;
                    mySelected.color = GoodsConst.ConvertColor(ClosetFumoView.color, false);
                };  
            }
            // ClosetFumoView.color must be 4 to 7 to index selectList. Example: colour 6 shows
            // entry index 2.
            mySelected.text = selectList[ClosetFumoView.color - 4];
            mySelected.color = GoodsConst.ConvertColor(ClosetFumoView.color, false);
        }

        /// <summary>
        /// 资源自动附墨
        /// </summary>
        /// <param name="o"></param>
        private void OnMaterial(GameObject o)
        {
            // The flags are set before OnMaterialFumo starts, so the run sees material mode and no
            // stop request.
            Singleton<ClosetFumoView>.Instance.IsOnMaterial = true;
            Singleton<ClosetFumoView>.Instance.IsOnDiam = false;
            Singleton<ClosetFumoView>.Instance.isStop = false;
            Singleton<ClosetFumoView>.Instance.OnMaterialFumo(true);
            CloseView();
        }

        /// <summary>
        /// 钻石自动附墨
        /// </summary>
        /// <param name="o"></param>
        private void OnDiam(GameObject o)
        {
            // Mirrors OnMaterial with the diamond flag set and the material flag cleared.
            Singleton<ClosetFumoView>.Instance.IsOnDiam = true;
            Singleton<ClosetFumoView>.Instance.IsOnMaterial = false;
            Singleton<ClosetFumoView>.Instance.isStop = false;
            Singleton<ClosetFumoView>.Instance.OnDiamFumo(true);
            CloseView();
        }
    }
}
