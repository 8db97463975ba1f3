/*
 * Drives one consumable row in the level-up panel, showing the item's name, bag count and exp
 * value, and turns press-and-hold on its use button into batches of uses. A short press uses one
 * item. Holding past delayTime makes update, called each frame by the owning view, request growing
 * batches through useGoodsProessHandler, which calls updateNum to move each batch from goodsNum
 * into useNum. On release, or once the stock runs out, the accumulated useNum is passed once to
 * useGoodsHandler and cleared. resetNum reloads the count from the bag after a server update.
 */
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using com.game.Public.Message;

namespace com.game.module.tiangong.view
{
    public class TianGongGoodsView : SimpleView
    {
        public UILabel lab_name;
        public UILabel lab_num;
        public UILabel lab_effect;
        public Button btn_use;
        public GameObject goodsItem;

        /// <summary>
        /// Count still available locally; it drops as batches are applied and is reloaded from the
        /// bag by setInfo and resetNum.
        /// </summary>
        public int goodsNum;
        /// <summary>
        /// Uses applied locally during the current press that have not yet been reported through
        /// useGoodsHandler.
        /// </summary>
        public int useNum;


        public bool btnPressState;
        private int useGoodsNumSpeed = 1;
        /// <summary>
        /// Taken from realtimeSinceStartup, so hold time is not affected by Time.timeScale.
        /// </summary>
        private float pressTime;
        private float delayTime = 0.5f;
        public UseGoodsProess useGoodsProessHandler;
        public UseGoods useGoodsHandler;

        public SysItemVo sysItemVo;
        public TianGongItemVO vo;
        private float lastTime;
        /// <summary>
        /// Size of the last requested batch; updateNum consumes it and sets it back to zero.
        /// </summary>
        private int currProessUseNum;


        public TianGongGoodsView():base()
        {

        }

        protected override void Init()
        {
            lab_name=FindInChild<UILabel>("lab_name");
            lab_num = FindInChild<UILabel>("lab_num");
            lab_effect = FindInChild<UILabel>("lab_effect");
            btn_use = FindInChild<Button>("btn_use");
            btn_use.onPress = OnUseBtnPress;
            goodsItem = FindChild("btn_GoodsItem");
        }

        /// <summary>
        /// vo is kept for the level checks made on press; the use button is disabled when the bag
        /// holds none of this item.
        /// </summary>
        public void setInfo(uint goodsID,TianGongItemVO vo)
        {
            this.vo = vo;
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsID);
            lab_name.text = sysItemVo.name;
            lab_effect.text = "+"+sysItemVo.value+ LanguageManager.GetWord("TianGongGoodsView_100");
			ItemContainer itemBoard = goodsItem.AddMissingComponent<ItemContainer>().initContainer();
			itemBoard.setGoods(goodsID, 0, true);
			itemBoard.updateGoodsSprite();

            goodsNum =Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsID);
            lab_num.text = goodsNum.ToString();
			btn_use.enabled = goodsNum > 0;
        }

        private void OnUseBtnPress(GameObject go, bool state)
        {
            // Repeated states are ignored. When update or the owner has already cleared
            // btnPressState, the release also returns here, and update sends the pending useNum
            // instead.
            if (btnPressState == state) return;
            if (goodsNum <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TianGongGoodsView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            // A press is refused when the slot level is at or above the player level or is 100 or
            // more; btnPressState then stays false, so the first check ignores the matching
            // release.
            if (state)
            {
                if (vo.pvo.lvl >= MeVo.instance.Level)
                {
                    MessageManager.Show(LanguageManager.GetWord("TianGongGoodsView_300"), MessageManager.ShowType.NORMAL);
                    return;
                }

                if (vo.pvo.lvl >= 100)
                {
                    MessageManager.Show(LanguageManager.GetWord("TianGongGoodsView_400"), MessageManager.ShowType.NORMAL);
                    return;
                }
            }
            btnPressState = state;

            if (state)
            {
                pressTime = Time.realtimeSinceStartup;
                useNum = 0;
            }
            else
            {
                // A release within 0.5 s counts as a tap: exactly one item is requested, then
                // whatever useNum holds is reported. A longer hold only reports what update has
                // already applied.
                if (Time.realtimeSinceStartup - pressTime <= delayTime)
                {
                    currProessUseNum = 1;
                    useGoodsProessHandler(this, currProessUseNum);
                    useGoodsHandler(this, useNum);
                    useNum = 0;
                }
                else
                {
                    useGoodsHandler(this, useNum);
                    useNum = 0;
                }
            }
           
        }
        /// <summary>
        /// Called every frame. While the button is held longer than 0.5 s, it issues a batch at
        /// most every 0.1 s. The batch grows with hold time: (int)(delay*0.5+1) gives 1 at 0.6 s, 2
        /// at 2 s and 3 at 4 s.
        /// </summary>
        public void update()
        {
            if (btnPressState)
            {
                if (goodsNum <= 0) return;
                float passRealTime = Time.realtimeSinceStartup;
                float delay = passRealTime - pressTime;
                if (delay > delayTime && passRealTime-lastTime>0.1)
                {
                    lastTime = passRealTime;
                    //不断加速的关键代码
                    useGoodsNumSpeed =(int)( delay*0.5 + 1);
                    currProessUseNum = useGoodsNumSpeed;
                    // When a batch would use up the stock, it is capped at goodsNum and the hold
                    // ends, so the else branch below reports useNum on the next frame.
                    if(goodsNum<=currProessUseNum)//按钮上的数字超出剩余数时
                    {
                        currProessUseNum = goodsNum;
                        btnPressState = false;
                        Debug.Log("可以全用完 useGoodsHandler:" + useNum);
                        useGoodsProessHandler(this, currProessUseNum);
                    }
                    else
                    {
                        Debug.Log("useGoodsProessHandler:" + currProessUseNum);
                        useGoodsProessHandler(this, currProessUseNum);
                    }


                }
            }
            else
            {
                // Sends uses still pending after a hold was ended without a release event.
                if (useNum > 0)
                {
                    useGoodsHandler(this, useNum);
                    useNum = 0;
                }

            }
        }
        /// <summary>
        /// Moves the last batch into useNum and out of goodsNum, clamping goodsNum at zero for
        /// display.
        /// </summary>
        public void updateNum()
        {
            this.useNum += currProessUseNum;
            this.goodsNum -= currProessUseNum;
            Debug.Log("currProessUseNum:"+ currProessUseNum +" useNum"+ useNum+" goodsNum:"+goodsNum);
            currProessUseNum = 0;
            if (this.goodsNum < 0) this.goodsNum = 0;
            lab_num.text = this.goodsNum.ToString();
        }

        /**
         * 因为经验回来，道具用完，看见该物品已经不能继续使用了，但是还存在，所以现在要重新设置一下相应的次数
         * */
        public void resetNum()
        {
            // Re-reads the count by sysItemVo.id, so setInfo must have run first.
            goodsNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysItemVo.id);
            lab_num.text = goodsNum.ToString();
            btn_use.enabled = goodsNum > 0;
        }
    }
}
