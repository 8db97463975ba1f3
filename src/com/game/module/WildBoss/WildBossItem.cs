/*
 * Shows one row of the wild boss list. Awake caches the row's labels, background and reward grid,
 * and it makes the map label start auto-pathing to the boss's map and close ExperienceView.
 * setInfo runs Awake itself first, so the fields are set even if Unity has not yet called it. It
 * then fills in the name, level and map from the monster and map tables and adds the reward icons.
 * SetState toggles the dead marker from a server state value.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.map;
using com.game.autoroad;
using com.game.module.SystemData;

namespace com.game.module.WildBoss
{
    public class WildBossItem : MonoBehaviour
    {

        UILabel lab_lv;
        UILabel lab_name;
        UILabel lab_map;
        UISprite sp_dead;
        ItemAsynCreater gr_items;
        UISprite bg;

        private bool isInit = false;

        public SysWildBossVo bossVO;

        private void Awake()
        {
            // The isInit guard makes the second run harmless when setInfo and Unity both call
            // Awake.
            if (isInit)
            {
                return;
            }
            isInit = true;
            bg = this.gameObject.GetComponent<UISprite>();
            lab_lv = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_lv");
            lab_name = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");
            lab_map = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_map");
            sp_dead = NGUITools.FindInChild<UISprite>(this.gameObject, "sp_dead");
            NGUITools.SetActive(sp_dead, false);

            // The handler reads bossVO when it is clicked, so it follows whatever the last setInfo
            // stored.
            NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject).onClick = 
                new UIWidgetContainer.VoidDelegate((e)=>{
                    AutoRoad.intance.moveTo(new RunPathVo((uint)bossVO.map), null, false, true);
                Singleton<ExperienceView>.Instance.CloseView();
             });

            // AddMissingComponent reuses an existing ItemAsynCreater on gr_items instead of
            // stacking a second one.
            gr_items = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(this.gameObject, "gr_items"));
            gr_items.itemTemplete = NGUITools.FindChild(this.gameObject, "gr_items/item");

        }

        public void setInfo(SysWildBossVo bossVO,int i)
        {
            Awake();
            // Backgrounds alternate by the row index from the list. Rows 0, 2, … use liebiaodi2,
            // and rows 1, 3, … use liebiaodi1.
            if (i % 2 == 0)
            {
                bg.spriteName = "liebiaodi2";
            }else
            {
                bg.spriteName = "liebiaodi1";
            }
            this.bossVO = bossVO;
            SysMonsterVo monsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bossVO.monster);
            lab_name.text = monsterVO.name;
            lab_lv.text = monsterVO.lvl+"";
            lab_map.text = "[u]" + BaseDataMgr.instance.GetDataById<SysMapVo>((uint)bossVO.map).name + "[-]";
            InitReward();
        }

        void InitReward()
        {

            uint[] rewardIds = bossVO.show_reward;
            for (int j = 0; j < rewardIds.Length; j++)
            {
                // The id is copied into a variable declared inside the loop, so each callback
                // captures its own goods id rather than a shared loop variable.
                uint goodsID = rewardIds[j];
                gr_items.Add<ItemContainer>((e)=>{
                    e.initContainer();
                    e.setGoods(goodsID);
                    e.updateGoodsSprite();
                });
            }
            // Lays out the grid once, after all reward items have been queued.
            gr_items.Reposition();
        }

        private void OnEnterClick(GameObject go)
        {
        }

        public void SetState(uint state)
        {
            //1-对战状态
            //2-结束
            NGUITools.SetActive(sp_dead, state == 2);
        }
    }
}
