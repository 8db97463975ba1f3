/*
 * Holds one mount's state and derives display values from it. The bag-count check decides
 * compounding. The talent total, summed over attrs, feeds two rankings that use the same
 * thresholds: a letter grade and a number.
 */
using System;
using UnityEngine;
using com.game.data;
using Com.Game.Module.Role;
using com.game.module.test;

public class MountData
{
    public bool hav;
    public uint mountId;
    public byte state;
    public byte grade;
    public uint exp;
    public byte star;
    public UInt64 fightPoint;
    public UInt32[][] attrs;
    public SysMount sysMount;
    public byte reborn;
    public UInt16 lvl = 1;
   
    public bool canCompound
    {
        get
        {
            if (sysMount == null)
            {
                return false;
            }
            // With no sysMount the mount cannot compound. Otherwise the bag count of its soul item
            // must reach compound_soul.
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMount.soul_id);
            return count >= sysMount.compound_soul;
        }
    }

    public int imageIndex
    {
        get
        {
            // Subtracts one from the grade for the star, so grade 1 maps to index 0.
            return MountMode.GetGradeFromStar(mountId, star)-1;
        }
    }

    public uint AllTalent
    {
        get
        {
            uint tal = 0;
            if (attrs != null && attrs.Length > 0)
            {
                foreach(var arr in attrs)
                {
                    // Adds element 1 of each inner array, so each array needs at least two
                    // entries. For example, {{a,1500},{b,600}} gives 2100.
                    tal += arr[1];
                }
            }
            return tal;
        }
    }

    public string QualSp
    {
        get
        {
            uint tal= AllTalent;
            // The bounds are strict: exactly 3200 gives "A" and exactly 1600 gives "C".
            if (tal > 3200)
            {
                return "S";
            }
            else if (tal > 2000)
            {
                return "A";
            }
            else if (tal > 1600)
            {
                return "B";
            }
            else
            {
                return "C";
            }
        }
    }

    public int PZK
    {
        get
        {
            uint tal = AllTalent;
            // Same bands as QualSp, with S, A, B and C mapped to 5, 4, 3 and 2.
            if (tal > 3200)
            {
                return 5;
            }
            else if (tal > 2000)
            {
                return 4;
            }
            else if (tal > 1600)
            {
                return 3;
            }
            else
            {
                return 2;
            }
        }
    }
}
