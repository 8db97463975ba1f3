/*
 * Drives one row of the guild treasure UI in one of three roles: a PTreasure to dig, a
 * PDigTreasure the player owns, or a PHelpTreasure. Each SetData overload looks up the treasure
 * config with key treaId * 100 + type and the refresh config for the star level. It then fills the
 * name, the main reward icon and the per-reward amounts, and sets the countdown caption and button
 * text. The owning view calls Update every frame. Update ticks the label against endTime and
 * writes the remaining seconds back into the bound record. OnDo reads that value to decide whether
 * to claim, offer a speed-up or start helping.
 */
using com.game.data;
using com.game.manager;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.cmd;
using com.game.utils;
using com.game.Public.Confirm;
using PCustomDataType;
using com.game.vo;
using com.game.module.test;

namespace com.game.module.GuildTreasures
{
    class GuildTreasuresItem
    {

        public GameObject gameObject;
        private int index;
        private GuildTreasuresType type;
        private UILabel labName;

        private UILabel labTime;
        private UILabel labHelper;
        private UILabel btnDoLab;
        private ItemContainer itemc;
        private Button btnDo;
        /// <summary>
        /// This is the Time.realtimeSinceStartup value at which the countdown reaches zero. A value
        /// of 0 makes Update's difference negative, so the label stops ticking.
        /// </summary>
        private float endTime;
        private string timeTitle;
        public PHelpTreasure pHelpTreasureVo { get; private set; }
        private PDigTreasure pDigTreasureVo;
        /// <summary>
        /// Holds the last whole second shown, so the label is rebuilt only when the second changes.
        /// </summary>
        private int _countTime = 0;

        /// <summary>
        /// Child widgets are found by fixed names, and the row stays hidden until a SetData call.
        /// labHelper is looked up only for rows that are not Treasures rows, so it stays null on
        /// Treasures rows.
        /// </summary>
        public GuildTreasuresItem(GameObject item, int index, GuildTreasuresType type)
        {
            this.gameObject = item;
            this.index = index;
            this.type = type;
            this.labName = NGUITools.FindInChild<UILabel>(item, "name");
            this.labTime = NGUITools.FindInChild<UILabel>(item, "time");
            this.itemc = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item"));
            this.itemc.initContainer();
            this.btnDo = NGUITools.FindInChild<Button>(item, "btn_all");
            this.btnDoLab = NGUITools.FindInChild<UILabel>(item, "btn_all/label");
            this.btnDo.onClick = OnDo;
            this.gameObject.SetActive(false);
            if (type != GuildTreasuresType.Treasures)
            {
                this.labHelper = NGUITools.FindInChild<UILabel>(item, "helper");
            }
        }

        public void SetData(PTreasure vo)
        {

            this.gameObject.SetActive(true);
            // The config key packs id and type together. For example, treaId 12 with type 3 gives
            // key 1203.
            SysGuildTreasureVo data = BaseDataMgr.instance.GetDataById<SysGuildTreasureVo>(vo.treaId * 100 + vo.type);
            labName.text = GuildTreasureMode.GetColorName(data.name, vo.star);
            // The first reward entry's element 0 picks the goods shown in the item container.
            itemc.setGoods(data.goods_reward[0][0],0,true);
            itemc.updateGoodsSprite();
            SysGuildTreasureRefreshVo other = BaseDataMgr.instance.GetDataById<SysGuildTreasureRefreshVo>(vo.star);
            for (int i = 0; i < data.goods_reward.Length; i++)
            {
                uint[] reward = data.goods_reward[i];
                UILabel lab = NGUITools.FindInChild<UILabel>(this.gameObject, i.ToString());
                // The shown amount is reward[1] * (reward[2] + other.add). For example, 5 * (2 +
                // 1) gives 15. The prefab needs child labels named "0", "1" and so on, one per
                // reward entry.
                lab.text = (reward[1] * (reward[2] + other.add)).ToString();
                UISprite icon = NGUITools.FindInChild<UISprite>(this.gameObject, i + "/Sprite");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = reward[0].ToString();
            }
            timeTitle = LanguageManager.GetWord("GuildTreasuresItem_100");
            // Shows the star level's full cost_time. endTime is not set here, so this text only
            // changes if an earlier overload left a countdown running.
            labTime.text = timeTitle + TimeUtil.GetCountdown((int)other.cost_time);
        }

        public void SetData(PHelpTreasure vo)
        {
            // endTime is set before the branches below. The unhelped branch resets it to 0, which
            // freezes the countdown.
            endTime = Time.realtimeSinceStartup + vo.remainTime;
            pHelpTreasureVo = vo;
            this.gameObject.SetActive(true);
            SysGuildTreasureVo data = BaseDataMgr.instance.GetDataById<SysGuildTreasureVo>(vo.treaId * 100 + vo.type);
            labName.text = GuildTreasureMode.GetColorName(data.name, vo.star);
            itemc.setGoods(data.goods_reward[0][0], 0, true);
            itemc.updateGoodsSprite();
            SysGuildTreasureRefreshVo other = BaseDataMgr.instance.GetDataById<SysGuildTreasureRefreshVo>(vo.star);
            for (int i = 0; i < data.goods_reward.Length; i++)
            {
                uint[] reward = data.goods_reward[i];
                UILabel lab = NGUITools.FindInChild<UILabel>(this.gameObject, i.ToString());
                lab.text = (reward[1] * (reward[2] + other.add)).ToString();
                UISprite icon = NGUITools.FindInChild<UISprite>(this.gameObject, i + "/Sprite");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = reward[0].ToString();
            }

            // The button is shown again first, because a reused row may have had it hidden by the
            // else branch below.
            btnDo.SetActive(true);
            labHelper.text = vo.roleName;
            timeTitle = LanguageManager.GetWord("GuildTreasuresItem_200");
            // There are three cases. If the player is the helper, the button offers speed-up, or
            // claim once time is up. If there is no helper yet, the button offers to help and
            // shows the full duration. If someone else is helping, the button is hidden.
            if (vo.helpId == MeVo.instance.Id)
            {
                btnDoLab.text = LanguageManager.GetWord("GuildTreasuresItem_300");
                if (vo.remainTime <= 0)
                    btnDoLab.text = LanguageManager.GetWord("GuildTreasuresItem_400");
            }
            else if (vo.helpId <= 0L)
            {
                timeTitle = LanguageManager.GetWord("GuildTreasuresItem_500");
                btnDoLab.text = LanguageManager.GetWord("GuildTreasuresItem_600");
                endTime = 0;
                // Overwrites the record's remainTime with the full duration. This keeps the label
                // and any later reads in OnDo consistent.
                vo.remainTime = (uint)other.cost_time;
            }
            else
            {
                btnDo.SetActive(false);
            }
            
            labTime.text = timeTitle + TimeUtil.GetCountdown((int)vo.remainTime);
        }

        public void SetData(PDigTreasure vo)
        {
            endTime = Time.realtimeSinceStartup + vo.remainTime;
            pDigTreasureVo = vo;
            this.gameObject.SetActive(true);
            SysGuildTreasureVo data = BaseDataMgr.instance.GetDataById<SysGuildTreasureVo>(vo.treaId * 100 + vo.type);
            labName.text = GuildTreasureMode.GetColorName(data.name, vo.star);
            itemc.setGoods(data.goods_reward[0][0], 0, true);
            itemc.updateGoodsSprite();
            SysGuildTreasureRefreshVo other = BaseDataMgr.instance.GetDataById<SysGuildTreasureRefreshVo>(vo.star);
            for (int i = 0; i < data.goods_reward.Length; i++)
            {
                uint[] reward = data.goods_reward[i];
                UILabel lab = NGUITools.FindInChild<UILabel>(this.gameObject, i.ToString());
                lab.text = (reward[1] * (reward[2]+other.add)).ToString();
                UISprite icon = NGUITools.FindInChild<UISprite>(this.gameObject, i+"/Sprite");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = reward[0].ToString();
            }
            timeTitle = LanguageManager.GetWord("GuildTreasuresItem_700");
            btnDoLab.text = LanguageManager.GetWord("GuildTreasuresItem_800");
            // With a helper, the countdown runs and the button is enabled, switching to claim text
            // at zero. Without a helper, the countdown is frozen, the button is disabled and the
            // helper label shows a fixed text.
            if (vo.helpId > 0)
            {
                btnDo.isEnabled = true;
                labHelper.text = vo.helpName;
                if (vo.remainTime <= 0)
                    btnDoLab.text = LanguageManager.GetWord("GuildTreasuresItem_900");
            }
            else
            {
                timeTitle = LanguageManager.GetWord("GuildTreasuresItem_1000");
                endTime = 0;
                btnDo.isEnabled = false;
                labHelper.text = LanguageManager.GetWord("GuildTreasuresItem_1100");
            }
            labTime.text = timeTitle + TimeUtil.GetCountdown((int)vo.remainTime);
        }

        /// <summary>
        /// Treasures rows dig by their 1-based index, cast to byte. When ShovelCount is 0 or less,
        /// a confirm priced from SysPriceVo 4791 comes first, and confirming still calls
        /// TreasureDig.
        /// </summary>
        private void OnDo(GameObject obj)
        {
            if (type == GuildTreasuresType.Treasures)
            {
                if (Singleton<GuildTreasureMode>.Instance.ShovelCount <= 0)
                {
                    SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4791);
                    ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("GuildTreasuresItem_1200"), priceVo.diam[0]), "GUILD_TREASURES_BUYSHOVEL_1", () =>
                    {
                        Singleton<GuildTreasureControl>.Instance.TreasureDig((byte)index);
                        return;
                    });
                    return;
                }
                Singleton<GuildTreasureControl>.Instance.TreasureDig((byte)index);
            }
            else if (type == GuildTreasuresType.My ||
                     (this.pHelpTreasureVo != null && this.pHelpTreasureVo.helpId == MeVo.instance.Id))
            {

                uint remainTime = 0;
                uint id = 0;
                byte star = 0;
                if (this.pDigTreasureVo != null)
                {
                    remainTime = pDigTreasureVo.remainTime;
                    id = pDigTreasureVo.id;
                    star = pDigTreasureVo.star;
                }
                else if (this.pHelpTreasureVo != null)
                {
                    remainTime = pHelpTreasureVo.remainTime;
                    id = pHelpTreasureVo.id;
                    star = pHelpTreasureVo.star;
                }
                // remainTime is kept current by Update, so a record whose countdown has finished
                // is claimed. Any other record gets a speed-up confirm showing the star level's
                // price and accelerate time.
                if (remainTime <= 0)
                {
                    Singleton<GuildTreasureControl>.Instance.GetReward(id);
                }
                else
                {
                    SysGuildTreasureRefreshVo refreshVO = BaseDataMgr.instance.GetDataById<SysGuildTreasureRefreshVo>(star);
                    ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("GuildTreasuresItem_1300"), refreshVO.price, TimeUtil.GetCountdown((int)refreshVO.accelerate)), "GUILD_TREASURES_SPEEDUP", () =>
                    {
                        Singleton<GuildTreasureControl>.Instance.Speedup(id);
                        return;
                    });
                }
            }
            else if (this.pHelpTreasureVo != null && pHelpTreasureVo.helpId <= 0)
            {
                Singleton<GuildTreasureControl>.Instance.HelpOpen(pHelpTreasureVo.id);
            }
        }

        public void Update()
        {
            // Whole seconds left, truncated toward zero. For example, endTime 100.7 at time 40.2
            // gives 60. The last partial second truncates to 0, so the final tick shows 0 before
            // values turn negative and are ignored.
            int c = (int)(endTime - Time.realtimeSinceStartup);
            if (c >= 0 && c != _countTime)
            {
                _countTime = c;
                labTime.text = timeTitle + TimeUtil.GetCountdown(c);
                if (pDigTreasureVo != null)
                    pDigTreasureVo.remainTime = (uint)(c > 0 ? c : 0);
                if (pHelpTreasureVo != null)
                    pHelpTreasureVo.remainTime = (uint)(c > 0 ? c : 0);
            }

        }
    }
}
