/*
 * One progress reward tier row: shows the item, its count and the number of tasks it needs. The
 * status setter decides graying, the glow effect and clickability. A click claims the tier through
 * LoveMissionControl.ReqGetReward.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.utils;

namespace com.game.module.Baby
{
    public class LoveMissionRewardItem : MonoBehaviour
    {
        public uint needFinishNum;
        /// <summary>
        /// Starts as hadGet, so setting hadGet first leaves the visuals as they are, because the
        /// setter returns early on equal values.
        /// </summary>
        private StatusReward _status = StatusReward.hadGet;
        private ItemContainer goodsItem;
        private UILabel lab_desc;
        void Awake()
        {
            goodsItem = NGUITools.FindChild(gameObject, "item").AddMissingComponent<ItemContainer>().initContainer();
            lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_num");
        }

        /// <summary>
        /// parms is an add_reward row: [threshold, item id, count]. Awake must have run first so
        /// that goodsItem and lab_desc exist.
        /// </summary>
        public void SetInfo(uint[] parms)
        {
            needFinishNum = parms[0];
            uint mId = parms[1];
            uint count = parms[2];
            goodsItem.setGoods(mId, 0, true);
            goodsItem.setItemCount(count, true);
            goodsItem.updateGoodsSprite();
            lab_desc.text = LanguageManager.GetWord("LoveMissionRewardItem_200") + needFinishNum + LanguageManager.GetWord("LoveMissionRewardItem_100");
        }

        public StatusReward status
        {
            set
            {
                if (_status == value)
                {
                    return;
                }
                _status = value;

                SetRewardEffect(goodsItem);
            }
            get
            {
                return _status;
            }
        }

        void SetRewardEffect(ItemContainer ic)
        {
            if (ic == null)
            {
                return;
            }
            // Only Get shows the effect and accepts clicks. canNotGet grays the icon and effect
            // background. hadGet is neither grayed nor glowing.
            bool showEffect = _status == StatusReward.Get;
            if (ic.spriteIcon != null)
            {

                ic.spriteIcon.IsGray = StatusReward.canNotGet == _status;
                if (ic.spriteEffectBackground != null)
                {
                    ic.spriteEffectBackground.IsGray = ic.spriteIcon.IsGray;
                }
            }

            GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else if (showEffect)
            {
                string effUrl = UrlUtils.GetUIEffectUrl("30054");

                AssetManager.Instance.LoadAsset<GameObject>(effUrl, (effectPrefab) =>
                {
                    // Checks for r_effect again when the load finishes, so an overlapping load
                    // does not attach a second copy.
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }
                    else if (effectPrefab != null)
                    {
                        eff = GameObject.Instantiate(effectPrefab) as GameObject;
                        com.game.module.effect.CommonEffectControler.DoGameObject(eff, effUrl);

                        eff.SetActive(false);
                        Vector3 scale = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                }, null, true, true, true);
            }
            if (showEffect)
            {
                ic.onClick = OnClickReward;
            }
            else
            {
                ic.onClick = null;
            }
        }



        private void OnClickReward(GameObject obj)
        {
            // The threshold, cast to byte, is sent as the progress id.
            Singleton<LoveMissionControl>.Instance.ReqGetReward((byte)needFinishNum);
        }
    }
}
