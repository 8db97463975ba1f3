/*
 * Holds the client's copy of the player's mounts as sent by the server, and tells listeners about
 * each change through an update code. Server handlers such as OnMountList, OnGetMount, OnRide and
 * OnFeed change the PMount entries in MountList, then call DataUpdate or DataUpdateWithParam with
 * one of the UPDATE_ constants so that views can refresh. Static helpers turn table rows from
 * BaseDataMgr and talent values into attribute numbers and fight points. The fight-point total and
 * the can-activate tip check share one cached list of non-double SysMount rows. Several handlers
 * return early until OnMountList has filled MountList.
 */
using System;
using System.Collections.Generic;

using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using UnityEngine;
using com.u3d.bases.display.vo;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using Assets.Scripts.com.game.module.Mount;
using com.game.vo;
using com.game.utils;
using PCustomDataType;

public class MountMode : BaseMode<MountMode>
{
    /// <summary>
    /// Update codes sent to listeners. UPDATE_MOUNTLIST carries the whole list, UPDATE_MOUNT the
    /// mount id, UPDATE_STAR the new star and UPDATE_REBORN the mount id. The codes from 11 up are
    /// sent without a parameter.
    /// </summary>
    public const byte UPDATE_MOUNTLIST = 1;
    public const byte UPDATE_MOUNT = 2;
    public const byte UPDATE_STAR = 3;
    public const byte UPDATE_REBORN = 4;
    public const byte UPDATE_TRAIN = 11;
    public const byte UPDATE_TRAINSAVE = 12;
    public const byte UPDATE_MOUNTFEED = 13;
    public const byte UPDATE_TRAIN_ONEKEY = 14;

    public const int MountPageNum = 5;

    /// <summary>
    /// The mount last picked through getPMount. The listTrain setter writes into it, so it must be
    /// set before listTrain is assigned.
    /// </summary>
    public PCustomDataType.PMount CurrentMountInfo;

    public List<PMount> MountList { get; private set; }
    /// <summary>
    /// Set only by checkCanAcitveMountTips and read through ShowTips.
    /// </summary>
    private bool showCanAcitveMountTips = false;

    public override bool ShowTips
    {
        get { return showCanAcitveMountTips; }
    }

    /// <summary>
    /// Stored as given by UpdateAddRate; this class does not read it again.
    /// </summary>
    public List<PKeyValue> ListAddRate;

    public bool SingleMountDataReps = false;
    public bool DoubleMountDataReps = false;
    private List<PKeyValue> _listTrain;
    public List<PKeyValue> listTrain
    {
        get
        {
            return _listTrain;
        }
        // The setter also stores the same list in CurrentMountInfo.talentTmp, so the pending
        // training result stays with the selected mount.
        set
        {
            _listTrain = value;
            CurrentMountInfo.talentTmp = value;
        }
    }
    /// <summary>
    /// The talents committed by the latest OnTrainSave.
    /// </summary>
    public List<PKeyValue> listTrainSave { get; private set; }
    /// <summary>
    /// Level and exp of the selected mount. getPMount refreshes them and OnFeed overwrites them.
    /// </summary>
    public ushort MountLvl = 1;
    public uint MountExp = 1;
    /// <summary>
    /// Filled the first time it is needed, with every SysMount row whose isDouble is false. Both
    /// the fight-point total and the tip check reuse it.
    /// </summary>
    private List<SysMount> smList;

    /// <summary>
    /// Sets the vo's ratio for two specific mount ids and 0 for any other. MountPreviewView reads
    /// the ratio back and passes it to ChangeMount.
    /// </summary>
    public void DoMountRadio(uint mountId, DisplayVo vo)
    {
        if (mountId == 10007)
        {
            vo.MountRatio = 60;
        }
        else if (mountId == 10008)
        {
            vo.MountRatio = 50;
        }
        else
        {
            vo.MountRatio = 0;
        }
    }

    /// <summary>
    /// Replaces the list with the one received, rechecks the tip flag, and only then notifies, so
    /// listeners see the new flag.
    /// </summary>
    public void OnMountList(List<PMount> list)
    {
        MountList = list;
        checkCanAcitveMountTips();
        DataUpdateWithParam(UPDATE_MOUNTLIST, list);
    }

    public void OnGetMount(PMount mount)
    {
        if (MountList == null) return;
        // Matches by mountId. An existing entry is replaced and an unknown one is appended, so the
        // list never holds two entries for one id.
        int index = MountList.FindIndex(pm => pm.mountId == mount.mountId);
        if (index >= 0)
            MountList[index] = mount;
        else
            MountList.Add(mount);

        // The tip is rechecked because a mount that is now owned drops out of the can-activate
        // scan.
        checkCanAcitveMountTips();
        DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(UPDATE_MOUNT, mount.mountId);
    }
    public void OnTrainSave(uint mountId, List<PKeyValue> talent)
    {
        listTrainSave = talent;
        // Empties the pending training list before listeners run. When the list came through the
        // listTrain setter, this is the same object held in talentTmp.
        _listTrain.Clear();
        Singleton<MountMode>.Instance.DataUpdate(UPDATE_TRAINSAVE);
        // The entry's talent changes only after UPDATE_TRAINSAVE is sent. While listeners run, the
        // entry still holds the old talents and listTrainSave already holds the new ones.
        PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.talent = talent;
        }
    }
    public void OnTrainOnekey(uint mountId, List<PKeyValue> talent)
    {
        // One-key training reuses the save path, so listeners get UPDATE_TRAINSAVE first and then
        // UPDATE_TRAIN_ONEKEY.
        OnTrainSave(mountId, talent);
        DataUpdate(UPDATE_TRAIN_ONEKEY);
    }
    public void OnRide(uint mountId, byte grade, uint oldId)
    {
        if (MountList == null) return;
        // The player's figure rides the mount (MeVo.MountId), or gets off it at grade 0.
        com.game.AppMap.Instance.me.ChangeMount(grade == 0 ? 0 : mountId, grade);
        // The new mount takes the grade and the one ridden before is set back to 0. If mountId
        // equals oldId, the second lookup finds the same entry and leaves it at 0.
        PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.grade = grade;
        }
        mount = MountList.Find(pm => pm.mountId == oldId);
        if (mount != null)
        {
            mount.grade = 0;
        }
        DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(UPDATE_MOUNT, mountId);
    }
    public void OnFeed(uint mountId, ushort lvl, uint exp)
    {
        // The level and exp of the selected mount are replaced and announced before the list entry
        // is updated.
        MountLvl = lvl;
        MountExp = exp;
        DataUpdate(UPDATE_MOUNTFEED);
        bool isUp = false;
        PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            // isUp is true only when a matching entry's level changed, and then the list and mount
            // notifications are skipped. Example: level 4 fed to 5 sends only UPDATE_MOUNTFEED,
            // while 4 staying at 4 sends all three.
            isUp = mount.lvl != lvl;
            mount.lvl = lvl;
            mount.exp = exp;
        }
        if (!isUp)
        {
            DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
            DataUpdateWithParam(UPDATE_MOUNT, mountId);
        }
    }

    public void OnMountEvolve(uint mountId, byte star)
    {
        if (MountList == null) return;
        // The star notification goes out before the entry changes, so listeners still see the old
        // star on the entry.
        DataUpdateWithParam(UPDATE_STAR, star);
        PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            // UPDATE_MOUNT is sent only when the star received equals the stored one. A changed
            // star produces only UPDATE_STAR.
            if (mount.star == star)
                DataUpdateWithParam(UPDATE_MOUNT, mountId);
            mount.star = star;
        }
    }

    public void OnAttrUpdate(uint mountId, ulong fightPoint, PBaseAttr attr)
    {
        if (MountList == null) return;
        PMount mount = MountList.Find(pm => pm.mountId == mountId);
        if (mount != null)
        {
            mount.fightPoint = fightPoint;
            mount.attr = attr;
        }
        // Both notifications are sent even when the id is not in the list.
        DataUpdateWithParam(UPDATE_MOUNTLIST, MountList);
        DataUpdateWithParam(UPDATE_MOUNT, mountId);
    }

    public static byte GetGradeFromStar(uint mountId, byte star)
    {
        // SysMountStar rows are keyed as mountId * 100 + star, so mount 5 at star 3 reads row 503.
        // A missing row gives grade 1.
        SysMountStar sm = BaseDataMgr.instance.GetDataById<SysMountStar>(mountId * 100 + star);
        if (sm != null)
        {
            return (byte)sm.grade;
        }
        return 1;
    }

    /// <summary>
    /// Fight point from the table alone. In each att row, value 0 is the property and value 1 the
    /// talent, converted by talentToAttr. A repeated property keeps its last row.
    /// </summary>
    public static ulong DefFightPoint(uint mountId)
    {
        Dictionary<PropertyConst, int> atts = new Dictionary<PropertyConst, int>();
        var mounts = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        foreach (uint[] t in mounts.att)
        {
            atts[(PropertyConst)t[0]] = talentToAttr(t[0], t[1]);
        }
        return GoodsConst.CalcFightPoint(atts, false);
    }

    public static ulong GetMountFightPoint(MountData data)
    {
        SysMountStar sm = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
        // plus is divided by 100 in integer math to get a percent, and the attribute in column 3
        // grows by that percent rounded up. Example: plus 1500 gives 15, and 37 becomes 37 +
        // ceil(5.55) = 43.
        int plusP = sm.plus / 100;
        Dictionary<PropertyConst, int> atts = new Dictionary<PropertyConst, int>();
        for (int i = 0; i < data.attrs.Length; i++)
        {
            atts[(PropertyConst)data.attrs[i][0]] = (int)(data.attrs[i][3] + Math.Ceiling((double)data.attrs[i][3] * plusP / 100.0));
        }
        return GoodsConst.CalcFightPoint(atts, true);
    }

    /// <summary>
    /// Builds one MountData per owned mount that is not display-closed, with hav set. It then fills
    /// attribute arrays from the non-double table rows and adds up the fight points of the entries
    /// with hav set.
    /// </summary>
    public ulong GetMountFightPoint()
    {
        List<MountData> mountList = new List<MountData>();
        ulong fightPoint = 0;
        if (smList == null)
        {
            smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
            smList = smList.FindAll(delegate(SysMount o) { return !o.isDouble; });
        }
        foreach (var pm in MountList)
        {
            if (GameConfig.IsDisplayClose(pm.mountId, DisplayCloseType.Mount)) continue;
            MountData md = new MountData();
            md.hav = true;
            md.mountId = pm.mountId;
            md.star = pm.star;
            md.grade = pm.grade;
            md.lvl = pm.lvl;
            md.exp = pm.exp;
            mountList.Add(md);
        }
        // A table mount that is not owned gets a new MountData with hav false. It still receives
        // attributes but is left out of the final sum.
        foreach (SysMount sm in smList)
        {
            if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.Mount)) continue;
            MountData md = mountList.Find(delegate(MountData mu) { return mu.mountId == sm.id; });
            if (md == null)
            {
                md = new MountData();
                mountList.Add(md);

                md.mountId = sm.id;
                md.fightPoint = 0;
            }
            // Each row copies the table row into columns 0 to 2: property, talent, then a third
            // table value. Column 3 starts as the attribute that talentToAttr gives for the table
            // talent.
            md.attrs = new uint[sm.att.Length][];
            for (int i = 0; i < md.attrs.Length; i++)
            {
                md.attrs[i] = new uint[4];
                sm.att[i].CopyTo(md.attrs[i], 0);
                md.attrs[i][3] = (uint)talentToAttr(md.attrs[i][0], md.attrs[i][1]);
            }
            // For an owned mount, the attribute sent by the server replaces the table-based value.
            if (md.hav)
            {
                PMount pMount = MountList.Find(delegate(PMount tmd) { return tmd.mountId == sm.id; });
                for (int i = 0; i < md.attrs.Length; i++)
                {
                    // A zero server attribute falls back to talent times level, which reads the
                    // talent matched by property key, or the table talent when none matches.
                    ulong attr = Singleton<SingleMountView>.Instance.GetAttr(md.attrs[i][0], pMount.attr);
                    if (attr == 0)
                    {
                        PKeyValue tk = pMount.talent.Find(delegate(PKeyValue tpk) { return tpk.key == md.attrs[i][0]; });
                        md.attrs[i][3] = (uint)GetMountAttrToTalentAndLvl(md.attrs[i][0], tk != null ? tk.val : md.attrs[i][1], pMount.lvl);
                    }
                    else
                    {
                        md.attrs[i][3] = (uint)Singleton<SingleMountView>.Instance.GetAttr(md.attrs[i][0], pMount.attr);
                    }
                }

                // The talent column then takes the player's own talent for each property.
                // Properties missing from pMount.talent keep the table talent.
                for (int i = 0; i < md.attrs.Length; i++)
                {
                    PKeyValue pKeyValue = pMount.talent.Find(delegate(PKeyValue tpk) { return tpk.key == md.attrs[i][0]; });
                    if (pKeyValue != null)
                    {
                        md.attrs[i][1] = pKeyValue.val;
                    }
                }
            }
        }

        // Only entries for owned mounts are added to the total.
        foreach (MountData md in mountList)
        {
            if (md.hav)
            {
                fightPoint += GetMountFightPoint(md);
            }
        }

        return fightPoint;
    }

    /// <summary>
    /// Turns a talent into an attribute by property group: hp 1:1, hurt_final 8%, the listed
    /// attack, defence and element properties 20%, any other 10%, cut toward zero. Example: def_p
    /// with talent 37 gives (int)7.4 = 7.
    /// </summary>
    public static int talentToAttr(uint property, uint talent)
    {
        switch ((PropertyConst)property)
        {
            case PropertyConst.hp:
                return (int)talent;
            case PropertyConst.hurt_final:
                return (int)(talent * 0.08);
            case PropertyConst.att_p_min:
            case PropertyConst.att_p_max:
            case PropertyConst.att_m_min:
            case PropertyConst.att_m_max:
            case PropertyConst.def_p:
            case PropertyConst.def_m:
            case PropertyConst.hurt_fire_wall:
            case PropertyConst.hurt_thunder:
            case PropertyConst.hurt_ice_frost:
            case PropertyConst.att_min:
            case PropertyConst.att_max:
                return (int)(talent * 0.2);
            default:
                return (int)(talent * 0.1);
        }
    }

    /// <summary>
    /// Scales the attribute by level. Example: hp talent 120 at level 3 gives 360.
    /// </summary>
    public static int GetMountAttrToTalentAndLvl(uint property, uint talent, uint lvl)
    {
        return talentToAttr(property, talent) * (int)lvl;
    }

    /// <summary>
    /// Scans the whole list. A match becomes the current mount, and its pending talents, level and
    /// exp are copied into this model. With no match it returns the mount that was already current,
    /// which is null before any selection.
    /// </summary>
    public PMount getPMount(uint id)
    {
        for (int i = 0; i < MountList.Count; i++)
        {
            if (MountList[i].mountId == id)
            {
                CurrentMountInfo = MountList[i];
                listTrain = CurrentMountInfo.talentTmp;
                MountLvl = CurrentMountInfo.lvl;
                MountExp = CurrentMountInfo.exp;
            }
        }
        return CurrentMountInfo;
    }

    public bool IsOwn(uint id)
    {
        for (int i = 0; i < MountList.Count; i++)
        {
            if (MountList[i].mountId == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns copies of the table att rows, so callers may change them. With reborn 0 the rows
    /// stay as in the table; with reborn n, column 2 of each row is replaced by rebirth_limit[n-1].
    /// </summary>
    public uint[][] GetAtt(uint mountId, byte reborn)
    {
        SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        if (mount == null)
            return null;

        uint[][] arr = new uint[mount.att.Length][];
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = (uint[])mount.att[i].Clone();
        }
        if (reborn == 0)
            return arr;
        // A reborn level past the last limit row gives null. MountRebornView takes null to mean
        // there is no next level. Example: three limit rows and reborn 4 gives 3 >= 3, so null.
        if (reborn - 1 >= mount.rebirth_limit.Length)
            return null;
        uint[] customAtt = mount.rebirth_limit[reborn - 1];
        for (int i = 0; i < arr.Length; i++)
        {
            // Each limit row must have at least as many values as there are att rows.
            arr[i][2] = customAtt[i];
        }
        return arr;
    }

    /// <summary>
    /// The text is the number followed by a localized word. Levels 1 to 5 each get their own color
    /// tag, 6 and above share one, and 0 gets an empty tag.
    /// </summary>
    public string GetRebornString(byte reborn, bool withColor = true)
    {
        string rebornText = reborn + LanguageManager.GetWord("MountMode_100");
        string color = string.Empty;
        if (withColor)
        {
            switch (reborn)
            {
                case 1:
                    color = "[279800]";
                    break;
                case 2:
                    color = "[1094e9]";
                    break;
                case 3:
                    color = "[da08f3]";
                    break;
                case 4:
                    color = "[ff7000]";
                    break;
                case 5:
                    color = "[ff0000]";
                    break;
            }
            if (reborn >= 6)
                color = "[ff6799]";
        }
        return withColor ? ColorUtils.GetColorText(color, rebornText) : rebornText;
    }

    public bool HasMountAdd()
    {
        // A non-zero MountId on the player's data counts as riding.
        return MeVo.instance.MountId != 0;
    }

    public void MountDown()
    {
        if (!HasMountAdd()) return;
        // Dismounting is a ride request for the current mount at grade 0.
        Singleton<MountControl>.Instance.MountRide(MeVo.instance.MountId, 0);
    }

    /// <summary>
    /// The flag is cleared first. It becomes true when some non-double table mount that is not
    /// owned has at least compound_soul of its soul_id item in the bag, and the scan stops at the
    /// first such mount.
    /// </summary>
    public void checkCanAcitveMountTips()
    {
        showCanAcitveMountTips = false;
        if (MountList == null) return;
        if (smList == null)
        {
            smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
            smList = smList.FindAll(delegate(SysMount o) { return !o.isDouble; });
        }
        foreach (SysMount sm in smList)
        {
            if (MountList.Find(j => j.mountId == sm.id) != null)
                continue;
            int count = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(sm.soul_id);
            if (count >= sm.compound_soul)
            {
                showCanAcitveMountTips = true;
                break;
            }
        }
    }

    internal void UpdateAddRate(List<PKeyValue> list)
    {
        ListAddRate = list;
    }

    /// <summary>
    /// Only a mount found in the list gets the new talents and reborn level and triggers
    /// UPDATE_REBORN. MountRebornView closes itself on that code.
    /// </summary>
    internal void UpdateReborn(uint mountId, byte reborn, List<PKeyValue> talent)
    {
        if (MountList != null)
        {
            PMount mount = MountList.Find(o => o.mountId == mountId);
            if (mount != null)
            {
                mount.talent = talent;
                mount.transLvl = reborn;
                DataUpdateWithParam(UPDATE_REBORN, mountId);
            }
        }
    }

    /// <summary>
    /// Full means no property's talent is below column 2 of GetAtt at the mount's current reborn
    /// level. A mount that is not owned is never full. Example: a limit of 200 with talent 180
    /// gives false.
    /// </summary>
    internal bool IsTalentFull(uint mountId)
    {
        bool full = true;
        SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
        PMount pmount = MountList.Find(o => o.mountId == mountId);
        if(pmount!=null)
        {
            byte reborn = pmount.transLvl;
            uint[][] customAtt = GetAtt(mountId, reborn);
            foreach(var att in customAtt)
            {
                if(att[2]>pmount.talent.Find(o=>o.key==att[0]).val)
                {
                    full = false;
                }
            }
        }
        else
        {
            full = false;
        }
        return full;
    }
}
