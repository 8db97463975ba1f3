/*
 * Provides a battle-overlay widget for auto-hang dungeon maps. TryOpen is called with the
 * BattleView and opens or closes the widget according to MapParser.IsMPAKMap. Its add button opens
 * MPAutomaticKillView and is visible only while MPAutomaticKillMode.isMyCopyMap is true. That flag
 * is read on open and then tracked through the mode's UPDATE_ISMYCOPYMAP event. While registered,
 * the widget also listens to MapMode and, when the player owns the map, announces each role that
 * enters.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using com.u3d.bases.task;
using Proto;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.vo;
using PCustomDataType;
using com.game.module.battle;

namespace Com.Game.Module.MPAutomaticKill
{
    /// <summary>
    /// 地下城自动挂机 （底层）
    /// </summary>
    class MPAutomaticKillFight : BaseView<MPAutomaticKillFight>, BattleViewNode
    {
        Button _btnAdd;

        protected override void Init()
        {
            _btnAdd = FindInChild<Button>("btn_add");
            // The click handler is wired once here, while the button's visibility is decided on
            // each open.
            _btnAdd.onClick = OnAddClick;
        }

        /// <summary>
        /// 隐藏添加队友
        /// </summary>
        public void HideAdd()
        {
            // The Unity bool test skips the call when the button was never found or has been
            // destroyed.
            if (_btnAdd)
            {
                _btnAdd.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The current flag is read on open because the mode event may have fired while this
            // view was closed.
            _btnAdd.SetActive(Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap);
        }

        public override void RegisterUpdateHandler()
        {
            // Handlers are added here and removed in CancelUpdateHandler with the same delegates;
            // the two must stay paired or callbacks would fire more than once.
            Singleton<MapMode>.Instance.dataUpdatedWithParam += MapModeDataUpdatedWithParam;
            Singleton<MPAutomaticKillMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= MapModeDataUpdatedWithParam;
            Singleton<MPAutomaticKillMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void MapModeDataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 40004:   // 进入地下城
                    if (Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap)
                    {
                        // For this code the param is cast to a list of map roles, so a different
                        // type would throw.
                        List<PCustomDataType.PMapRole> lstRelation = (List<PCustomDataType.PMapRole>)param;

                        foreach (var item in lstRelation)
                        {
                            // Shows one message per entering role: the name inside a colour tag,
                            // followed by the localised suffix.
                            MessageManager.Show(string.Format("[279800]{0}[-]", item.name) + LanguageManager.GetWord("MPAutomaticKillFight_100"), MessageManager.ShowType.NORMAL);
                        }
                    }
                    break;
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case MPAutomaticKillMode.UPDATE_ISMYCOPYMAP:
                    // The param carries the new isMyCopyMap value from the mode's setter.
                    _btnAdd.SetActive((bool)param);
                    break;
            }
        }

        void OnAddClick(GameObject obj)
        {
            Singleton<MPAutomaticKillView>.Instance.OpenView();
        }

        /// <summary>
        /// Returns whether the widget opened for the current map.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsMPAKMap)
            {
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
    }
}
