/*
 * Reward popup for the sweep activity, fed entirely from the SysMinesweeperVo table. Init fills a
 * tip with the click rewards of the first table row and wires two toggles to one handler that
 * shows either the personal or the guild panel. Each panel is filled lazily on its first
 * selection: the personal panel gets one row per table entry, and the guild panel uses the last
 * table row. Reward slots reuse existing children by index and clone a template when they run out.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

public class SweepReward : BaseView<SweepReward>
{
    public override string url
    {
        get { return "UI/Sweep/SweepReward.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool IsShowMoney { get { return false; } }
    public override bool isDestroy { get { return true; } }

    private UIToggle tog1, tog2;
    private GameObject person, guild;

    protected override void Init()
    {
        Button btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = onCloseClick;

        tog1 = FindInChild<UIToggle>("left/ckb_personal");
        tog2 = FindInChild<UIToggle>("left/ckb_guild");
        tog1.onStateChange = tog2.onStateChange = OnStateChange;

        person = FindChild("rightPanel/person");
        UILabel tips = FindInChild<UILabel>("rightPanel/person/tips");
        guild = FindChild("rightPanel/guild");

        // Each reward entry is read as a pair: index 0 is an item id looked up in SysItemVo and
        // index 1 is the count.
        uint[][] rewards = BaseDataMgr.instance.GetDataListByType<SysMinesweeperVo>()[0].reward_click;
        string rewardText = string.Empty;
        foreach (uint[] reward in rewards)
        {
            // Entries are joined with a full-width comma and each one is wrapped in an NGUI colour
            // tag, so two rewards produce "[ff0000]name×5[-]，[ff0000]name×1[-]".
            if (rewardText != string.Empty)
            {
                rewardText += "，";
            }
            rewardText += "[ff0000]" + BaseDataMgr.instance.GetDataById<SysItemVo>(reward[0]).name + "×" + reward[1] + "[-]";
        }
        tips.text = string.Format(LanguageManager.GetWord("SweepReward_200"),rewardText);

    }

    private void OnStateChange(bool state)
    {
        // Both toggles call this handler; it ignores the deselect event and uses UIToggle.current
        // to tell which toggle fired.
        if (state)
        {
            if (UIToggle.current == tog1)
            {
                person.SetActive(true);
                guild.SetActive(false);
                initPersonReward();
            }
            else if (UIToggle.current == tog2)
            {
                person.SetActive(false);
                guild.SetActive(true);
                initGuildReward();
            }
        }
    }
    private bool personalIsInited = false;
    private bool guildIsInited = false;

    /// <summary>
    /// 帮派奖励
    /// </summary>
    private void initGuildReward()
    {
        // The flag makes each panel fill only once per view instance, however often its toggle is
        // selected.
        if (!guildIsInited)
        {
            guildIsInited = true;
            List<SysMinesweeperVo> sweepRows = BaseDataMgr.instance.GetDataListByType<SysMinesweeperVo>();
            SysMinesweeperVo vo = sweepRows[sweepRows.Count - 1];
            initGuildItems(vo);
        }
    }

    private void initGuildItems(SysMinesweeperVo vo)
    {
        GameObject content = NGUITools.FindChild(gameObject, "rightPanel/guild/panel/Grid");
        GameObject itemTemp = NGUITools.FindChild(content, "0");
        for (int i = 0; i < vo.reward_guild.Length; i++)
        {
            GameObject item;
            // Existing grid children are reused by index and extra ones are cloned from the child
            // named "0", e.g. four rewards with two children reuse slots 0 and 1 and clone two
            // more.
            if (content.transform.childCount > i)
            {
                item = content.transform.GetChild(i).gameObject;
            }
            else
            {
                item = NGUITools.AddChild(content, itemTemp);
            }
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item")).initContainer();
            ic.setGoods(vo.reward_guild[i][0], 0, true);
            ic.setItemCount(vo.reward_guild[i][1], true);
            ic.updateGoodsSprite();
            item.SetActive(true);
            NGUITools.FindInChild<UILabel>(item, "title").text = ic.getItemColorName();
            byte job = MeVo.instance.job;
            // goodJob stays 0 when the reward has no job restriction. An equipment reward uses its
            // own job, and an item whose formula parses to exactly two numbers uses the job of the
            // equipment whose id is the first number.
            int goodJob = 0;
            if (ic.IsEquip && ic.EquipVo != null)
            {
                goodJob = ic.EquipVo.job;
            }
            else if (ic.ItemVo != null && ic.ItemVo.formula != "[]")
            {
                int[] f = StringUtils.GetArrayStringToInt(ic.ItemVo.formula);
                if (f.Length == 2)
                {
                    SysEquipVo e = BaseDataMgr.instance.getEquipVo((uint) f[0]);
                    if (e != null)
                    {
                        goodJob = e.job;
                    }
                }
            }
            // The icon is tinted red-orange only when the reward is tied to a job other than the
            // player's; otherwise it is drawn in plain white.
            ic.spriteIcon.color = (goodJob != 0 && goodJob != job) ? new Color(0.9529412f, 0.19111112f, 0f, 1f) : new Color(1f, 1f, 1f, 1f);

        }
    }

    /// <summary>
    /// 个人奖励
    /// </summary>
    private void initPersonReward()
    {
        if (!personalIsInited)
        {
            personalIsInited = true;
            List<SysMinesweeperVo> sweepRows = BaseDataMgr.instance.GetDataListByType<SysMinesweeperVo>();

            initPersonItems(sweepRows);
        }
    }

    private void initPersonItems(List<SysMinesweeperVo> sweepRows)
    {
        // The first table row is drawn into the grid's existing child "0", and each later row
        // clones that child, which by then already carries the first row's rewards.
        GameObject itemTemp = null;
        foreach (SysMinesweeperVo vo in sweepRows)
        {
            GameObject item;
            if (itemTemp == null)
            {
                itemTemp = FindChild("rightPanel/person/panel/Grid/0");
                item = itemTemp;
            }
            else
            {
                item = NGUITools.AddChild(itemTemp.transform.parent.gameObject, itemTemp);
                // A cloned row copies the active reward slots of the template row, so they are
                // hidden here and only the slots this row needs are switched on again below.
                foreach (Transform child in NGUITools.FindChild(item, "items1").transform)
                {
                    child.gameObject.SetActive(false);
                }
                foreach (Transform child in NGUITools.FindChild(item, "items2").transform)
                {
                    child.gameObject.SetActive(false);
                }
            }
            // The row title is the SweepReward_100 text formatted with the row's level.
            NGUITools.FindInChild<UILabel>(item, "t1").text = string.Format(LanguageManager.GetWord("SweepReward_100"), vo.lvl);

            GameObject reward1 = NGUITools.FindChild(item, "items1");
            GameObject rewardTemp1 = NGUITools.FindChild(reward1, "item1");
            for (int i = 0; i < vo.reward_personal.Length; i++)
            {
                GameObject itemInstance = null;
                // A slot is reused when one exists at this index; otherwise the slot template is
                // cloned and placed 82 units further right per index, e.g. index 2 sits at the
                // template's x + 164.
                if (reward1.transform.childCount > i)
                {
                    itemInstance = reward1.transform.GetChild(i).gameObject;
                }
                else
                {
                    itemInstance = NGUITools.AddChild(rewardTemp1.transform.parent.gameObject, rewardTemp1);
                    itemInstance.transform.localPosition = new Vector3(rewardTemp1.transform.localPosition.x + i * 82, rewardTemp1.transform.localPosition.y, rewardTemp1.transform.localPosition.z);
                    itemInstance.transform.localScale = rewardTemp1.transform.localScale;
                }
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(itemInstance).initContainer();
                ic.setGoods(vo.reward_personal[i][0], 0, true);
                ic.setItemCount(vo.reward_personal[i][1], true);
                ic.updateGoodsSprite();
                itemInstance.SetActive(true);
            }

            // The second strip is filled from reward_diam with the same reuse-or-clone rule as the
            // first.
            GameObject reward2 = NGUITools.FindChild(item, "items2");
            GameObject rewardTemp2 = NGUITools.FindChild(reward2, "item2");
            for (int i = 0; i < vo.reward_diam.Length; i++)
            {
                GameObject itemInstance = null;
                if (reward2.transform.childCount > i)
                {
                    itemInstance = reward2.transform.GetChild(i).gameObject;
                }
                else
                {
                    itemInstance = NGUITools.AddChild(rewardTemp2.transform.parent.gameObject, rewardTemp2);
                    itemInstance.transform.localPosition = new Vector3(rewardTemp2.transform.localPosition.x + i * 82, rewardTemp2.transform.localPosition.y, rewardTemp2.transform.localPosition.z);
                }
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(itemInstance).initContainer();
                ic.setGoods(vo.reward_diam[i][0], 0, true);
                ic.setItemCount(vo.reward_diam[i][1], true);
                ic.updateGoodsSprite();
                itemInstance.SetActive(true);
            }
        }
    }

    private void onCloseClick(GameObject go)
    {
        CloseView();
    }
}
