using com.game.module.test;
using Com.Game.Module.Trump;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// One furnace owner in the rob list: name, level and guild; its attack button has the player
    /// pick his attacking pets (the ZiFuAttack formation) and then attacks that owner (60_10).
    /// </summary>
    public class ZiFuRoleItemView
    {
        public GameObject gameObject;
        private readonly ZifuRoleItemType itemType;
        private PZifuAttack data;

        public ZiFuRoleItemView(GameObject go, ZifuRoleItemType type)
        {
            gameObject = go;
            itemType = type;
            NGUITools.FindInChild<Button>(go, "btn_attack").onClick = OnAttackClick;
        }

        /// <summary>Shows one owner; type none keeps the kind the item was made with.</summary>
        public void updateView(PZifuAttack data, ZifuRoleItemType type)
        {
            this.data = data;
            gameObject.SetActive(true);
            NGUITools.FindInChild<UILabel>(gameObject, "name").text = data.name;
            NGUITools.FindInChild<UILabel>(gameObject, "lvl").text = "Lv." + data.lvl;
            NGUITools.FindInChild<UILabel>(gameObject, "guild").text = data.guildName;
            NGUITools.SetActive(NGUITools.FindChild(gameObject, "btn_attack"), (type == ZifuRoleItemType.none ? itemType : type) == ZifuRoleItemType.attack);
        }

        /// <summary>Forgets the owner shown, as the list closes.</summary>
        public void destroy()
        {
            data = null;
        }

        private void OnAttackClick(GameObject go)
        {
            if (data == null)
            {
                return;
            }
            ulong roleId = data.roleId;
            Singleton<TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.ZiFuAttack, () =>
                Singleton<ZiFuControl>.Instance.SendAttack(roleId, Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuAttack)));
        }
    }
}
