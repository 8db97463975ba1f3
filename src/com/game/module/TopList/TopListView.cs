using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.TopList
{
    /// <summary>
    /// Rank list window. It shows one rank type at a time in one of its child views (role, guild
    /// or pet) and asks RankControl for the pages; isKaifuData marks the closed open-server lists.
    /// </summary>
    public class TopListView : BaseView<TopListView>
    {
        public override string url { get { return "UI/TopList/TopListView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }

        public bool isKaifuData;
        public GameObject noneObj;
        ushort type = (ushort)RankList.Ranktype_Role;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject obj) => { CloseView(); };
            noneObj = FindChild("none");
            noneObj.SetActive(false);
            Singleton<RoleRankView>.Instance.gameObject = FindChild("role");
            Singleton<GuildRankView>.Instance.gameObject = FindChild("guild");
            Singleton<PetRankView>.Instance.gameObject = FindChild("pet");
        }

        public void OpenView(byte type, bool isKaifu = false)
        {
            this.type = type;
            isKaifuData = isKaifu;
            OpenView();
        }

        /// <summary>The seven-day (open-server) rank activities.</summary>
        public void OpenWeekRank()
        {
            Singleton<TopListActivitiesView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated += RankUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated -= RankUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<RankMode>.Instance.ranks.Remove(type);
            Singleton<RoleRankView>.Instance.gameObject.SetActive(false);
            Singleton<GuildRankView>.Instance.gameObject.SetActive(false);
            Singleton<PetRankView>.Instance.gameObject.SetActive(false);
            ShowRank(null);
        }

        protected override void HandleBeforeCloseView()
        {
            isKaifuData = false;
            type = (ushort)RankList.Ranktype_Role;
        }

        /// <summary>Asks for the page after the last one received (the first page when none came).</summary>
        public void AddMore()
        {
            Proto.RankInfoMsg_20_1 msg;
            byte page = Singleton<RankMode>.Instance.ranks.TryGetValue(type, out msg) ? (byte)(msg.page + 1) : (byte)1;
            Singleton<RankControl>.Instance.ReqRank(type, page);
        }

        void RankUpdated(object sender, int code)
        {
            Proto.RankInfoMsg_20_1 msg;
            if (code == RankMode.UPDATE_RANK && Singleton<RankMode>.Instance.ranks.TryGetValue(type, out msg))
                ShowRank(msg);
        }

        /// <summary>Pet ranks (21) go to the pet view, realm ranks (4) to the guild view, the rest to the role view.</summary>
        void ShowRank(Proto.RankInfoMsg_20_1 msg)
        {
            if (type == 21)
            {
                Singleton<PetRankView>.Instance.OpenView();
                Singleton<PetRankView>.Instance.SetRank(type, msg);
            }
            else if (type == 4)
            {
                Singleton<GuildRankView>.Instance.OpenView();
                Singleton<GuildRankView>.Instance.SetRank(type, msg);
            }
            else
            {
                Singleton<RoleRankView>.Instance.OpenView();
                Singleton<RoleRankView>.Instance.SetRank(type, msg);
            }
        }
    }
}
