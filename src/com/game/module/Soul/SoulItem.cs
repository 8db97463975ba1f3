/*
 * Turns a soul slot into a drag-and-drop cell that can move a soul between the bag, the role slots
 * and the locked store, or feed it to another soul. Init wraps the base setup, reads the slot
 * position from the object name, and adds the drop surface and drag components. When a drag ends
 * on another SoulItem, the target decides between a move request and a swallow request, the latter
 * behind a confirmation dialog. The dragged icon is hidden right after the request is sent, before
 * any server response.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;


namespace Com.Game.Module.Soul
{
    class SoulItem : SoulItemBase
    {
        private SoulDragDropSurface surface;
        private SoulDragDropItem drag;
        private SoulRepos repos;
        private byte pos;

        public void Init(GameObject go,PSoul _data,SoulRepos _repos)
        {
            Init(go,_data);

            repos = _repos;
            // Slot objects must be named by their position number, for example "3".
            pos   = byte.Parse(go.name);
            surface = go.AddMissingComponent<SoulDragDropSurface>();
            drag = btn.gameObject.AddMissingComponent<SoulDragDropItem>();
            drag.onDragSoulEnd = onDragEndFunc;


            // Only occupied slots can be dragged, so data is never null when onDragEndFunc runs.
            drag.enabled = data != null;

            if (repos == SoulRepos.role)
            {
                UILabel lbSuo = NGUITools.FindInChild<UILabel>(go, "suo");
                // Role slots unlock by player level. A slot still locked shows its unlock level,
                // and its icon collider is switched off so it takes no clicks.
                var lv = SoulMode.Instance.GetRoleSoulHoleOpenLv(pos);
                var isOpen =  MeVo.instance.Level >= lv;
                lbSuo.text = lv+ LanguageManager.GetWord("SoulItem_400");
                NGUITools.SetActive(lbSuo, !isOpen);
                NGUITools.FindInChild<BoxCollider>(go, "icon").enabled = isOpen;
            }
            else if (repos == SoulRepos.locked)
            {
                UILabel lbSuo = NGUITools.FindInChild<UILabel>(go, "suo");
                // In the locked store, the lock label marks empty slots.
                NGUITools.SetActive(lbSuo, data==null);
            }
        }

        private void onDragEndFunc(GameObject container)
        {
            SoulItem si = container.GetComponent<SoulItem>();
            if (si == null)
            {
                return;
            }
            // Dropping a soul back on its own slot does nothing.
            if (si.repos == repos && si.pos == pos)
            {
                return;
            }
            //背包和角色界面的换位置
            byte curRepos = (byte) repos;
            uint curId    = data.id;

            //按钮的位置
            byte toRepos = (byte) si.repos;
            byte toPos   = si.pos;

            if (si.data == null)
            {
                // Dropping into an empty bag slot from the bag is ignored. Any other drop into an
                // empty slot is sent as a move request.
                if (curRepos == toRepos && repos == SoulRepos.bag)
                {
                    return;
                }
                SoulControl.Instance.request3(curRepos, curId, toRepos, toPos);

                //拖动UI预先隐藏、处理
                btn.SetActive(false);
            }
            else
            {
                // Two occupied role slots cannot swallow each other; the player gets a message
                // instead.
                if (repos == SoulRepos.role && si.repos == SoulRepos.role)
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulItem_500"),MessageManager.ShowType.NORMAL);
                    return;
                }

                // calcExpAdd raises the level and experience of the soul it is given, so it works
                // on a copy and the displayed target keeps its real values.
                var passiveSoul = si.data.DeepCopy();
                var expAdd      = SoulMode.Instance.calcExpAdd(passiveSoul, data);
                string msg      = string.Format(LanguageManager.GetWord("SoulItem_600"), ColorUtils.GetEquipColor((int)si.sysSoul.color, si.sysSoul.name + "Lv." + si.data.lvl), ColorUtils.GetEquipColor((int)sysSoul.color, sysSoul.name + "Lv." + data.lvl), expAdd);

                // The dialog's checkbox starts unticked each time it is shown.
                ConfirmView2.defultCkbValue = false;
                ConfirmMgr.Instance.ShowOkCancelAlert2(msg, "SoulEat", () =>
                {
                    // The soul dropped on (the target) swallows the dragged soul.
                    SoulControl.Instance.request4(toRepos, si.data.id,curRepos,curId);

                    //手动更新的处理(预先处理UI效果，错误的话再修改回来)
                    btn.SetActive(false);

                });
            }
        }
    }
}
