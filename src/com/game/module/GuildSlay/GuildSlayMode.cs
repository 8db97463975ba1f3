/*
 * Holds the guild slay activity state received from the server and rebroadcasts each change to
 * open views through DataUpdateWithParam, tagged with one of the UPDATE_* codes. State, timers and
 * round counts are plain properties. The guild rank list and personal rank list accumulate page by
 * page. After each page, flashIndex or Personal_FlashIndex tells views where the newly added rows
 * begin, so only those rows need redrawing. SetGuildBadge is a shared helper the rank and reward
 * rows call to draw a badge as three star sprites.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Guild;
using com.game.module.Experience;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayMode : BaseMode<GuildSlayMode>
    {
        /// <summary>
        /// Codes passed as the second argument of dataUpdatedWithParam; listeners branch on them
        /// and cast the param accordingly.
        /// </summary>
        public const byte UPDATE_STATE = 1;
        public const byte UPDATE_INFO = 2;
        public const byte UPDATE_HP = 3;
        public const byte UPDATE_MYRANK = 4;
        public const byte UPDATE_BATTLEINFO = 5;
        public const byte UPDATE_START = 6;
        public const byte UPDATE_RANK = 7;
        public const byte UPDATE_HURT = 8;
        public const byte UPDATE_PERSONALRANK = 9;
        public byte State { get; private set; }
        public float RestTime { get; private set; }
        public ushort AvailRoundTimes { get; private set; }
        public float CountdownTime { get; private set; }
        public ushort BuyRoundTimes { get; private set; }

        /// <summary>
        /// Stays null until the first OnMyRank call, so readers must null-check it.
        /// </summary>
        public GuildSlayMyRankInfoMsg_98_3 MyRank;

        public List<PCustomDataType.PGuildSlayRank> rankList = new List<PCustomDataType.PGuildSlayRank>();
        public byte Page { get; set; }
        public byte PageSum { get; private set; }
        /// <summary>
        /// Index in rankList where the latest page's rows start; it is 0 after a first-page reply.
        /// </summary>
        public int flashIndex { get; private set; }

        public List<PCustomDataType.PGuildSlayPersonalRank> PersonalRankList = new List<PCustomDataType.PGuildSlayPersonalRank>();
        public byte Personal_Page { get; set; }
        public byte Personal_PageSum { get; private set; }
        public int Personal_FlashIndex { get; private set; }
        /// <summary>
        /// The activity counts as started only while the player is in a guild and State equals 1.
        /// </summary>
        public bool IsStart { get { return MeVo.instance.guildId > 0 && State == 1; } }

        public void OnState(byte state, uint restTime)
        {
            State = state;
            // Stored as an absolute realtimeSinceStartup deadline. For example, restTime 60
            // received at time 100 gives RestTime 160.
            RestTime = restTime + Time.realtimeSinceStartup;
            Singleton<ExperienceMode>.Instance.UpdateActBtn(241, IsStart);
            DataUpdateWithParam(UPDATE_STATE);            
        }

        public void OnInfo(ushort availRoundTimes, uint countdownTime, ushort buyRoundTimes)
        {
            AvailRoundTimes = availRoundTimes;
            // Also an absolute deadline, computed the same way as RestTime.
            CountdownTime = Time.realtimeSinceStartup + countdownTime;
            BuyRoundTimes = buyRoundTimes;
            DataUpdateWithParam(UPDATE_INFO);            
        }

        public void OnMyRank(GuildSlayMyRankInfoMsg_98_3 msg)
        {
            MyRank = msg;
            DataUpdateWithParam(UPDATE_MYRANK, msg);            
        }

        public void OnBossHp(GuildSlayBossHpMsg_98_4 msg)
        {
            // A zero hpFull is replaced with 1 and hp is set to 1, so listeners never get a zero
            // full-HP value and the bar reads as full.
            if (msg.hpFull == 0) { msg.hpFull = 1; msg.hp = 1; }
            DataUpdateWithParam(UPDATE_HP, msg);            
        }

        public void OnBattleInfo(GuildSlayBattleInfoMsg_98_6 msg)
        {
            DataUpdateWithParam(UPDATE_BATTLEINFO, msg);            
        }

        public void OnStart()
        {
            DataUpdateWithParam(UPDATE_START);            
        }
        public void OnRank(GuildSlayRankMsg_98_9 msg)
        {
            // Only new rows need redrawing, so flashIndex is taken as the list length before
            // appending. For example, 20 rows plus a second page gives flashIndex 20.
            Page = msg.page;
            PageSum = msg.pageSum;
            flashIndex = rankList.Count;
            // A page of 1 or lower starts a fresh list: the message's own list object replaces
            // rankList, and every row is redrawn from 0.
            if (Page <= 1)
            {
                flashIndex = 0;
                rankList = msg.list;
            }
            else
            {
                rankList.AddRange(msg.list);
            }
            DataUpdateWithParam(UPDATE_RANK);
        }

        /// <summary>
        /// Builds three star sprites under badge and styles them by badge level lv. The first call
        /// adds the three children; later calls reuse them, so badge needs at least three children if
        /// it already has any.
        /// </summary>
        public void SetGuildBadge(GameObject badge, byte lv)
        {
            var stars = new UISprite[3];
            // Stars are added only when the badge is empty; later calls restyle the first three
            // existing children.
            if (badge.transform.childCount == 0)
            {
                NGUITools.AddChild(badge);
                NGUITools.AddChild(badge);
                NGUITools.AddChild(badge);
            }
            for (var i = 0; i < stars.Length; i++)
            {
                // Every call first resets all three stars to the active default "star03" sprite,
                // so a star hidden or restyled by a previous level is restored.
                var star = stars[i] = NGUITools.AddMissingComponent<UISprite>(badge.transform.GetChild(i).gameObject);
                star.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                star.spriteName = "star03";
                NGUITools.SetActive(star, true);
                var starTransform = star.transform;

                var localPosition = starTransform.localPosition;
                star.width = star.height = 30;
                // Positions the stars at x = -30, 0 and 30.
                localPosition.x = (i - 1) * 30;
                starTransform.localPosition = localPosition;
                star.depth = 100;
            }
            // Levels outside 1–10 show all three stars as "gh_tiaozhan".
            if (lv < 1 || lv > 10)
            {
                for (var i = 0; i < 3; i++)
                {
                    stars[i].spriteName = "gh_tiaozhan";
                }
            }
            else if (lv == 1)
            {
                // Level 1 shows only the middle star, with its own sprite at native size.
                NGUITools.SetActive(stars[0], false);
                NGUITools.SetActive(stars[2], false);
                stars[1].spriteName = "gh_chuanshuo";
                stars[1].MakePixelPerfect();
            }
            else if (lv <= 4)
            {
                // Levels 2–4 restyle the first 5 − lv stars: level 2 gives three, level 4 gives
                // one, and the rest keep "star03".
                for (int i = 5 - lv, j = 0; j < i; j++)
                {
                    stars[j].spriteName = "gh_chuanqi";
                }
            }
            else if (lv <= 7)
            {
                // Levels 5–7 restyle 8 − lv stars, so level 5 gives three and level 7 gives one.
                for (int i = 8 - lv, j = 0; j < i; j++)
                {
                    stars[j].spriteName = "star06";
                }
            }
            else if (lv <= 10)
            {
                // Levels 8–10 restyle 11 − lv stars, so level 8 gives three and level 10 gives
                // one.
                for (int i = 11 - lv, j = 0; j < i; j++)
                {
                    stars[j].spriteName = "star80";
                }
            }
        }

        public void OnHurt(GuildSlayAttackMsg_98_7 msg)
        {
            DataUpdateWithParam(UPDATE_HURT, msg);
        }

        public void OnPersonalRank(GuildSlayPersonalRankMsg_98_12 msg)
        {
            Personal_Page = msg.page;
            Personal_PageSum = msg.pageSum;
            // Same paging rule as OnRank, applied to the personal list and its own page counters.
            Personal_FlashIndex = PersonalRankList.Count;
            if (Personal_Page <= 1)
            {
                Personal_FlashIndex = 0;
                PersonalRankList = msg.list;
            }
            else
            {
                PersonalRankList.AddRange(msg.list);
            }
            DataUpdateWithParam(UPDATE_PERSONALRANK);
        }
    }
}
