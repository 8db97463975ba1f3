/*
 * Loads the shipped config blob into its tables and checks the table count and sample rows, then
 * looks up rows by id through BaseDataMgr.
 */
using System.Collections.Generic;
using System.IO;
using com.game.data;
using com.game.manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataTests
    {
        [Fact]
        public void TheShippedBlobReadsWholeIntoEveryTable()
        {
            // Reads SysData.bytes from the resource folder's Config directory. SysDataRead.Read
            // maps each table name to its rows keyed by id.
            byte[] blob = File.ReadAllBytes(Path.Combine(ResFolder.Path, "Config", "SysData.bytes"));
            Dictionary<string, Dictionary<uint, object>> tables = SysDataRead.Read(blob);

            // All 230 tables are present, including empty ones such as SysChouJiangReward.
            Assert.Equal(230, tables.Count);
            Assert.Empty(tables["SysChouJiangReward"]);
            SysItemVo item = (SysItemVo)tables["SysItemVo"][1001];
            Assert.Equal("item_1001", item.name);
            Assert.Equal(99, item.max_stack);
            // Array fields are read as whole arrays: price 1101's diam holds three steps.
            Assert.Equal(new uint[] { 10, 20, 40 }, ((SysPriceVo)tables["SysPriceVo"][1101]).diam);
        }

        [Fact]
        public void ALookupByIdGivesTheRowOrNull()
        {
            Assert.Equal("map_10000", BaseDataMgr.instance.GetMapVo(10000).name);
            // An id not in the table gives null rather than throwing.
            Assert.Null(BaseDataMgr.instance.GetDataById<SysItemVo>(999999u));
        }
    }
}
