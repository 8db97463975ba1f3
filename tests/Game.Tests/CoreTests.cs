/*
 * Checks core client plumbing without screens. The first test sends a goods request through
 * GoodsControl and checks what GoodsMode keeps and which update code it raises. The others run the
 * string parsers for config lists, the attribute formatter and the time formatters on fixed
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CoreTests
    {
        [Fact]
        public void GoodsInfoFromTheServerFillsTheBagThroughGoodsControl()
        {
            // Goods 1001 x3 in slot 1 (instance 77), and goods 1002 x0: a count of 0 is gone.
            GameServer.Server server = Client.Serve("on 5.1\nreply 5.1 u8 1 [ u32 1001 u16 3 [ ] u32 77 u8 1 u32 0 u32 0 u8 0 [ ] u32 0 | u32 1002 u16 0 [ ] u32 78 u8 2 u32 0 u32 0 u8 0 [ ] u32 0 ]\n");
            try
            {
                Client.Connect();
                List<int> codes = new List<int>();
                // Records every update code GoodsMode raises, so the test can wait for the first
                // one and then check that no other came.
                GoodsMode.Instance.dataUpdated += (sender, code) => codes.Add(code);
                Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
                Client.Frames(() => codes.Count > 0);

                // A single UPDATE_GOODS is raised for the whole reply, not one per entry.
                Assert.Equal(new[] { GoodsMode.Instance.UPDATE_GOODS }, codes);
                Assert.Equal(3, GoodsMode.Instance.GetPGoodsById(77).count);
                // goodsPosDic is keyed by slot, so slot 1 holds instance 77.
                Assert.Equal(77u, GoodsMode.Instance.goodsPosDic[1].id);
                // The zero-count entry is dropped, so instance 78 is not found.
                Assert.Null(GoodsMode.Instance.GetPGoodsById(78));
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ConfigListsAreReadByTheirNesting()
        {
            // GetArrayStringToInt flattens the nesting, which gives four ints.
            Assert.Equal(new[] { 1001, 5, 1002, 3 }, StringUtils.GetArrayStringToInt("[[1001,5],[1002,3]]"));
            int[][] pairs = "[[1001,5],[1002,3]]".GetArrayStringToInt2();
            Assert.Equal(new[] { 1002, 3 }, pairs[1]);
            Assert.Empty(StringUtils.GetArrayStringToInt2("[]"));
            // One group per job: each stays whole for the job's own reading.
            string[] perJob = StringUtils.GetValueListFromString3("[[[1,2]],[[3,4],[5,6]],[[7,8]]]");
            Assert.Equal(new[] { "[[1,2]]", "[[3,4],[5,6]]", "[[7,8]]" }, perJob);
            // A map's clear data: "id,num" entries, or a bare "num"; "[]" leaves one empty entry.
            Assert.Equal(new[] { "3001,2", "5" }, StringUtils.GetValueListFromString1("[[3001,2],[5]]"));
            Assert.Equal(new[] { "" }, StringUtils.GetValueListFromString1("[]"));
        }

        [Fact]
        public void SuitEffectsGiveAKeyAndItsAttributePairs()
        {
            var effects = StringUtils.GetGetSingleKeyAndKeyPairArrayList("[[2,[[1,1250],[3,500]]],[4,[[5,100]]]]");
            Assert.Equal("4", effects[1].key);
            Assert.Equal(new KeyValuePair<string, string>("3", "500"), effects[0].kvList[1]);
        }

        [Fact]
        public void RateAttributesShowAsPercentsOfHundredths()
        {
            // Rate attributes are stored in hundredths: 1250 becomes 12.5%. Plain attributes such
            // as hp show the raw 1250.
            Assert.EndsWith("12.5%", VoUtils.RoleAttrFormat(PropertyConst.crit_hurt, 1250, withColor: false));
            Assert.EndsWith("：1250", VoUtils.RoleAttrFormat(PropertyConst.hp, 1250, withColor: false));
        }

        [Fact]
        public void SpansShowTwoDigitFieldsAndNeverGoNegative()
        {
            // 3725 s is 1 h 2 min 5 s. Hours are not wrapped at 24, so 26 h prints as 26.
            Assert.Equal("01:02:05", TimeUtil.GetTimeHhmmss(3725));
            Assert.Equal("26:00:00", TimeUtil.GetTimeHhmmss(26 * 3600));
            // GetTimeMmss puts all minutes in the first field: 3725 s is 62 min 5 s.
            Assert.Equal("62:05", TimeUtil.GetTimeMmss(3725));
            // A negative span is clamped to zero.
            Assert.Equal("00:00", TimeUtil.GetTimeMmss(-5));
        }
    }
}
