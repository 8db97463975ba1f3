/*
 * Shows the player's own duel match. The left slot shows the local player's reborn level, name,
 * fight power, server and 3D model, and the right slot shows the opponent from
 * JobDuelMode.MyVsData. OpenView does not open while MyVsData is null. The start button is enabled
 * only while MyVsData.state is 2, which is rechecked on each UPDATE_STATE code. Models are created
 * with a callback, and LoadRoleCallBack attaches each model to its SpinWithMouse container or
 * disposes of it if the view has closed.
 */
using System; using System.Text;
using Com.Game.Module.Manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.module.RoleReborn;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.JobDuel
{
    class JobDueFinalsView : BaseView<JobDueFinalsView>
    {
        private Button btn_start;

        public override string url
        {
            get { return "UI/JobDuel/JobDueFinalsView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 250; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
            btn_start = FindInChild<Button>("btn_start");
            btn_start.onClick = OnStart;
            // Set here once and afterwards only in dataUpdatedWithParam; state 2 is the only value
            // that enables starting.
            btn_start.isEnabled = JobDuelMode.Instance.MyVsData.state == 2;
            Button btn_setpet = FindInChild<Button>("btn_setpet");
            btn_setpet.onClick = (obj) => 
            {
                TrumpListView.Instance.OpenToSelectPet (TRUMP_GROUP_TYPE.JobDuel);
            };
        }

        protected override void HandleAfterOpenView()
        {
            
            FindInChild<UILabel>("grid/0/lab_title").text = RoleRebornMode.Instance.GetRebornAndLv() + " " + MeVo.instance.Name;
            FindInChild<UILabel>("grid/0/lab_fight").text = MeVo.instance.FightPointStr;
            // Server labels are "S" followed by the server id, e.g. "S12".
            FindInChild<UILabel>("grid/0/lab_winNum").text = "S" + MeVo.instance.serverId;
            var spin = FindInChild<SpinWithMouse>("grid/0/modelContianer");
            var me = new RoleDisplay();
            me.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, (obj) => { LoadRoleCallBack(me,spin); });

            Proto.JobDuelMyVsMsg_102_15 vs = JobDuelMode.Instance.MyVsData;
            FindInChild<UILabel>("grid/1/lab_title").text = RoleRebornMode.Instance.GetRebornAndLv(vs.lvl) + " " + vs.name;
            FindInChild<UILabel>("grid/1/lab_fight").text =StringUtils.formatFight(vs.fightPoint);
            FindInChild<UILabel>("grid/1/lab_winNum").text = "S" + vs.serverId;
            var spin1 = FindInChild<SpinWithMouse>("grid/1/modelContianer");
            var then = new RoleDisplay();
            // The opponent's model gets 0 for the weapon, fashion and wing star levels.
            then.CreateRole(vs.job, vs.weapon, 0, vs.fashion, 0, vs.wing, 0, (obj) => { LoadRoleCallBack(then,spin1); });

        }


        /// <summary>
        /// Does nothing unless the model's base and cloth objects exist. If the view has closed
        /// before loading finished, the model is disposed instead of shown. Otherwise it is
        /// parented under the spin container, turned 180 degrees about the up axis, has its
        /// collider disabled and becomes the spin target, so dragging rotates it.
        /// </summary>
        public void LoadRoleCallBack(RoleDisplay roleModel,SpinWithMouse spin)
        {
            if (roleModel != null
                && roleModel.GoBase != null
                && roleModel.GoCloth != null)
            {
                if (!IsOpened)
                {
                    roleModel.Dispose();
                    roleModel = null;
                }
                else
                {
                    roleModel.GoBase.transform.parent = spin.transform;
                    NGUITools.SetActive(roleModel.GoBase, true);
                    roleModel.GoBase.transform.localPosition = Vector3.zero;
                    roleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                    roleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true);
                    roleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                    spin.target = roleModel.GoBase.transform;
                }
            }
        }

        private void OnStart(GameObject go)
        {
            JobDuelControl.Instance.IntoMyVs();
        }


        public override void OpenView()
        {
            // Init and HandleAfterOpenView read MyVsData's fields directly, which relies on this
            // null guard.
            if (JobDuelMode.Instance.MyVsData == null) return;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            JobDuelMode.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            JobDuelMode.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code,object param)
        {
            // Other codes are ignored; only the start button's enabled state follows the duel
            // state.
            if (code == JobDuelMode.UPDATE_STATE)
                btn_start.isEnabled = JobDuelMode.Instance.MyVsData.state == 2;
        }
    }
}
