/*
 * Test harness driven by keys polled in Update. B, throttled by createMonsterCD, opens the
 * five-refine reward view with a hand-built DungeonTrialRewardMsg_8_42. N floats an MP number over
 * the player. Other methods spawn monsters at the player's position, steer them toward the player,
 * start guide 27 and log tuple fields. BeginTime and CountTime form a static stopwatch that all
 * instances share through _time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.character;
using com.game.Public.Hud;
using com.game.utils;
using com.game.module.Guide.GuideLogic;
using com.game.Public.core;
using com.game;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using PCustomDataType;
using com.game.manager;
using Aliyun.OSS;
using com.game.Public.Message;
using com.game.utils;
using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using com.game.manager;
using com.game.vo;

public class JIATest : MonoBehaviour
{
    private float lastCreateMonsterTime;
    private List<MonsterDisplay> monsterList = new List<MonsterDisplay>();
    /// <summary>
    /// First Id given to a spawned monster; CreateMonster post-increments it, so monsters get 520,
    /// 521 and so on for this component's lifetime.
    /// </summary>
    private UInt64 ID_KEY = 520;
    private float createMonsterCD = 0.5f;
    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so every index from 0 to 4 can be
    /// picked.
    /// </summary>
    uint[] monsterIDs = new uint[] { 930000, 930200, 930100, 910000, 809275 };
    com.game.Public.core.Tuple<HeadInfoItemType, string>[] HeadInfoDatas = new com.game.Public.core.Tuple<HeadInfoItemType, string>[] { new com.game.Public.core.Tuple<HeadInfoItemType, string>(HeadInfoItemType.HP, "-54164"), new com.game.Public.core.Tuple<HeadInfoItemType, string>(HeadInfoItemType.Crit, "-91515") };

    public void AddRandomMonster()
    {
        
    }

    public void CreateMonster()
    {
        MeDisplay me = AppMap.Instance.me;
        MonsterVo vo = new MonsterVo
        {
            job = 10,
            monsterId = monsterIDs[UnityEngine.Random.Range(0,monsterIDs.Length)],
            Id = ID_KEY++,
            Name = LanguageManager.GetWord("JIATest_100"),
            X = me.Controller.transform.position.x,
            Y = me.Controller.transform.position.z,
            AttPMax = 1,
            AttPMin = 1,
            AttMMax = 1,
            AttMMin = 1,
            CurHp = 100000
        };

        MonsterDisplay m = DisplayCreater.CreateMonster(vo);
        // Kept so OnRandomMove can steer every spawned monster later.
        monsterList.Add(m);
    }

    private void OnRandomMove()
    {
        int i = monsterList.Count;
        // Walks from the last index down to 0; on an empty list the body never runs.
        while (--i > -1)
        {
            MonsterDisplay m = monsterList[i];
            MeDisplay me = AppMap.Instance.me;
            m.Controller.MoveTo(me.Controller.transform.position.x, me.Controller.transform.position.z, null);
        }
    }

    public void OnGUI()
    {
    }

    public void Update()
    {
        float curTime = Time.realtimeSinceStartup;
        // lastCreateMonsterTime starts at 0, so B works once 0.5 s of real time has passed;
        // presses at 10.2 s and 10.5 s differ by 0.3 s, so the second is ignored.
        if (Input.GetKeyDown(KeyCode.B) && curTime - lastCreateMonsterTime > createMonsterCD)
        {
            var dat = new DungeonTrialRewardMsg_8_42();
            dat.cost = 500;

            dat.info.grade = 3;
            dat.info.mapid = 93001;
            dat.info.wave = 3;
            dat.info.waveSum = 2;

            Singleton<Com.Game.Module.FiveRefine.FiveRefineRewardView>.Instance.OpenView(dat);

            lastCreateMonsterTime = curTime;
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(com.game.AppMap.Instance.me, com.game.Public.Hud.HeadInfoItemType.MP, "-167845", 1, 4, 2f, 1f, 32);
        }

        // GetKey is also true on the frame the key goes down, so that frame shows two numbers,
        // then one per frame while N is held.
        if (Input.GetKey(KeyCode.N))
        {
            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(com.game.AppMap.Instance.me, com.game.Public.Hud.HeadInfoItemType.MP, "-167845", 1, 4, 2f, 1f, 32);
        }
    }

    public void DoGuide()
    {
        GuideManager.Instance.CurrentGuideType = 27;
        GuideBase gb = GuideManager.Instance.GetGuideLogic(27);
        gb.BeginGuide();
    }
    private static float _time = 0;

    private void TestTuple()
    {
        com.game.Public.core.Tuple<int, int> t = new com.game.Public.core.Tuple<int, int>(1, 2);
        UnityEngine.Debug.Log("元组t：" + t.item1);


        com.game.Public.core.Tuple<string, float> t2 = new com.game.Public.core.Tuple<string, float>("this tuple", 33.33f);
        UnityEngine.Debug.Log("元组t2：" + t2.item1);

        com.game.Public.core.Tuple<string, com.game.Public.core.Tuple<int>> t3 = new com.game.Public.core.Tuple<string, com.game.Public.core.Tuple<int>>("this double tuple", new com.game.Public.core.Tuple<int>(250));
        UnityEngine.Debug.Log("元组t3：" + t3.item2.item1);
    }


    public static void BeginTime()
    {
        _time = Time.realtimeSinceStartup;
    }


    public static void CountTime(string str)
    {
        // Example: BeginTime at 3.200 s and CountTime at 3.2125 s logs about 12.5 ms, since
        // elapsed seconds are multiplied by 1000.
        Debug.Log(str+" time:" + (Time.realtimeSinceStartup - _time) * 1000 + " ms");
    }
}
