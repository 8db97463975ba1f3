/*
 * Result popup shown when a rift battle ends. GuildRiftMode.UpdateResult passes the server result
 * message to OpenView, which stores it before the base open runs. HandleAfterOpenView then fills
 * in the kill count and score and clones one reward icon per reward entry. On close, triggered
 * through the auto-return component, it runs the optional callback and then either revives the
 * player back to town or leaves the copy, depending on the player's HP.
 */
using System;
using Proto;
using Com.Game.Module.Copy;
using com.game;
using com.game.module.test;
using com.game.utils;
using com.game.vo;

using UnityEngine;

namespace Assets.Scripts.com.game.module.GuildRift
{
public class GuildRiftResultView : BaseView<GuildRiftResultView>
{
    public UILabel lab_1;
    public UILabel lab_3;
    public Action closeCallBack;
    UIGrid grid;
    GameObject rewardTemp;
    BattleResultAutoGoCity autoGoCity;
    private GuildRiftResultMsg_113_7 resultVo;

	public override string url
	{
		get { return "UI/GuildRift/GuildRiftResultView.assetbundle"; }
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
		get { return false; }
	}

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

	protected override void Init()
	{
        lab_1 = FindInChild<UILabel>("lab_1");
        lab_3 = FindInChild<UILabel>("lab_3");
        grid  = FindInChild<UIGrid>("grid");
        rewardTemp = FindChild("grid/item");
        rewardTemp.SetActive(false);
        autoGoCity = FindChild("AutoGoCity").AddMissingComponent<BattleResultAutoGoCity>();
        autoGoCity.callBack = this.OnCloseBtnClick;
	}

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Shows kills against the maximum, then the score, each through its own localized
        // template.
        lab_1.text = string.Format(LanguageManager.GetWord("GuildRiftResultView_100"), resultVo.num, resultVo.max);
        lab_3.text = string.Format(LanguageManager.GetWord("GuildRiftResultView_200"), resultVo.score);
        // One icon is cloned from the hidden template per reward entry; the template's
        // ItemContainer is added if missing and filled with the entry's key as the goods id and
        // its val as the count.
        foreach (var item in resultVo.reward)
        {
            GameObject rewardObj = NGUITools.AddChild(grid.gameObject, rewardTemp);
            rewardObj.SetActive(true);
            ItemContainer ic = rewardObj.AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(item.key);
            ic.setItemCount(item.val);
            ic.updateGoodsSprite();
        }
        grid.Reposition();
        if(resultVo.reward != null && resultVo.reward.Count != 0)
        {
            // Shifts the grid left by 45 units for each reward after the first, e.g. 3 rewards put
            // it at x = -90 while keeping its y.
            grid.transform.localPosition = new Vector3((resultVo.reward.Count - 1) * -45, grid.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// The parameterless open throws, because the view needs a result message; callers go through
    /// the overload below.
    /// </summary>
    public override void OpenView()
    {
        throw new Exception(LanguageManager.GetWord("BattlelResultView_100"));
    }

    public void OpenView(GuildRiftResultMsg_113_7 vo, Action closeCallBack = null)
    {
        resultVo = vo;
        this.closeCallBack = closeCallBack;
        base.OpenView();
    }

    private void OnCloseBtnClick()
    {
        if (closeCallBack != null)
        {
            closeCallBack();
        }
        
        // A player at zero HP is revived and sent back to town; otherwise the game requests to
        // quit the copy.
        if (MeVo.instance.CurHp == 0)
        {
            Singleton<CopyFailView>.Instance.ReviveReturnCity();
        }
        else
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
        CloseView();
    }
}
}
