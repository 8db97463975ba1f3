using com.game;
using com.game.module.battle;
using com.game.module.copy;
using com.game.module.DamageInfo;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Exploration;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy replies of module 8 that fill CopyPointMode: the open copies, the copies' grades,
    /// the grade of a finished copy, the sweep and reset results, the chapters' star
    /// boxes; those of CopyMode: leaving, the copy's time, pause and resume, the gold got; and
    /// the copy screens it opens.
    /// </summary>
    public class CopyControl : BaseControl<CopyControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("2049", Fun_8_1);
            AppNet.main.addCMD("2050", Fun_8_2);
            AppNet.main.addCMD("2051", Fun_8_3);
            AppNet.main.addCMD("2052", Fun_8_4);
            AppNet.main.addCMD("2053", Fun_8_5);
            AppNet.main.addCMD("2054", Fun_8_6);
            AppNet.main.addCMD("2055", Fun_8_7);
            AppNet.main.addCMD("2056", Fun_8_8);
            AppNet.main.addCMD("2058", Fun_8_10);
            AppNet.main.addCMD("2062", Fun_8_14);
            AppNet.main.addCMD("2063", Fun_8_15);
            AppNet.main.addCMD("2064", Fun_8_16);
            AppNet.main.addCMD("2067", Fun_8_19);
            AppNet.main.addCMD("2073", Fun_8_25);
            AppNet.main.addCMD("2074", Fun_8_26);
            AppNet.main.addCMD("2076", Fun_8_28);
        }

        private void Fun_8_1(INetData data)
        {
            DungeonWorldInfoMsg_8_1 msg = new DungeonWorldInfoMsg_8_1();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateOpened(msg.ids);
        }

        /// <summary>A copy's grade and resets.</summary>
        private void Fun_8_2(INetData data)
        {
            DungeonMapInfoMsg_8_2 msg = new DungeonMapInfoMsg_8_2();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateMapInfo(new System.Collections.Generic.List<PDungeonMapInfo> { msg.info });
        }

        /// <summary>The grades and resets of the copies (of a group).</summary>
        private void Fun_8_3(INetData data)
        {
            DungeonGroupInfoMsg_8_3 msg = new DungeonGroupInfoMsg_8_3();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateMapInfo(msg.group);
        }

        /// <summary>The player leaves the copy: once the map he goes to has loaded, the panel asked for opens.</summary>
        private void Fun_8_4(INetData data)
        {
            new DungeonLeaveMsg_8_4().read(data.GetMemoryStream());
            Singleton<MapMode>.Instance.changeMapFunc = Singleton<CopyMode>.Instance.OpenAfterExitPanel;
        }

        /// <summary>
        /// The copy's result; AwardControl (built earlier) has compared the grade with the stars
        /// kept, so the best grade is kept only now.
        /// </summary>
        private void Fun_8_5(INetData data)
        {
            DungeonRewardMsg_8_5 msg = new DungeonRewardMsg_8_5();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateStar(MeVo.instance.mapId, msg.grade);
        }

        /// <summary>The copy is paused: its monsters stand and its time stops.</summary>
        private void Fun_8_6(INetData data)
        {
            DungeonPauseMsg_8_6 msg = new DungeonPauseMsg_8_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MapMode.AIPause = true;
            Singleton<BattleView>.Instance.StopLeftTime();
        }

        /// <summary>The copy goes on with remainTime seconds left.</summary>
        private void Fun_8_7(INetData data)
        {
            DungeonResumeMsg_8_7 msg = new DungeonResumeMsg_8_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MapMode.AIPause = false;
            Singleton<MapControl>.Instance.ChangeDungeonLeftTime(msg.remainTime);
            Singleton<BattleView>.Instance.UpdateLeftTime();
        }

        /// <summary>
        /// The copy just entered: its time (seconds), its traps, its first monster wave and the
        /// player's damage count start; when the time is out and the copy is not cleared, it is lost.
        /// </summary>
        private void Fun_8_8(INetData data)
        {
            DungeonInfoMsg_8_8 msg = new DungeonInfoMsg_8_8();
            msg.read(data.GetMemoryStream());
            MapMode.expire = (int)msg.expire;
            MeVo.instance.monWave = 0;
            Singleton<MapControl>.Instance.ChangeDungeonLeftTime(msg.expire);
            TrapSpawnMgr.instance.start();
            DamageInfoView.ClearCacheDamage();
            DamageInfoView.DamageVos[0].Name = MeVo.instance.Name;
            uint mapId = MeVo.instance.mapId;
            vp_Timer.In(msg.expire, () =>
            {
                if (MeVo.instance.mapId == mapId && !CopyClearManager.Instance.HasOvered)
                {
                    OpenCopyFailView((int)CopyFailReason.TIME_OVER, 0);
                }
            });
        }

        /// <summary>A new copy has opened.</summary>
        private void Fun_8_10(INetData data)
        {
            DungeonNoticeNewMsg_8_10 msg = new DungeonNoticeNewMsg_8_10();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.AddOpened(msg.mapid);
        }

        /// <summary>The gold that a monster or a picked item of the gold copy gave (the answer to CopyMode's 8_14).</summary>
        private void Fun_8_14(INetData data)
        {
            DungeonGoldTreeAddGoldMsg_8_14 msg = new DungeonGoldTreeAddGoldMsg_8_14();
            msg.read(data.GetMemoryStream());
            Singleton<CopyMode>.Instance.AddGold(msg.gold);
        }

        private void Fun_8_15(INetData data)
        {
            DungeonMopUpMsg_8_15 msg = new DungeonMopUpMsg_8_15();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.DataUpdate(Singleton<CopyPointMode>.Instance.UPDATE_FAST_FIGHT);
            Singleton<ExplorationMode>.Instance.updateSweep(msg);
            Singleton<GuardMode>.Instance.UpdateSweep(msg);
        }

        private void Fun_8_25(INetData data)
        {
            DungeonResetDungeonCountMsg_8_25 msg = new DungeonResetDungeonCountMsg_8_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.DataUpdate(Singleton<CopyPointMode>.Instance.UPDATE_RESET_COUNT);
        }

        /// <summary>A sweep's rewards were handed over.</summary>
        private void Fun_8_16(INetData data)
        {
            DungeonGetMopUpRewardMsg_8_16 msg = new DungeonGetMopUpRewardMsg_8_16();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.DataUpdate(Singleton<CopyPointMode>.Instance.UPDATE_FAST_FIGHT);
        }

        /// <summary>A chapter (the copies' city) is opened: the copy screen shows it next.</summary>
        private void Fun_8_19(INetData data)
        {
            DungeonActivateCityMsg_8_19 msg = new DungeonActivateCityMsg_8_19();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.copyMapInfo.curWorldId = msg.cityid;
        }

        /// <summary>A chapter's star box is taken.</summary>
        private void Fun_8_26(INetData data)
        {
            DungeonGetAllstarsRewardMsg_8_26 msg = new DungeonGetAllstarsRewardMsg_8_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CopyPointMode>.Instance.UpdateStarReward(msg.groupid, msg.type);
        }

        /// <summary>The chapters' star boxes taken before.</summary>
        private void Fun_8_28(INetData data)
        {
            DungeonAllstarsInfoMsg_8_28 msg = new DungeonAllstarsInfoMsg_8_28();
            msg.read(data.GetMemoryStream());
            foreach (PAllstarInfo info in msg.info)
            {
                Singleton<CopyPointMode>.Instance.UpdateStarReward(info.groupid, info.type);
            }
        }

        public bool IsCopyOpened(uint copyId)
        {
            return Singleton<CopyPointMode>.Instance.IsOpened(copyId);
        }

        /// <summary>
        /// Opens the copy view on the copy copyId (and then its details when openDetails is set);
        /// the views open before are closed unless keepViews is set (the guide keeps its own).
        /// </summary>
        public void RunAndOpenCopy(uint copyId, bool keepViews = false, bool openDetails = false)
        {
            if (!keepViews)
            {
                ViewManager.CloseAllView();
            }
            if (openDetails)
            {
                OpenCopyDetailsView(copyId);
            }
            else
            {
                Singleton<CopyView>.Instance.OpenView(copyId);
            }
        }

        /// <summary>Opens the copy view on the copies of the type given.</summary>
        public void RunAndOpenCopy(CopyType type)
        {
            Singleton<CopyView>.Instance.OpenView(type);
        }

        /// <summary>Opens the copy view on the copy copyId with the copy's details over it.</summary>
        public void OpenCopyDetailsView(uint copyId)
        {
            Singleton<CopyView>.Instance.OpenView(copyId);
            Singleton<CopyDetailView>.Instance.Show(copyId);
        }

        /// <summary>The copy is lost (reason: CopyFailReason); the screen leads back to the city.</summary>
        public void OpenCopyFailView(int reason, int param)
        {
            Singleton<CopyFailView>.Instance.OpenView();
        }
    }
}
