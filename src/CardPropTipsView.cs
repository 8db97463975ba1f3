/*
 * Shows a closable popup listing the total card property bonuses in two blocks of paired labels.
 * OpenView(x, y) records the click position before the base open. Once the view is open,
 * HandleAfterOpenView reads the totals from CardMode and passes the first two entries to the
 * nested CardAttrItem, which fills both blocks and places the second block under the first.
 */
using UnityEngine;
using com.game.module.test;

public class CardPropTipsView : BaseView<CardPropTipsView> {

    public CardPropTipsView()
    {

    }

    public override string url { get { return "UI/Card/CardPropTipsView.assetbundle"; } }

    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

    public override bool isDestroy { get { return true; } }

    public Button btn_close;

    private CardAttrItem item;

    private GameObject template;

	protected override void Init () 
    {
        // item1 is the one row template. A CardAttrItem is added to it, or the existing one is
        // reused, and it must be Init'd before updateData can reach its labels.
        template = FindChild("panel/item1");
        item=NGUITools.AddMissingComponent<CardAttrItem>(template);
        item.Init();
        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = delegate(GameObject e)
        {
            this.CloseView();
        };
	}
	
    public void OpenView(float x,float y)
    {
        // The click position has to be recorded before base.OpenView runs, so the opening code can
        // use it.
        SetClickWorldPos(x, y);
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        updateData();
    }
    private void updateData()
    {
        // getTotalPropDesc must return at least two entries: index 0 fills the first block and
        // index 1 fills the second.
        var attr = Singleton<Com.Game.Module.Card.CardMode>.Instance.getTotalPropDesc();
        item.updateData(attr[0], attr[1]);
    }

    protected void SetToLayerTopUI()
    {
        // Moves this view's object tree onto the layer named TopUI.
        NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("TopUI"));
    }

    private class CardAttrItem : MonoBehaviour
    {
        private UILabel attr1left;
        private UILabel attr1right;
        private UILabel attr2Left;
        private UILabel attr2right;
        private Transform attrItem2;
        private Transform attrItem1;
        public void Init()
        {
            attrItem1=NGUITools.FindInChild<Transform>(this.gameObject, "attr1");
            attr1left = NGUITools.FindInChild<UILabel>(this.gameObject, "attr1/lab_value1");
            attr1right = NGUITools.FindInChild<UILabel>(this.gameObject, "attr1/lab_value2");
            attr2Left = NGUITools.FindInChild<UILabel>(this.gameObject, "attr2/lab_value1");
            attr2right = NGUITools.FindInChild<UILabel>(this.gameObject, "attr2/lab_value2");
            attrItem2=NGUITools.FindInChild<Transform>(this.gameObject, "attr2");
            

        }

        public void updateData(uint[][] attr1,uint[][] attr2)
        {
            // getPropDes returns at least two strings, one for the left column and one for the
            // right. A null left string is replaced by a localized placeholder, and a null right
            // string becomes empty.
            var arr= Singleton<Com.Game.Module.Card.CardMode>.Instance.getPropDes(attr1, true, "[FFFFFF]{0}[-]");
            if (arr[0] == null)
            {
                attr1left.text = LanguageManager.GetWord("CardPropTipsView_100");
            }
            else
            {
                attr1left.text = arr[0];
            }
            attr1right.text = arr[1] == null ? string.Empty : arr[1];
            // Puts the second block 10 units below the bottom of the first left label. For
            // example, attr1 at y 0 with a label at y -20 and height 60 gives lefty -80, so attr2
            // goes to y -90.
            var lefty=attrItem1.localPosition.y+this.attr1left.gameObject.transform.localPosition.y-this.attr1left.height;
            var pos=attrItem2.localPosition;
            pos.y = lefty-10;
            attrItem2.localPosition = pos;
           
            arr = Singleton<Com.Game.Module.Card.CardMode>.Instance.getPropDes(attr2,true, "[FFFFFF]{0}[-]");
            if (arr[0] == null)
            {
                attr2Left.text=LanguageManager.GetWord("CardPropTipsView_200");
            }
            else
            {
                attr2Left.text = arr[0]; ;
            }
            attr2right.text=arr[1]==null?string.Empty:arr[1];
        }
    }

}
