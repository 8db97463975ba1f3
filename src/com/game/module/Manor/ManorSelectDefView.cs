/*
 * Dialog where a guild leader picks attack or defence for one manor. OpenView(pManor) opens it
 * only for guild positions 1 or 2 whose guild won that manor's buff war, and it remembers the map
 * id. OK sends the choice through ManorControl.ChooseSide, and the reply handler closes the dialog
 * on success. The dialog also closes when a manor list update shows the map has left the
 * side-choosing status.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using Com.Game.Module.Guild;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.game.data;
using com.game.utils;
using com.game.vo;

namespace com.game.module.Manor
{
    class ManorSelectDefView : BaseView<ManorSelectDefView>
    {
        Button btn_ok;
        UIToggle togAtt;
        UIToggle togDef;

        /// <summary>
        /// This is set by OpenView and read by OnOk and by the update filter.
        /// </summary>
        uint mapId;

        public override string url
        {
            get
            {
                return "UI/Manor/ManorSelectDefView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;

            togAtt = FindInChild<UIToggle>("att");
            togDef = FindInChild<UIToggle>("def");
        }


        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
        }

        public void OnOk(GameObject obj)
        {
            // The byte is 1 when the attack toggle is on and 0 otherwise, including when neither
            // toggle is on.
            Singleton<ManorControl>.Instance.ChooseSide(mapId,(byte)(togAtt.value?1:0));
        }

        #region CALLBACK

        public void OpenView(PCustomDataType.PManor pManor)
        {
            // Both checks show the same message when they fail, and the view stays closed.
            if (MeVo.instance.guildPosition != 1 && MeVo.instance.guildPosition != 2)
            {
                MessageManager.Show(LanguageManager.GetWord("ManorSelectDefView_100"), MessageManager.ShowType.NORMAL);
                return;
            }

            if(MeVo.instance.guildId != pManor.buffWarWinId)
            {
                MessageManager.Show(LanguageManager.GetWord("ManorSelectDefView_100"), MessageManager.ShowType.NORMAL);
                return;
            }

            // The map id is stored before base.OpenView, so the handlers registered during the
            // open already filter on it.
            mapId = pManor.mapId;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ManorMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ManorMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == ManorMode.UPDATE_INFO)
            {
                List<PCustomDataType.PManor> manors = (List<PCustomDataType.PManor>)param;
                // If the map is not in the list, the dialog stays open.
                PCustomDataType.PManor pManor = manors.Find(p => p.mapId == mapId);
                if (pManor != null)
                {
                    if (pManor.status != PCustomDataType.PManor.STATUS_SIDE)
                    {
                        CloseView();
                    }
                }
            }
        }
        #endregion
    }
}
