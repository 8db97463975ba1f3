/*
 * Drives one boss entry in the guessing list: the constructor stores the entry object, its sibling
 * entries, the monster id and the round's boss info, and InitItemData fills the icon, name and
 * bet-rate badge and wires the click to Selected. Each click flips the check mark through
 * ChangeButtonState and keeps the shared BossRandomMode state in step: list_betBoss gains or loses
 * this monster id, and selectBossNum holds the running count of picked bosses. That count is
 * passed with guessNum to BossRandomView.SetMoney. UpdateBetInfo resets the entry's look and
 * writes reward and state text into the matching row of the left list.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.module.SummonBoss;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using com.game.module.SummonBoss;
using com.game.module.map;
using UnityEngine;
using com.game.data;
using com.game.module.Task;
using com.game.vo;

namespace Com.Game.Module.SummonBoss
{
    /**********************
     * 竞猜主界面 列表中item
     * ********************/ 
    public class BossRightItem
    {
        public GameObject item;
        public GameObject gou;
        public GameObject guessNum;
        public string iconName;
        public string num;
        public string bossName;
        /// <summary>
        /// Cached in InitItemData and dimmed by Selected, so InitItemData must run before the entry
        /// can be clicked.
        /// </summary>
        private UISprite icon;

        private GameObject[] items;
        private uint monsterId;
        private PCustomDataType.PRandomBoss randomBossInfo;
        private RightInfo rightInfo;
        /// <summary>
        /// Working copies read from BossRandomMode at the start of each click; nothing is kept here
        /// between clicks.
        /// </summary>
        private byte bitNum = 0;
        private byte bossNum = 0;
        private bool isGouShow = false;
        public BossRightItem(GameObject item, GameObject[] items, uint monsterId, PCustomDataType.PRandomBoss randomBossInfo, RightInfo rightInfo)
        {
            this.item = item;
            this.items = items;
            this.monsterId = monsterId;
            this.randomBossInfo = randomBossInfo;
            this.rightInfo = rightInfo;
        }

        public void InitItemData()
        {
            SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);

            guessNum = NGUITools.FindChild(item, "guess_num");
            guessNum.SetActive(false);

            icon = NGUITools.FindInChild<UISprite>(item, "boss_icon");
            // An empty icon string falls back to a fixed default icon id, so the sprite name is
            // never empty.
            if (string.IsNullOrEmpty(monsterVo.icon.ToString()))
            {
                monsterVo.icon = 20001100;
            }
            icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            icon.spriteName = monsterVo.icon.ToString();
            icon.SetDimensions(68, 68);
            icon.color = new Color(1, 1, 1, 1);

            gou = NGUITools.FindChild(item, "gou");
            gou.SetActive(false);

            // The badge appears when this monster is among the round's bet bosses; it shows the
            // round-wide betRate, so every bet boss shows the same value.
            for (int i = 0; i < randomBossInfo.betBoss.Count; i++)
            {
                if (randomBossInfo.betBoss[i] == monsterId)
                {
                    NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();
                    guessNum.SetActive(true);
                }
            }
            NGUITools.FindInChild<UILabel>(item, "bossname").text = monsterVo.name;
            // Assigning replaces any earlier handler, so calling InitItemData again does not stack
            // click handlers.
            item.GetComponent<Button>().onClick = Selected;
        }

        /*押注方法*/ 
        private void Selected(GameObject go)
        {
            // With betRate at 1 or more, selection is refused with a message and no shared state
            // changes.
            if (randomBossInfo.betRate >= 1)
            {
                MessageManager.Show(LanguageManager.GetWord("BossRightItem_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            bitNum = Singleton<BossRandomMode>.Instance.guessNum;
            bossNum = Singleton<BossRandomMode>.Instance.selectBossNum;
            icon.color = new Color(1, 1, 1, 0.5f);
           
           // Adds the id only when the list exists and lacks it, so repeated clicks never add a
           // duplicate.
           if(Singleton<BossRandomMode>.Instance.list_betBoss!=null&&!Singleton<BossRandomMode>.Instance.list_betBoss.Contains(monsterId))
           {
                Singleton<BossRandomMode>.Instance.list_betBoss.Add(monsterId);
            }
            // The count is raised before the toggle; on a deselect ChangeButtonState takes 2 back,
            // for a net change of -1. Example: with 2 picked, unchecking gives 2+1-2 = 1.
            bossNum++;
            ChangeButtonState(go);
            // SetMoney gets the count after the toggle, which is then stored back as the shared
            // selectBossNum.
            Singleton<BossRandomView>.Instance.SetMoney(bitNum,bossNum);
            Singleton<BossRandomMode>.Instance.selectBossNum = bossNum;
        }



        /// <summary>
        /// Finds the sibling whose "bossItem(Clone)" Button is the clicked one. If the check mark
        /// is showing, the click is a deselect: the id leaves list_betBoss, that icon goes back to
        /// full opacity and bossNum drops by 2. The check mark flips in both cases.
        /// </summary>
        private void ChangeButtonState(GameObject go)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (NGUITools.FindInChild<Button>(items[i], "bossItem(Clone)") == go.transform.GetComponent<Button>() && gou.activeSelf)
                {
                    if (Singleton<BossRandomMode>.Instance.list_betBoss.Contains(monsterId))
                    {
                        Singleton<BossRandomMode>.Instance.list_betBoss.Remove(monsterId);
                    }
                    NGUITools.FindInChild<UISprite>(items[i],"bossItem(Clone)/boss_icon").color = new Color(1, 1, 1, 1);
                    bossNum -= 2;
                    break;
                }
            }
            gou.SetActive(!gou.activeSelf);
        }

        /**************
         * 选择其它 boss 时 恢复原图标
         * **************/ 
        public void UpdateBetInfo()
        {
            guessNum = NGUITools.FindChild(item, "guess_num");

            guessNum.SetActive(false);//默认三个押注状态没有选中
            NGUITools.FindChild(item, "gou").SetActive(false);
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "boss_icon");

            icon.color = new Color(1, 1, 1, 1);

            for (int i = 0; i < randomBossInfo.betBoss.Count; i++)
            {
                if (randomBossInfo.betBoss[i] == monsterId)
                {
                    //押注中如果有匹配的 petbossid 
                    NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();

                    guessNum.SetActive(true);
                }
            }
            // The row path is built from randomBossInfo.id; GameObject.Find returns null when
            // nothing matches, so that row must exist under left/ScrolView/grid.
            GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/reward").GetComponent<UILabel>().text = ColorConst.GreenText(LanguageManager.GetWord("BossRightItem_200") + randomBossInfo.rewardInfo);
            GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/state").GetComponent<UILabel>().text = ColorConst.GreenText(LanguageManager.GetWord("BossRightItem_300"));
        }
    }


    /******************* boss 图标 信息 右侧图表类*********************/ 
    public class RightInfo
    {

        /// <summary>
        /// Plain data holder for one boss entry's round settings; only id has a default, 1.
        /// </summary>
        public ushort id = 1;
        public ushort boss_time;   //boss时间
        public ushort boss_hp;  //boss 血量
        public uint mapId;  //mapid
        public uint fail_reward;  //失败奖励
        public uint win_reward;   //成功奖励
        public List<uint> list_boss;  //竞猜boss集合
        public List<ushort> list_betMoney; //竞猜金钱集合
    }

}
