using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// The monthly sign-in (29_3: the signed record and today's state) and the activation code
    /// (29_2). LoginAwardControl fills it.
    /// </summary>
    public class LoginAwardMode : BaseMode<LoginAwardMode>
    {
        public readonly int UPDATE_SIGN = 1;
        public readonly int UPDATE_GETSIGNREAWARD = 2;
        public readonly int UPDATE_CODE_SUCCESS = 3;

        /// <summary>times: the SysSignVo key reached; status 1: signed today, 2: today's sign is open.</summary>
        public GiftSignInfoMsg_29_3 signInfo = new GiftSignInfoMsg_29_3();

        /// <summary>The goods the last activation code gave.</summary>
        public List<PKeyValue> MediaGiftGoodsList = new List<PKeyValue>();

        /// <summary>The days signed: the day of the sign record reached.</summary>
        public byte SignDay
        {
            get
            {
                SysSignVo record = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)signInfo.times);
                return record == null ? (byte)0 : (byte)record.day;
            }
        }

        public override bool ShowTips
        {
            get { return signInfo.status == 2; }
        }

        public void ApplySignInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_29.write_29_3(msdata);
            AppNet.gameNet.send(msdata, 29, 3);
        }

        /// <summary>Claims today's sign reward (29_12 with the sign record's id).</summary>
        public void ApplyGetSignAward()
        {
            MemoryStream msdata = new MemoryStream();
            Module_29.write_29_12(msdata, signInfo.times);
            AppNet.gameNet.send(msdata, 29, 12);
        }

        public void ApplyActivationCode(ushort type, string card)
        {
            MemoryStream msdata = new MemoryStream();
            Module_29.write_29_2(msdata, type, card);
            AppNet.gameNet.send(msdata, 29, 2);
        }

        /// <summary>A new state; an open sign (2) that is no longer open has just been claimed.</summary>
        public void UpdateSignInfo(GiftSignInfoMsg_29_3 msg)
        {
            bool claimed = signInfo.status == 2 && msg.status != 2;
            signInfo = msg;
            if (claimed)
            {
                DataUpdate(UPDATE_GETSIGNREAWARD);
            }
            DataUpdate(UPDATE_SIGN);
        }
    }
}
