/*
 * Shows one worn card set in the left column, and Init must run before setVo, which stores the set
 * and shows its name. A click asks CardControl to use that set, passing its id cast to a byte and
 * false.
 */
using UnityEngine;
using com.game.data;
using Com.Game.Module.Card;

class LeftGridItem : MonoBehaviour
{
    private SysCardPartVo vo;
    private Button btn;
    private UILabel label;

    public void Init()
    {
        btn = gameObject.FindInChild<Button>(null);
        label = gameObject.FindInChild<UILabel>("label");
        btn.onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        CardControl.Instance.requestGroupUse((byte)vo.id, false);
    }

    public void setVo(SysCardPartVo vo)
    {
        this.vo = vo;
        label.text = vo.name;
    }
}
