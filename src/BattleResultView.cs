/*
 * Shows a battle result panel filled from a BattleResultViewVO: three label/value rows, a
 * description, a title chosen by the result code, and a centred row of reward items. Callers open
 * it with OpenViewByVO, which stores the VO and the close callback before the base open runs.
 * HandleAfterOpenView then reads that VO. Init finds the widgets and attaches a
 * BattleResultAutoGoCity countdown. Both the countdown's back button and its expiry go through
 * OnCloseBtnClick, which runs the caller's callback and then closes the view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

/// <summary>
/// Data for one result panel. Rows are added with addVal, and the view reads the first three of
/// them, so at least three must be added before opening.
/// </summary>
public class BattleResultViewVO
{
    public string desc;

    public int result;
    public List<PKeyValue> reward;
    /// <summary>
    /// Each entry is a two-element array of label text and value text, in the order addVal was
    /// called.
    /// </summary>
    public List<string[]> valList = new List<string[]>();
    public bool isShowResult = true;

    public BattleResultViewVO(int result, string desc)
    {
        this.result = result;
        this.desc = desc;
    }

    public void addVal(string label, string val)
    {
        valList.Add(new string[] { label, val});
    }

}

public class BattlelResultView : BaseView<BattlelResultView>
{
    public UILabel lab_1;
    public UILabel lab_val1;
    public UILabel lab_2;
    public UILabel lab_val2;
    public UILabel lab_3;
    public UILabel lab_val3;

    public UILabel title;
    public UILabel desc;

    private UIGrid grid;
    private GameObject rewardTemp;

    private BattleResultAutoGoCity autoGoCity;

    public BattleResultViewVO resultVO;

    public Action closeCallBack;

    
    public override string url
    {
        get
        {
            return "UI/GuildBattle/BattlelResultView.assetbundle";
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.BattleView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool IsFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }


    public enum ResultViewType
    {
        GuildBattle ,
    }

    protected override void Init()
    {
        lab_1 = FindInChild<UILabel>("lab_1");
        lab_val1 = FindInChild<UILabel>("lab_val1");
        lab_2 = FindInChild<UILabel>("lab_2");
        lab_val2 = FindInChild<UILabel>("lab_val2");
        lab_3 = FindInChild<UILabel>("lab_3");
        lab_val3 = FindInChild<UILabel>("lab_val3");

        title = FindInChild<UILabel>("title");
        desc = FindInChild<UILabel>("desc");

        grid = FindInChild<UIGrid>("grid");

        // The grid's existing item is kept hidden and used only as a template for cloning reward
        // entries.
        rewardTemp = FindChild("grid/item");
        rewardTemp.SetActive(false);

        // Either reuses or adds the countdown on the AutoGoCity child. Its timeout and back button
        // both close this view through OnCloseBtnClick.
        autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
        autoGoCity.callBack = OnCloseBtnClick;

    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        

        // Indexes rows 0 to 2 directly, so a VO with fewer than three addVal calls throws
        // ArgumentOutOfRangeException here.
        lab_1.text = resultVO.valList[0][0];
        lab_val1.text = resultVO.valList[0][1];
        lab_2.text = resultVO.valList[1][0];
        lab_val2.text = resultVO.valList[1][1];
        lab_3.text = resultVO.valList[2][0];
        lab_val3.text = resultVO.valList[2][1];

        desc.text = resultVO.desc;

        // Result codes 1, 2 and 3 pick a localized title and colour. Any other value leaves the
        // title text and colour as they were in the prefab.
        switch (resultVO.result)
        {
            case 1:
                title.text = LanguageManager.GetWord("PvPDuelResultView_100");
                title.color = Color.yellow;
                break;
            case 2:
                title.text = LanguageManager.GetWord("PvPDuelResultView_200");
                title.color = Color.white;
                break;
            case 3:
                title.text = LanguageManager.GetWord("PvPDuelResultView_300");
                title.color = new Color(0xF3 / 255f, 0x98 / 255f, 0x00 / 255f);
                break;

        }

        // Hides the title when isShowResult is false, even if the result code matched a case
        // above.
        NGUITools.SetActive(title, resultVO.isShowResult);

        if (resultVO.reward != null)
        {
            foreach (PKeyValue rewardData in resultVO.reward)
            {
                // Each reward is cloned from the hidden template under the grid and then made
                // visible, since the clone inherits the template's inactive state.
                GameObject item = NGUITools.AddChild(grid.gameObject, rewardTemp);
                item.SetActive(true);

                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                container.setGoods(rewardData.key, 0);
                container.setItemCount(rewardData.val, true);
                container.updateGoodsSprite();
            }
        }

        grid.Reposition();

        // Shifts the grid left by 45 units per item after the first to centre the row. For
        // example, 3 rewards give x = (3 - 1) * -45 = -90, and 1 reward gives 0.
        if (resultVO.reward != null && resultVO.reward.Count != 0)
        {
            grid.transform.localPosition = new Vector3((resultVO.reward.Count - 1) * -45, grid.transform.localPosition.y, 0);
        }

    }


    //屏蔽基类的openView
    public override void OpenView()
    {
        // Opening without a VO would leave resultVO unset, so the plain entry point always throws
        // and OpenViewByVO must be used.
        throw new Exception(LanguageManager.GetWord("BattlelResultView_100"));
    }


    /// <summary>
    /// resultVO and closeCallBack are stored before base.OpenView, so they are already in place
    /// when HandleAfterOpenView reads them.
    /// </summary>
    public void OpenViewByVO(BattleResultViewVO vo, Action closeCallBack = null)
    {
        resultVO = vo;

        this.closeCallBack = closeCallBack;

        base.OpenView();
    }

    /// <summary>
    /// Runs the caller's callback first and closes the view after it.
    /// </summary>
    private void OnCloseBtnClick()
    {

        if (closeCallBack != null)
        {
            closeCallBack();
        }

        CloseView();
    }

}
