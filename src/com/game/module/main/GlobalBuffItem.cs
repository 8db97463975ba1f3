/*
 * Drives one row of the buff list popup: it fills the name, description and icon from a BuffData
 * and counts down the remaining time. SetInfo must run before Update can show a countdown, because
 * it stores the buff id and end time that Update reads. Id 999999 is the synthetic entry
 * GlobalBuffView appends; its text comes from RoleMode's world level rather than the buff table.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Buff;
using com.game.data;
using com.game.manager;
using com.game.module.Mail;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.RoleReborn;
using PCustomDataType;
using com.game.vo;

namespace com.game.module.main
{
    public class GlobalBuffItem : MonoBehaviour
    {
        private float endTime;
        private SysBuffVo buffVO;
        private UILabel lab_time;
        private UISprite icon;
        private UILabel lab_name;
        private UILabel lab_desc;
        private uint buffId;
        private float lastUpdateTime;


        private void Awake()
        {
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_desc");
            lab_time = NGUITools.FindInChild<UILabel>(gameObject, "lab_time");
            icon = NGUITools.FindInChild<UISprite>(gameObject, "sp_icon");
        }

        private void Update()
        {
            // These ids have no countdown: 0 means SetInfo has not run yet, and the other two get
            // an empty time label in SetInfo.
            if (buffId == 0 || buffId == 999999||buffId == 110001)//新手阶段事件
            {
                return;
            }
            else
            {
                // Seconds left, computed against realtimeSinceStartup; Convert.ToInt32 rounds
                // instead of truncating.
                int changeTime = Convert.ToInt32(endTime - Time.realtimeSinceStartup);//这里是计算倒计时的时间比较特殊（计算的是剩余时间）
                if (changeTime > 0)
                {
                    // Throttles the label rewrite to at most once per second of Time.time.
                    if (Time.time - lastUpdateTime >= 1)
                    {
                        lab_time.text = TimeUtil.GetTimeHhmmss(changeTime);
                        lastUpdateTime = Time.time;
                    }
                }
                else
                {
                    // Once the remaining time reaches zero, the label shows a fixed text every
                    // frame.
                    lab_time.text = "00：00";
                }
            }
        }

        /// <summary>
        /// Two paths. The 999999 entry gets one of three descriptions by level, and it leaves
        /// endTime and buffVO untouched. Every other id takes its text and icon from the buff table
        /// row for its id and level.
        /// </summary>
        public void SetInfo(BuffData buff)
        {
            if (buff.id == 999999)
            {
                buffId = 999999;
                lab_name.text = ColorUtils.GetColorText("[279800]", LanguageManager.GetWord("GlobalBuffItem_100") + Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)Singleton<RoleMode>.Instance.WorldLv));
                // Order matters: a player at level 30 or below always gets text 400, even when
                // below the world level.
                if (MeVo.instance.Level <= 30)
                {
                    lab_desc.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("GlobalBuffItem_400"));
                }
                else if (MeVo.instance.Level >= Singleton<RoleMode>.Instance.WorldLv)
                {
                    lab_desc.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("GlobalBuffItem_200"));
                }
                else
                {
                    // WorldLvExpAddPercent is scaled by 0.01, so a value of 1500 displays as
                    // "15%".
                    lab_desc.text = ColorUtils.GetColorText("[279800]", LanguageManager.GetWord("GlobalBuffItem_300") + (Singleton<RoleMode>.Instance.WorldLvExpAddPercent *0.01) + "%");
                }
                lab_time.text = string.Empty;
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = "900120";
            }
            else
            {
                //特殊处理新手多倍经验buff
                if (buff.id == 110001)//新手阶段事件
                {
                    lab_time.text = string.Empty;
                }

                buffVO = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                endTime = buff.endTime;
                // Storing the id lets Update decide whether this row counts down.
                buffId = buff.id;
                lab_name.text = ColorConst.GreenText(buffVO.name);
                lab_desc.text = "[ba926e]" + buffVO.desc;
                icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(buffVO.res.ToString());
                icon.spriteName = buffVO.res.ToString();
            }
        }

    }
}
