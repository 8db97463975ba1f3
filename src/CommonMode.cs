/*
 * Routes panel ids from goods-source and guide entries to the matching UI. OpenGoodsGuidePanel
 * handles ids whose guide data or goods id selects a specific view directly, and hands every other
 * id to OpenPanel. Afterwards it opens the mall shop for 0x2e and 0x2a, the two ids OpenPanel
 * deliberately leaves unhandled. OpenPanel either shows an alert, opens a fast-buy dialog, or
 * closes all views and opens the UI by guide id. The remaining methods are standalone helpers for
 * fade-in tweens, a lower clamp, and a hierarchy test.
 */
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.FastBuy;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.VIP;
using com.game;
using com.game.consts;
using com.game.module.Bag;
using com.game.module.Guide.GuideLogic;
using com.game.module.Mall;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using System;
using UnityEngine;

public class CommonMode : BaseMode<CommonMode>
{
    public void OpenPanel(int panelId)
    {
        // Panel 47 needs a guild. With guildId 0 only an alert is shown, and no views are closed.
        if (panelId == 47 && MeVo.instance.guildId == 0)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsGuideToGetView_500"), "OK_CANCEL", null);
        }
        else if (panelId == 140)
        {
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
            // Limited goods entry 0x1ad is bought with bound diamonds only while its stock count
            // is above zero. Otherwise the dialog falls back to the plain-diamond listing.
            PLimitGoods item = Singleton<MallMode>.Instance.GetLimitGoods(2, 0x1ad);
            if ((item != null) && (item.count > 0))
            {
                Singleton<FastBuyView>.Instance.Open(400027, item.count, item.price, StoreShopConst.MoneyType.Diam_Bind, o => Singleton<MallMode>.Instance.ApplyBuyGoods(2, 0x1ad, o), 0);
            }
            else
            {
                item = Singleton<MallMode>.Instance.GetPLimitgoods(2, 400027);
                // When the fallback listing is missing, the dialog still opens, with a count and
                // price of 0.
                bool hasItem = item != null;
                Singleton<FastBuyView>.Instance.Open(400027, hasItem ? item.count : ((uint)0), hasItem ? item.price : ((uint)0), StoreShopConst.MoneyType.Diamond, o => Singleton<MallMode>.Instance.ApplyBuyGoods(2, 400, o), 0);
            }
        }
        else
        {
            // Every view is closed before navigating. MainView is reactivated if it is still
            // registered in openViewList.
            ViewManager.CloseAllView(false, null);
            if (ViewManager.openViewList.Contains(Singleton<MainView>.Instance))
            {
                Singleton<MainView>.Instance.gameObject.SetActive(true);
            }
            // 0x2e and 0x2a return without opening anything, because OpenGoodsGuidePanel opens the
            // mall shop for them after this call.
            switch (panelId)
            {
                case 0x2e:
                case 0x2a:
                    return;

                default:
                    UIGuideConst.openByUIGuideID(panelId, null);
                    break;
            }
        }
    }

    public void OpenGoodsGuidePanel(int panelId, OpenShopViewCallBack openShopCallBack, uint goodsId, GuideSourceItemVO vo)
    {
        // Panels 12, 13 and 30 go to the goods source view only when a goods id is given. With
        // goodsId 0 they fall through to OpenPanel.
        if (((panelId == 12) || (panelId == 13)) || (panelId == 30))
        {
            if (goodsId != 0)
            {
                Singleton<GoodsSourceView>.Instance.OpenViewByPanleID(goodsId, panelId);
                return;
            }
        }
        else if ((panelId == 0x2a) && (vo.parm1 > 0))
        {
            Singleton<MallShopView>.Instance.OpenView((MallShopView.OpenType)vo.parm1, (byte)vo.parm2, openShopCallBack);
            return;
        }
        else if ((panelId == 10) && (vo.parm1 > 0))
        {
            Singleton<VIPView>.Instance.OpenView((uint)vo.parm1);
            return;
        }
        // OpenPanel runs first so that its close-all step happens before the shop view below is
        // opened.
        this.OpenPanel(panelId);
        switch (panelId)
        {
            case 0x2e:
            {
                // The shop callback is passed on only while guide flag 0x29 is set. Otherwise the
                // overload without a callback is used.
                if (GuideManager.Instance.GetGuideFlag(0x29))
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, openShopCallBack, StoreShopConst.StoreType.Mall);
                    return;
                }
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.Mall);
                return;
            }
            case 0x2a:
            {
                if (GuideManager.Instance.GetGuideFlag(0x29))
                {
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, openShopCallBack, StoreShopConst.StoreType.Mall);
                    return;
                }
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.Mall);
                break;
            }
        }
    }

    public TweenPlay GetOpenViewAlphaTween(GameObject gameObject)
    {
        // A fade-in from alpha 0 to 1 over 0.5 seconds is created only when the object has no
        // TweenAlpha yet. An existing one is left with its own settings.
        TweenAlpha alphaTween = NGUITools.FindInChild<TweenAlpha>(gameObject, null);
        if (alphaTween == null)
        {
            alphaTween = gameObject.AddComponent<TweenAlpha>();
            alphaTween.duration = 0.5f;
            alphaTween.from = 0;
            alphaTween.to = 1;
            alphaTween.method = (UITweener.Method)7;
        }
        TweenPlay play = NGUITools.FindInChild<TweenPlay>(gameObject, null);
        if (play == null)
        {
            play = gameObject.AddComponent<TweenPlay>();
        }
        return play;
    }

    /// <summary>
    /// Returns the value clamped to a minimum of 1, so 0.3 gives 1 and 2.5 gives 2.5. A NaN input
    /// also gives 1, because the comparison is false.
    /// </summary>
    public float GetfloatMinValue(float value)
    {
        float result = 1f;
        if (value > 1f)
        {
            result = value;
        }
        return result;
    }

    /// <summary>
    /// Walks up child's ancestors recursively, so it returns true for any descendant, not only a
    /// direct child. It returns false once the root is reached, and also when child is parent
    /// itself.
    /// </summary>
    public static bool IsChild(GameObject parent, GameObject child)
    {
        if (child.transform.parent == null)
        {
            return false;
        }
        if (child.transform.parent == parent.transform)
        {
            return true;
        }
        return IsChild(parent, child.transform.parent.gameObject);
    }
}
