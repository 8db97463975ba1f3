/*
 * Shows a floating feed of newly gained goods. SetPGoods queues incoming goods with a cap, and
 * OpenView decides whether the popup may appear at all. Update then starts one rising row every
 * 0.4 seconds from the queue. Rows are pooled GetItemit objects cloned from the hidden "obj"
 * template. Each row drifts upward and deactivates itself, which frees it for reuse. The view
 * closes itself once the queue is empty and no row is still active, while ClearPGoods empties the
 * queue and hides every row at once.
 */
using System.Collections.Generic;
using com.game;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.module;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.ResourceFight;
using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.module.Warehouse;
using com.u3d.bases.consts;
using com.u3d.bases.display.character;
using com.u3d.bases.loader;
using Holoville.HOTween;
using UnityEngine;
using Com.Game.Utils;
using com.game.manager;

class GetItemView : BaseView<GetItemView>
{
    public override string url
    {
        get { return "UI/GetItem/GetItemView.assetbundle"; }
    }

    public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }

    ItemContainer item;
    /// <summary>
    /// Pending goods, oldest first. SetPGoods drops the oldest entry once more than ten are
    /// waiting, so at most eleven are held.
    /// </summary>
    Queue<PCustomDataType.PGoods> items = new Queue<PCustomDataType.PGoods>();
    /// <summary>
    /// Pool of row objects; a row whose GameObject is inactive is free to be reused.
    /// </summary>
    List<GetItemit> itemObjs = new List<GetItemit>();

    UILabel labName;
    GameObject itemMode;


    protected override void Init()
    {
        // The template stays hidden so that only its clones are seen.
        itemMode = FindChild("obj");
        itemMode.SetActive(false);
    }

    /// <summary>
    /// Static flag read by OpenView; while it is set, an open attempt discards all pending goods
    /// instead of showing them.
    /// </summary>
    public static bool CanNotOpen = false;

    /// <summary>
    /// Earliest Time.time at which the next row may start, which keeps rows 0.4 seconds apart.
    /// </summary>
    float nextTime = 0;
    public override void Update()
    {
        // During a scene change nothing is spawned and the view does not close, so queued goods
        // wait for the new scene.
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            return;
        }
        // A non-empty queue alone keeps the view open, even between spawns.
        bool activeIs = items.Count > 0;
        if (activeIs)
        {
            if (Time.time > nextTime)
            {
                nextTime = Time.time + 0.4f;
                // Reuse the first inactive row; a new clone is added only when every pooled row is
                // still rising.
                GetItemit getitem = itemObjs.Find(it => !it.gameObject.activeSelf);
                if (getitem == null)
                {
                    GameObject newObj = NGUITools.AddChild(gameObject, itemMode);
                    newObj.transform.localPosition = itemMode.transform.localPosition;
                    getitem = NGUITools.AddMissingComponent<GetItemit>(newObj);
                    itemObjs.Add(getitem);
                }
                getitem.SetPGood(items.Dequeue(), itemMode.transform.localPosition);
            }
        }
        // Once the queue is drained, any row still rising keeps the view open until it hides
        // itself.
        foreach (GetItemit item in itemObjs)
        {
            if (item.gameObject.activeSelf)
            {
                activeIs = true;
                break;
            }
        }
        if (!activeIs)
        {
            CloseView();
        }
    }

    public void SetPGoods(PCustomDataType.PGoods pGood)
    {
        // Goods reported during the first goods-info update are ignored entirely.
        if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
        {
            return;
        }
        // With 11 already queued, the 12th arrival first removes the oldest, so the count never
        // exceeds 11.
        if (items.Count > 10)
        {
            items.Dequeue();
        }
        items.Enqueue(pGood);
    }

    public void ClearPGoods()
    {
        items.Clear();
        foreach (GetItemit item in itemObjs)
        {
            item.gameObject.SetActive(false);
        }
    }
    public override void OpenView()
    {
        // Every guard below, except the goods-info one, also clears the queue, so blocked goods
        // are dropped rather than shown later.
        if (Singleton<WarehouseView>.Instance.IsOpened || Singleton<GiftLuckyRouletteView>.Instance.IsOpened
            || Singleton<Com.Game.Module.LuckDraw.LuckDrawView>.Instance.IsOpened
            || Singleton<ResourceFightView>.Instance.IsOpened || Singleton<StartLoadingView>.Instance.IsOpened)
        {
            items.Clear();
            return;
        }
        if (GetItemView.CanNotOpen)
        {
            items.Clear();
            return;
        }

        if (!ViewTree.city.activeInHierarchy && !MapParser.Instance.IsGuildPreBattleMap)
        {
            items.Clear();
            return;
        }
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            items.Clear();
            return;
        }
        // This guard returns without clearing, so queued goods survive until a later open.
        if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
        {
            return;
        }

        if (!IsOpened)
        {

            base.OpenView();
        }
    }


}

class GetItemit : MonoBehaviour
{
    ItemContainer item;
    UILabel labName;
    bool isInit = false;
    /// <summary>
    /// Run lazily by the first SetPGood; it finds the "item" container and the "name" label under
    /// this row.
    /// </summary>
    void init()
    {
        item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(this.gameObject, "item")).initContainer();
        item.setTipsActive(false);
        labName = NGUITools.FindInChild<UILabel>(this.gameObject, "name");
        isInit = true;
    }

    public void SetPGood(PCustomDataType.PGoods pGood, Vector3 position)
    {
        if (!isInit)
        {
            init();
        }
        this.gameObject.transform.localPosition = position;
        this.gameObject.SetActive(true);
        item.setGoods(pGood.goodsId);
        item.updateGoodsSprite();
        string goodsname;
        string goodscolor;
        GoodsConst.GetNameColor(pGood.goodsId, out goodsname, out goodscolor);
        // The text is colour prefix plus name, NGUI's "[-]" to end the colour, then "X" and the
        // count, e.g. a count of 3 ends in "[-]X3".
        labName.text = goodscolor + goodsname + "[-]X" + pGood.count;

    }
    void Update()
    {
        if (this.gameObject.activeInHierarchy)
        {
            // Rises 100 units per second of frame time, about 1.67 units per frame at 60 fps.
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 100 * Time.deltaTime, this.gameObject.transform.localPosition.z);
            // Above local y 50 the row hides itself, which returns it to GetItemView's pool and
            // lets that view close.
            if (this.gameObject.transform.localPosition.y > 50)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
