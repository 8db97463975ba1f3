/*
 * Holds one item slot in the weapon consume UI. Init must run before SetGoods or ClearItem, since
 * it creates the container. SetBtn looks up a child button by the given path.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using UnityEngine;

public class WeaponEatItem : MonoBehaviour 
{
    public ItemContainer item;
    public Button btn;

    public void Init() 
    {
        this.item = NGUITools.FindChild(base.gameObject, "item").AddMissingComponent<ItemContainer>();
        this.item.initContainer();
        // The collider is turned off, so the icon itself takes no clicks.
        this.item.GetComponent<BoxCollider>().enabled = false;
    }

    public void SetBtn(string index) 
    {
        this.btn = NGUITools.FindInChild<Button>(base.gameObject, index);
    }

    public void ClearItem() 
    {
        this.item.Clear();
    }

    public void SetGoods(uint goodsid)
    {
        this.item.setGoods(goodsid, 0, true);
        this.item.updateGoodsSprite();
    }
}
