/*
 * Turns the player's active buffs into bonuses for strengthening, refining and mount evolution,
 * and reports whether any strength-stone or polish-stone buff is active. Every query walks the
 * live buff list on MeVo.instance and looks up each buff's SysBuffVo by id and level. It then
 * tests the row's type against the private type constants. The rate methods share one valueArray
 * layout: index 0 is an upper bound on the item's refine level or star, index 1 chooses a flat or
 * a proportional bonus, and index 2 is the amount. Only GetPartnerExpBuffAdd keeps state between
 * calls, a cached level and bonus.
 */
using com.game.manager;
using PCustomDataType;
using com.game.vo;
using Com.Game.Module.Buff;
using com.game.data;
using com.game.module.test;
using com.game.module.main;
using com.game.utils;

namespace Assets.Scripts.com.game.module
{
    public class GlobalBuffMode : BaseMode<GlobalBuffMode>
    {

        /// <summary>
        /// Buff level the cached bonus was read for; 0 means nothing cached.
        /// </summary>
        private int curPartnerExpBuffLvl;
        /// <summary>
        /// Bonus read from valueArray[2] of the matching SysBuffVo row, returned as is.
        /// </summary>
        private int curPartnerExpBuffAdd;

        /// <summary>
        /// Event code sent through DataUpdate when GlobalBuffView sees the player's buffs change.
        /// </summary>
        public const int UPDATE_BUFF = 1000;

        private const int STRENGTHEN_BUFF = 11;
        private const int REFINE_BUFF = 12;
        private const int MOUNT_EVOLVE_BUFF = 13;
        private const int STRENGTHSTONE_BUFF = 14;
        private const int POLISHSTONE_BUFF = 15;

        /// <summary>
        /// Sums every active buff of type STRENGTHEN_BUFF; several matches stack. A flat row
        /// (valueArray[1] == 0) adds valueArray[2] / 100, and any other row adds srcRate times
        /// valueArray[2] / 10000. With valueArray[2] = 500, a flat row adds 5, and with srcRate 40
        /// a proportional row adds 40 × 0.05 = 2. The result is the extra amount only and does not
        /// include srcRate.
        /// </summary>
        public float GetStrengthenRateAdd(float srcRate)
        {
            float value = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (buffVo.type == STRENGTHEN_BUFF)
                {
                    if (buffVo.valueArray[1] == 0)
                    {
                        value += buffVo.valueArray[2] / 100f;
                    }
                    else
                    {
                        value += srcRate * (buffVo.valueArray[2] / 10000f);
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Re-reads the table only when the level of buff 110001 has changed, so repeated calls at
        /// one level do no scan. When the buff is gone, the cache resets to 0 and the method
        /// returns 0.
        /// </summary>
        public int GetPartnerExpBuffAdd()
        {
            BuffData buff = MeVo.instance.GetBuffForBuffId(110001);
            if (buff != null)
            {
                if (curPartnerExpBuffLvl != buff.pBuff.lvl)
                {
                    curPartnerExpBuffLvl = buff.pBuff.lvl;

                    // Walks the whole SysBuffVo list for the first row whose id and level both
                    // match, rather than calling GetSysBuffVo.
                    var datas = BaseDataMgr.instance.GetDataListByType<SysBuffVo>();
                    foreach (var item in datas)
                    {
                        if (item.id == buff.id && item.lvl == buff.pBuff.lvl)
                        {
                            curPartnerExpBuffAdd = item.valueArray[2];
                            break;
                        }
                    }
                }
            }
            else if (curPartnerExpBuffLvl != 0)
            {
                curPartnerExpBuffLvl = 0;
                curPartnerExpBuffAdd = 0;
            }
            return curPartnerExpBuffAdd;
        }

        /// <summary>
        /// True as soon as any active buff's row has type STRENGTHSTONE_BUFF; false when the player
        /// has no buffs.
        /// </summary>
        public bool HavStrengStoneBuff()
        {
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (buffVo.type == STRENGTHSTONE_BUFF)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HavPolishStoneBuff()
        {
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (buffVo.type == POLISHSTONE_BUFF)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same flat/proportional sum as GetStrengthenRateAdd, but a buff counts only while the
        /// equipment's refine level is at or below the row's valueArray[0]. Example: with
        /// valueArray[0] = 5, refine 5 gets the bonus and refine 6 does not.
        /// </summary>
        public float GetRefineRateAdd(PEquipPos equiptPos, float srcRate)
        {
            float value = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (buffVo.type == REFINE_BUFF && equiptPos.refine <= buffVo.valueArray[0])
                {
                    if (buffVo.valueArray[1] == 0)
                    {
                        value += buffVo.valueArray[2] / 100f;
                    }
                    else
                    {
                        value += srcRate * (buffVo.valueArray[2] / 10000f);
                    }

                }
            }
            return value;

        }

        /// <summary>
        /// Like GetRefineRateAdd, but the cap in valueArray[0] is compared with the mount's star
        /// count.
        /// </summary>
        public float GetMountEvolveRateAdd(int star, float srcRate)
        {
            float value = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buff = MeVo.instance.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (buffVo.type == MOUNT_EVOLVE_BUFF && star <= buffVo.valueArray[0])
                {
                    if (buffVo.valueArray[1] == 0)
                    {
                        value += buffVo.valueArray[2] / 100f;
                    }
                    else
                    {
                        value += srcRate * (buffVo.valueArray[2] / 10000f);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Formats a bonus as green " +N%" text; zero or negative gives an empty string, so the
        /// caller shows nothing.
        /// </summary>
        public string ToAddString(float val)
        {
            return val > 0 ? ColorUtils.GetColorText("[279800]", " +" + val + "%") : string.Empty;
        }
    }
}
