/*
 * Shows one reward option row inside the tower-details popup, for one star entry of a tower. Init
 * must run before SetData: it caches the star sprites and labels, and its start button sends
 * StartWorking with the tower's resId and the entry's type. SetData looks up the domain config by
 * resId and type and lights one star sprite per star. It draws the experience reward and each
 * goods reward through the mode's ParseAward, which is scaled by tower level and star. It shows
 * the description only when this reward would pass the current level's exp and a next level
 * exists. It also shows the entry's time, looked up by star count.
 */
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using com.game.cmd;
using com.game.data;
using com.game.utils;

namespace com.game.module.ResourceDomain
{
    class ResourceTowerRewardItem : MonoBehaviour
    {
        private SysResourceDomainVo sysVo;
        private PResource data;
        private PResourceStar starData;

        private UILabel txtExp;
        private UILabel txtDesc;
        private UILabel txtTime;
        private UILabel txt;
        private Button btnStart;

        private UISprite[] stars;

        public ResourceTowerRewardItem() { }

        public void Init()
        {
            stars = new UISprite[NGUITools.FindChild(gameObject, "stars").transform.childCount];
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = NGUITools.FindChild(gameObject, "stars").transform.GetChild(i).GetComponent<UISprite>();
            }
            txtExp = NGUITools.FindInChild<UILabel>(gameObject, "rewards/1/txt");
            btnStart = NGUITools.FindInChild<Button>(gameObject, "btn");
            txtTime = NGUITools.FindInChild<UILabel>(gameObject, "time");
            txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
            txt = NGUITools.FindInChild<UILabel>(gameObject, "txt");
            btnStart.onClick = (e) =>
            {
                // data and starData are read when the button is clicked, so the button acts on
                // whatever SetData stored last.
                Singleton<ResourceDomainControl>.Instance.StartWorking(data.resId, starData.type);
            };
        }

        public void SetData(PResource _data, PResourceStar _starData)
        {
            this.data = _data;
            this.starData = _starData;
            sysVo = BaseDataMgr.instance.GetResourceDomainVo(data.resId, starData.type);

            for (int i = 0; i < stars.Length; i++)
            {
                // Star sprites below the star count are lit; for example, 2 stars over 5 sprites
                // gives star02, star02, star01, star01, star01.
                stars[i].spriteName = i < starData.star ? "star02" : "star01";
            }
            uint[] awardArr = ParseAward(sysVo.build_exp);
            // The experience gained is the product of the parsed array's last two values, for
            // example [..., 10, 3] gives 30; GetAwardStr shows the same pair as "10×3".
            uint addExp = awardArr[awardArr.Length - 2] * awardArr[awardArr.Length - 1];
            txtExp.text = GetAwardStr(awardArr);
            txt.color = Singleton<ResourceDomainMode>.Instance.GetColorByStar(starData.star);
            for (int i = 0; i < sysVo.goods_reward.Length; i++)
            {
                uint[] goods = sysVo.goods_reward[i];
                // Goods reward i goes into child "rewards/(2+i)", because "rewards/1" holds the
                // experience; the prefab needs one such child for each goods entry.
                GameObject rewards = NGUITools.FindChild(gameObject, "rewards/" + (2 + i));
                UILabel txtReward = NGUITools.FindInChild<UILabel>(rewards, "txt");
                UISprite icon = NGUITools.FindInChild<UISprite>(rewards, "icon");
                awardArr = ParseAward(goods);
                txtReward.text = GetAwardStr(awardArr);
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas(AtlasName.CommonIcon.ToString());
                // The first parsed value is used as the goods id to look up the icon.
                icon.spriteName = BaseDataMgr.instance.getGoodsVo(awardArr[0]).icon.ToString();
                icon.SetDimensions(40, 40);
            }
            SysResourceDomainLvlVo rm = BaseDataMgr.instance.GetDataById<SysResourceDomainLvlVo>(data.lvl);
            // The description is shown only if the current exp plus this reward exceeds the level
            // threshold and a next level exists; for example, threshold 100, exp 80 and addExp 30
            // give 110 > 100.
            NGUITools.SetActive(txtDesc, rm.exp < (this.data.exp + addExp) && BaseDataMgr.instance.GetDataById<SysResourceDomainLvlVo>((uint)(this.data.lvl + 1)) != null);
            
            SysResourceDomainRefreshVo rehvo = BaseDataMgr.instance.GetDataById<SysResourceDomainRefreshVo>(starData.star);
            txtTime.text = LanguageManager.GetWord("ResourceTowerRewardItem_100") + TimeUtil.GetTimeHhmm2(rehvo.cost_time);
        }

        /// <summary>
        /// 解析获得奖励的配置字符串(获得的奖励配置)
        /// </summary>
        private uint[] ParseAward(uint[] a)
        {
            return Singleton<ResourceDomainMode>.Instance.ParseAward(a, data.lvl, starData.star);
        }
        /// <summary>
        /// 拼接字符串
        /// </summary>
        private string GetAwardStr(uint[] a)
        {
            // At least two values are needed to form the count pair; anything shorter shows
            // nothing.
            if (a.Length < 2)
            {
                return string.Empty;
            }
            return string.Format("{0}×{1}", a[a.Length - 2], a[a.Length - 1]);
        }
    }
}
