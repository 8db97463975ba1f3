/*
 * Drives one card slot of the shop grid, and Init must run first to find the back sprite, the face
 * object with its item icon and name label, and to hook the click. setData shows the back when the
 * card state is 0 and the face otherwise, filling the icon and coloured name from the card id.
 * preView turns the face up at once, and 0.3 seconds later setData restores the real state from
 * whatever data holds then. Clicking a closed card asks CardControl to draw at its position,
 * unless the shared isPreview flag is set.
 */
using System;
using UnityEngine;
using Com.Game.Module.Card;

class CardItem : MonoBehaviour
{
    /// <summary>
    /// Static, so one value covers every card; CardShopPanel raises it during preview animations to
    /// block draws.
    /// </summary>
    public static bool isPreview = false;

    private UISprite bg;
    private UILabel name;
    private GameObject card;
    public bool isClosed = false;

    public PCustomDataType.PCard data;

    private ItemContainer item;

    public void Init()
    {
        bg = gameObject.FindInChild<UISprite>("bg");

        card = gameObject.FindChild("card");

        item = card.FindChild("item").AddMissingComponent<ItemContainer>().initContainer();

        name = card.FindInChild<UILabel>("name");

        gameObject.FindInChild<UIWidgetContainer>(null).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        if (!isClosed || isPreview)
            return;

        CardControl.Instance.requestDraw(data.pos);
    }

    public void previewAndUpdate(PCustomDataType.PCard card)
    {
        data = card;
        preView();
    }

    public void setData(PCustomDataType.PCard card)
    {
        data = card;
        // On null, data is cleared but the slot keeps its current look.
        if (card == null)
            return;

        isClosed = (card.state == 0);
        NGUITools.SetActive(bg, isClosed);
        this.card.SetActive(!isClosed);

        item.setGoods(card.id, 0, true);
        item.updateGoodsSprite();
        name.text = item.getItemColorName();
    }

    public void preView()
    {
        NGUITools.SetActive(bg, false);
        card.SetActive(true);

        // Any exception thrown by the delayed setData is caught and dropped, so the timer callback
        // ends quietly.
        vp_Timer.In(0.3f, delegate()
        {
            try
            {
                setData(data);
            }
            catch (Exception)
            {
            }
        });
    }
}
