using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The end of a cleared copy: the reward (8_5) goes to AwardMode, the hero plays his victory
    /// action (once he is back in his own body: while changed, TrumpTalentSkillController reverts
    /// him and calls PlayWinAnim) and the award screen opens; AwardEnd closes it and leaves the copy.
    /// A refused award (8_24) or extra reward (8_9) shows its error.
    /// </summary>
    public class AwardControl : BaseControl<AwardControl>
    {
        /// <summary>A reward came and the victory action is still to play.</summary>
        public bool bWaitPlayWinAnim;

        protected override void NetListener()
        {
            AppNet.main.addCMD("2053", Fun_8_5);
            AppNet.main.addCMD("2057", Fun_8_9);
            AppNet.main.addCMD("2072", Fun_8_24);
        }

        private void Fun_8_5(INetData data)
        {
            DungeonRewardMsg_8_5 msg = new DungeonRewardMsg_8_5();
            msg.read(data.GetMemoryStream());
            Singleton<AwardMode>.Instance.UpdateAwardData(msg);
            bWaitPlayWinAnim = true;
            if (!MeVo.instance.ChangedBody)
            {
                PlayWinAnim();
            }
        }

        /// <summary>The copy's extra reward (ext_goods) was fetched.</summary>
        private void Fun_8_9(INetData data)
        {
            DungeonExtRewardFetchMsg_8_9 msg = new DungeonExtRewardFetchMsg_8_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>The award taken (AwardMode's 8_24); a refusal shows its error.</summary>
        private void Fun_8_24(INetData data)
        {
            DungeonGetDungeonRewardMsg_8_24 msg = new DungeonGetDungeonRewardMsg_8_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void PlayWinAnim()
        {
            bWaitPlayWinAnim = false;
            if (AppMap.Instance.me != null && AppMap.Instance.me.Controller != null)
            {
                AppMap.Instance.me.Controller.ACTControler.SetState(ActionState.Win);
            }
            Singleton<CopyAwardView>.Instance.OpenView();
        }

        public void AwardEnd()
        {
            Singleton<CopyAwardView>.Instance.CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
