/*
 * Holds the local player's session state on top of PlayerVo: currencies, experience, vigour,
 * bottles, love state, lingBaoList entries and fight-spirit skills. Code that changes a field
 * calls DataUpdate with a code. DataUpdate runs PlayerVo's own update and then every DataUpdated
 * listener; the constants 101 to 105, and 15, are such codes. GetMoneyByType reads a balance by
 * shop currency, and the helpers clear or query the lingBaoList entries and set whether the title
 * shows on the player's map figure.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Trump;

namespace com.game.vo
{
    /// <summary>
    /// The local player's data: one instance for the whole session, kept across map changes.
    /// DataUpdate raises DataUpdated with a code so that views refresh what changed.
    /// </summary>
    public class MeVo : PlayerVo
    {
        /// <summary>
        /// Other code reaches the player through this field, and listeners attach to this object's
        /// event, so replacing the field would leave them on the old object.
        /// </summary>
        public static MeVo instance = new MeVo();

        public const int DataHpMpUpdate = 101;
        public const int DataVIPLevelUpdate = 102;
        public const int DataLoveStatusUpdata = 103;
        public const int DataMyPetHpUpdate = 104;
        public const int DataMyPetSummon = 105;

        /// <summary>Salt mixed into the guarded attribute values; fixed for the session.</summary>
        public static uint RandomNumber = (uint)UnityEngine.Random.Range(1, 1000);

        public event MeDataUpateHandler DataUpdated;

        public uint serverId;
        public string accountName = string.Empty;
        public uint regTime;
        public uint qqZoneId;
        public string custom_icon = string.Empty;
        public uint gold;
        public uint diamond;
        public uint bindingDiamond;
        public uint consumeDiam;
        public uint arenaCoin;
        public uint expedition;
        public uint livenessCoin;
        public uint ctdCoin;
        public ulong exp;
        public ulong expFull;
        public uint vigour;
        public uint vigourFull;
        public uint DiamNeedForVigour;
        public uint refinePoint;
        private uint mpBottle;
        /// <summary>The mana bottles held (13.25 to 13.27); a change raises 15 (the fight screen's bottle).</summary>
        public uint MpBottle { get { return mpBottle; } set { mpBottle = value; DataUpdate(15); } }
        public byte pkMode;
        public uint reviveTime;
        public byte monWave;
        public uint Collect;
        public bool loveOnline;
        public byte EquipSet;
        public List<byte> EquipSetList = new List<byte>();
        public List<uint> BuffList;
        public TrapVo TrapVO;
        public PlayerVo FollowLove;

        public string DiamStr { get { return gold.ToString(); } }
        public string DiamondStr { get { return diamond.ToString(); } }
        public string BindingDiamondStr { get { return bindingDiamond.ToString(); } }
        public string FightPointStr { get { return FightPoint.ToString(); } }

        public bool IsSingleDog { get { return loveState == LoveState.SingleDog; } }
        public bool IsMarry { get { return loveState == LoveState.Married; } }

        /// <summary>Raises the role's own handlers and then DataUpdated to every listener.</summary>
        public new void DataUpdate(int code = 0, object param = null)
        {
            // The param argument is not passed on; the base update receives only the code.
            base.DataUpdate(code);
            // Copied to a local so that a listener removed between the null check and the call
            // cannot leave a null handler to invoke.
            var handler = DataUpdated;
            if (handler != null)
            {
                handler(this, code);
            }
        }

        public ulong GetMoneyByType(StoreShopConst.MoneyType type)
        {
            switch (type)
            {
                case StoreShopConst.MoneyType.Gold: return gold;
                case StoreShopConst.MoneyType.Diamond: return diamond;
                case StoreShopConst.MoneyType.Diam_Bind: return bindingDiamond;
                // Summed as ulong. For example, balances of 3,000,000,000 and 2,000,000,000 give
                // 5,000,000,000 here, where a uint sum would wrap to 705,032,704.
                case StoreShopConst.MoneyType.Diam_Bind_First: return (ulong)diamond + bindingDiamond;
                case StoreShopConst.MoneyType.ARENA: return arenaCoin;
                case StoreShopConst.MoneyType.EXPEDITION: return expedition;
                case StoreShopConst.MoneyType.Liveness: return livenessCoin;
                case StoreShopConst.MoneyType.CTD: return ctdCoin;
            }
            // A currency not listed above reads as 0.
            return 0;
        }

        public void ClearLingBaoList()
        {
            lingBaoList.Clear();
            groupTrumpList.Clear();
        }

        public bool HasLegendPet()
        {
            // True when any lingBaoList entry is one that TrumpMode counts as a legend pet; an
            // empty list gives false.
            return lingBaoList.Exists(vo => Singleton<TrumpMode>.Instance.IsLegendPet(vo));
        }

        public void UpdateFightSpiritSkill(uint fsId, List<uint> skills)
        {
            // Skills for a different fsId, or skills arriving when no FightSpirit is set, are
            // dropped. The list is stored as given, not copied.
            if (FightSpirit != null && FightSpirit.fsId == fsId)
            {
                FightSpirit.skills = skills;
            }
        }

        public void SetTitleActive(bool visible)
        {
            // When the map figure does not exist, nothing happens.
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.SetTitleVisible(visible);
            }
        }
    }
}
