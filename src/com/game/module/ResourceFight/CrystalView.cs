/*
 * Panel with a close button and a go button that moves the player to the scene for mapId. mapId
 * starts at 15001 and can be replaced through OpenView(uint) before the panel opens. On Init the
 * rule text comes from guide-limit record 178, the same number as panelID.
 */
using Proto;
using com.game.module.map;
using com.game.module.test;
using com.game.manager;
using com.net;
using com.game.module.ResourceFight;
using com.game.data;
using UnityEngine;
namespace com.game.module.ResourceFight
{
    class CrystalView : BaseView<CrystalView>
    {
        public override string url
        {
            get
            {
                return "UI/ResourceFight/TreasureRobView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get { return  178 ; }
        }

        private Button btnGo;
        private uint mapId = 15001;

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = (GameObject o) =>
            {
                CloseView();
            };

            FindInChild<UILabel>("bgs/Sprite/Label").text = LanguageManager.GetWord("CrystalView_100");
            btnGo = FindInChild<Button>("btnGo");
            btnGo.onClick = OnGo;

            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(178);
            // A missing record or a rules value of "0" leaves the prefab's own label text in
            // place.
            if (vo != null && vo.rules != "0")
            {
                FindInChild<UILabel>("Label").text = vo.rules;
            }
        }

        private void OnGo(GameObject obj)
        {
            Singleton<MapMode>.Instance.changeScene(mapId);
        }

        /// <summary>
        /// mapId is stored before opening so that OnGo, which reads the field, changes to the map
        /// passed in.
        /// </summary>
        public void OpenView(uint mapId)
        {
            this.mapId = mapId;
            OpenView();
        }
    }

}
