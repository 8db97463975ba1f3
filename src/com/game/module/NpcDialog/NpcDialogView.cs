using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Guild;
using UnityEngine;

namespace com.game.module.NpcDialog
{
    /// <summary>
    /// The dialog of the NPC in NpcDialogModel.CurrentNpcId: its name, its fixed words and its
    /// function buttons (NpcFunctionView). ServerNpcId is the map instance of the NPC, which the
    /// guild robber buttons use.
    /// </summary>
    public class NpcDialogView : BaseView<NpcDialogView>
    {
        public uint ServerNpcId;

        private UILabel labName;
        private UILabel labTalk;
        private NpcFunctionView functionView;

        public override string url
        {
            get { return "UI/NpcDialog/NpcDialogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("name");
            labTalk = FindInChild<UILabel>("talk");
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            functionView = new NpcFunctionView();
            functionView.buildView(FindChild("function"));
        }

        protected override void HandleAfterOpenView()
        {
            SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(Singleton<NpcDialogModel>.Instance.CurrentNpcId);
            if (vo == null)
            {
                CloseView();
                return;
            }
            labName.text = vo.name;
            labTalk.text = vo.fixspeak;
            functionView.SetData(vo);
            functionView.ShowView();
            functionView.UpdateRobberButtonInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += GuildUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= GuildUpdated;
        }

        private void GuildUpdated(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_ROBBER_INFO)
            {
                functionView.UpdateRobberButtonInfo();
            }
        }
    }
}
