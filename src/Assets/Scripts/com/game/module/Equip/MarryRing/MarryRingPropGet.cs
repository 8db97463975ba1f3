/*
 * Runs the draw panel of the ring strengthening screen. It shows six property labels, a spinning
 * arrow and the stone counts, and sends single draws, refresh requests and the batch start.
 * updateView reads the six descriptions and the drawn position from MarryRingMode; a position
 * above zero spins the arrow to slot pos - 1. A spin sets isPlaying and disables the change
 * button. When the tween ends, a one-second timer clears the parent's isDrawAction, refreshes the
 * parent and releases input again. parent must be set before a draw is clicked or a spin finishes.
 */
using UnityEngine;
using System.Collections;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.consts;
using PCustomDataType;
using com.game.sound;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingPropGet : BaseView<MarryRingPropGet>
    {
        private UILabel attr1;
        private UILabel attr2;
        private UILabel attr3;
        private UILabel attr4;
        private UILabel attr5;
        private UILabel attr6;

        private UILabel spendDiam;
        private UILabel spendTen;
        private UILabel spendOne;

        private UISprite arrow;

        private Button btn_play;
        private Button btn_change;
        private Button btnBatchPlay;
        private UISprite stoneIcon;
        private UISprite stoneIcon2;

        /// <summary>
        /// Time.time of the last single draw or refresh click, which isAllowOperate measures its
        /// 1.5-second cooldown from. It starts at 0, so clicks in the first 1.5 seconds of play
        /// time are also refused.
        /// </summary>
        private float lastTime = 0;

        /// <summary>
        /// Slot count on the wheel; turnToIndex divides 360 by it, giving 60 degrees per slot.
        /// </summary>
        private int ITEM_NUM = 6;
        /// <summary>
        /// Two full turns (720 degrees) added before the slot angle in every spin.
        /// </summary>
        private int TURN_ROTATION = 360 * 2;

        /// <summary>
        /// True from the start of a spin until one second after the tween ends; it blocks draws
        /// here and the parent's close button.
        /// </summary>
        public bool isPlaying { get; set; }

        public MarryRingStrengthView parent { get; set; }

        public void updateView()
        {
            // pos is 1-based; 0 means nothing is drawn, so the arrow is left where it is.
            byte pos = Singleton<MarryRingMode>.Instance.getPos();
            attr1.text = Singleton<MarryRingMode>.Instance.getPropDesc(0);
            attr2.text = Singleton<MarryRingMode>.Instance.getPropDesc(1);
            attr3.text = Singleton<MarryRingMode>.Instance.getPropDesc(2);
            attr4.text = Singleton<MarryRingMode>.Instance.getPropDesc(3);
            attr5.text = Singleton<MarryRingMode>.Instance.getPropDesc(4);
            attr6.text = Singleton<MarryRingMode>.Instance.getPropDesc(5);
            if (pos > 0)
                turnToIndex(pos - 1);
            UpdateSpend();
        }

        protected override void Init()
        {
            btnBatchPlay = FindInChild<Button>("btnBatchPlay");
            btnBatchPlay.onClick = drawBatchAttr;
            btn_play = FindInChild<Button>("btn_Play");
            btn_play.onClick = drawAttr;
            btn_change = FindInChild<Button>("btn_change");
            btn_change.onClick = changeAttr;
            arrow = FindInChild<UISprite>("arrow");
            attr1 = FindInChild<UILabel>("items/reward_0/prop");
            attr2 = FindInChild<UILabel>("items/reward_1/prop");
            attr3 = FindInChild<UILabel>("items/reward_2/prop");
            attr4 = FindInChild<UILabel>("items/reward_3/prop");
            attr5 = FindInChild<UILabel>("items/reward_4/prop");
            attr6 = FindInChild<UILabel>("items/reward_5/prop");

            spendDiam = FindInChild<UILabel>("spend2");

            stoneIcon = FindInChild<UISprite>("spend1/lsicon");
            stoneIcon2 = FindInChild<UISprite>("spendBatch/lsicon");
            // Both stone icons use the common atlas, with the stone item id as the sprite name.
            stoneIcon.atlas = stoneIcon2.atlas = Singleton<AtlasManager>.Instance.GetAtlas(AtlasName.CommonIcon);
            stoneIcon.spriteName = stoneIcon2.spriteName = ((uint)MagicNumDef.STONE_1_ID_100120).ToString();

            spendOne = FindInChild<UILabel>("spend1");
            spendTen = FindInChild<UILabel>("spendBatch");

            // Only the first entry of this price's diam list is shown.
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)SysPriceVoConst.REBORN_4778);
            spendDiam.text = priceVo.diam[0] + string.Empty;

            UpdateSpend();
        }

        /// <summary>
        /// Shows the stone count in the bag as "count/1" for a single draw and as the bare count
        /// for the batch label. Both turn green at one or more stones and red at zero. The parent
        /// calls this on goods updates.
        /// </summary>
        public void UpdateSpend()
        {
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)MagicNumDef.STONE_1_ID_100120);
            spendOne.text = count + "/1";
            spendOne.color = count >= 1 ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
            
            spendTen.text = count.ToString();
            spendTen.color = count >= 1 ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
        }

        /// <summary>
        /// Sets lastTime, so it starts the cooldown for draws, but it is not itself gated by
        /// isAllowOperate.
        /// </summary>
        private void changeAttr(GameObject go)
        {
            lastTime = Time.time;
            Singleton<MarryRingControl>.Instance.sendRefresh();
        }

        /// <summary>
        /// With no stones it opens the item-source view for the stone instead. Otherwise it hands
        /// over to the strength view's AutoStrength, which either starts automatic drawing or opens
        /// the colour choice. It does not update lastTime.
        /// </summary>
        private void drawBatchAttr(GameObject go)
        {
            if (!isAllowOperate())
                return;
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)MagicNumDef.STONE_1_ID_100120);
            if (count <= 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)MagicNumDef.STONE_1_ID_100120);
                return;
            }
            Singleton<MarryRingStrengthView>.Instance.AutoStrength();
        }

        private void drawAttr(GameObject go)
        {

            if (!isAllowOperate())
                return;
           
            lastTime = Time.time;
            // Set before sending so the parent keeps this panel, not the result panel, visible
            // during the spin; OnRotationEnd clears it. The first draw argument is 1 here and 2 in
            // the parent's automatic loop.
            parent.isDrawAction = true;
            Singleton<MarryRingControl>.Instance.sendDraw(1, 0);
        }

        private bool isAllowOperate()
        {
            // Example: lastTime 9.0 and a click at 10.0 gives 1.0 < 1.5, so the click is dropped;
            // a click at 10.6 passes if no spin is running.
            if (Time.time - lastTime < 1.5)
            {
                return false;
            }
            if (isPlaying)
                return false;
            return true;
        }

        /// <summary>
        /// Example: index 2 gives 60 * 2 = 120 degrees, so the target z angle is -(720 + 120) =
        /// -840.
        /// </summary>
        public void turnToIndex(int index)
        {
            isPlaying = true;
            btn_change.isEnabled = false;
            float prefix = 360 / ITEM_NUM;
            float rotation = prefix * index;
            Vector3 rotateTo = new Vector3(0, 0, (TURN_ROTATION + rotation) * -1);
            Hashtable hs;
            // 0.5-second eased tween; OnRotationEnd runs when it finishes.
            iTween.RotateTo(arrow.gameObject, hs = new Hashtable()
            {
					{"time", 0.5f},
					{"rotation", rotateTo},
                    {"oncomplete", new System.Action(OnRotationEnd)},
					{"easeType", iTween.EaseType.easeOutCubic}
			});
            // The same sound id is stopped in OnRotationEnd.
            SoundMgr.Instance.PlayUIAudio("3026");
        }

        private void OnRotationEnd()
        {
            SoundMgr.Instance.Stop("3026");
            // During this extra second the draw panel stays shown with the arrow on the drawn
            // slot. Only afterwards are isPlaying and the change button released.
            vp_Timer.In(1, () =>
            {
                parent.isDrawAction = false;
                // With isDrawAction now false, the parent switches to the result panel whenever a
                // position is set.
                parent.updateView();
                isPlaying = false;
                btn_change.isEnabled = true;
            });

        }
    }
}
