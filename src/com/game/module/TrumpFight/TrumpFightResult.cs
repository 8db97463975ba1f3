/*
 * Fills the post-battle result panel from a PetBattleBattleResultMsg_105_9. OpenView stores the
 * message, and HandleAfterOpenView later draws entry 0 of its list on the item1 side and entry 1
 * on the item2 side. Each side gets a head, name, result and score sprites, three pet slots and a
 * summed HP bar. displayReward separately finds the entry whose roleId matches the local player
 * and shows its first reward. Init must run first, since it caches every widget and builds the
 * three-slot lists that the drawing loops index.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using Assets.Scripts.com.game.module.TrumpFight;
using Com.Game.Module.Trump;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.manager;
using com.game.module.test;
using com.game.module.main;
using com.game.module.map;
using com.game.data;
using com.game.module.effect;
using com.game.module.RoleReborn;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;

namespace Com.Game.Module.TrumpFight
{
    /**卡牌对战结果面板*/
    class TrumpFightResult : BaseView<TrumpFightResult>
    {
        //自己的信息
        private HeadSpriteIcon head1;
        private UILabel name1;
        private UISprite result1;
        private UISprite score1;
        /// <summary>
        /// Parallel lists filled in Init, where index 0..2 maps to the children trump1..trump3 of
        /// item1; the same index addresses the pet container, its HP slider and its HP label.
        /// </summary>
        private List<TrumpContainer> trumps1 = new List<TrumpContainer>();
        private List<UISlider> hps1 = new List<UISlider>();
        private List<UILabel> hpLabel1 = new List<UILabel>();
        //对手的信息
        private HeadSpriteIcon head2;
        private UILabel name2;
        private UISprite result2;
        private UISprite score2;
        /// <summary>
        /// Same three-slot layout as trumps1, for the children of item2.
        /// </summary>
        private List<TrumpContainer> trumps2 = new List<TrumpContainer>();
        private List<UISlider> hps2 = new List<UISlider>();
        private List<UILabel> hpLabel2 = new List<UILabel>();

        /// <summary>
        /// Message stored by OpenView and read by HandleAfterOpenView and displayReward.
        /// </summary>
        private PetBattleBattleResultMsg_105_9 result;

        /// <summary>
        /// Bars and labels for the summed HP of all pets on each side, separate from the per-pet
        /// bars.
        /// </summary>
        private UISlider hp1;
        private UISlider hp2;
        private UILabel totalHpLabel1;
        private UILabel totalHpLabel2;

        private UILabel rewardLabel;
        private ItemContainer reward;

        public override string url
        {
            get { return "UI/TrumpFight/TrumpFightResult.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to MapMode rather than to TrumpFightMode; CancelUpdateHandler removes the
            // same handler.
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                // Update code 40010 from MapMode closes this panel; other codes are ignored.
                case 40010:
                    this.CloseView();
                    break;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_exit").onClick = OnCloseClick;

            head1 = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("item1/head/RoleAvatarImg"));
            head2 = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("item2/head/RoleAvatarImg"));
            name1 = FindInChild<UILabel>("item1/head/name");
            name2 = FindInChild<UILabel>("item2/head/name");
            result1 = FindInChild<UISprite>("item1/result");
            result2 = FindInChild<UISprite>("item2/result");
            score1 = FindInChild<UISprite>("item1/score/score");
            score2 = FindInChild<UISprite>("item2/score/score");

            hp1 = FindInChild<UISlider>("item1/sld_hp");
            hp2 = FindInChild<UISlider>("item2/sld_hp");
            totalHpLabel1 = FindInChild<UILabel>("item1/sld_hp/hp");
            totalHpLabel2 = FindInChild<UILabel>("item2/sld_hp/hp");

            // Children trump1..trump3 become list indexes 0..2, and each head object is set up as
            // a TrumpContainer with initContainer(0.5f).
            for (int i = 1; i <= 3; i++)
            {
                GameObject go = FindChild("item1/trump" + i);
                TrumpContainer tc = NGUITools.AddMissingComponent<TrumpContainer>(NGUITools.FindChild(go, "head")).initContainer(0.5f);
                trumps1.Add(tc);
                hps1.Add(NGUITools.FindInChild<UISlider>(go, "sld_hp"));
                hpLabel1.Add(NGUITools.FindInChild<UILabel>(go, "sld_hp/hp"));
            }

            for (int i = 1; i <= 3; i++)
            {
                GameObject go = FindChild("item2/trump" + i);
                TrumpContainer tc = NGUITools.AddMissingComponent<TrumpContainer>(NGUITools.FindChild(go, "head")).initContainer(0.5f);
                trumps2.Add(tc);
                hps2.Add(NGUITools.FindInChild<UISlider>(go, "sld_hp"));
                hpLabel2.Add(NGUITools.FindInChild<UILabel>(go, "sld_hp/hp"));
            }

            // The single reward slot, which displayReward either fills or hides.
            reward = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            rewardLabel = FindInChild<UILabel>("label");
        }

        public void OpenView(PetBattleBattleResultMsg_105_9 result)
        {
            base.OpenView();
            // HandleAfterOpenView and displayReward read this field, so it has to be assigned
            // before that handler runs.
            this.result = result;
        }

        /// <summary>
        /// 只在双方平局和自己输了是显示失败的图片
        /// </summary>
        private string getResultTitleIcon(PCustomDataType.PPetBattleResult p)
        {
            // Result 2 gives "pingju" whatever the roleId. Otherwise "sb" is returned when result
            // 0 belongs to the local player, or when result 1 belongs to another role. Every other
            // case, such as result 0 for another role, falls through to "tiaozhanchenggong".
            if (p.result == 2)
            {
                return "pingju";
            }
            else
            {
                if (p.result == 0 &&
                    p.roleId == MeVo.instance.Id)
                {
                    return "sb";
                }
                else if (p.result == 1 &&
                    p.roleId != MeVo.instance.Id)
                {
                    return "sb";
                }
            }
            return "tiaozhanchenggong";
        }

        private string getResultIcon(byte result)
        {
            // Result 0 maps to "cw_zmL", 1 maps to "cw_zmW", and any other value maps to "cw_zmD".
            if (result == 0)
            {
                return "cw_zmL";
            }
            else if (result == 1)
            {
                return "cw_zmW";
            }
            else
            {
                return "cw_zmD";
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            // The quit request goes to CopyMode before the view closes.
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
            this.CloseView();
        }

        private string getScoreIcon(int score)
        {
            // The sprite name is the prefix plus the number; for example, point 2 gives "cw_sz2".
            return "cw_sz" + score;
        }

        private void displayReward()
        {
            PCustomDataType.PPetBattleResult myResult = null;
            // Scans the list for the local player's entry by roleId and stops at the first match.
            foreach (PCustomDataType.PPetBattleResult p in result.list)
            {
                if (p.roleId == MeVo.instance.Id)
                {
                    myResult = p;
                    break;
                }
            }
            // Only the first reward pair is shown, with key used as the item id and val as the
            // count. A missing, empty or zero-count reward shows the TrumpFightResult_100 text and
            // hides the slot instead.
            if (myResult.reward != null
                && myResult.reward.Count > 0
                && myResult.reward[0].val > 0)
            {
                reward.setGoods(myResult.reward[0].key, 0, true);
                reward.updateGoodsSprite();
                reward.setItemCount(myResult.reward[0].val);
            }
            else
            {
                rewardLabel.text = LanguageManager.GetWord("TrumpFightResult_100");
                reward.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Running sums over the pets drawn for one side; they are reset before the second side
            // is drawn.
            ulong maxTotalHp = 0;
            ulong totalHp = 0;
            // Entry 0 fills the item1 widgets without checking which player it belongs to.
            PCustomDataType.PPetBattleResult p = result.list[0];

            displayReward();

            head1.SetInfo(
                p.roleId,
                p.job,
                p.customIcon);
            name1.text = p.name;
            result1.spriteName = getResultIcon(p.result);
            result1.MakePixelPerfect();
            score1.spriteName = getScoreIcon(p.point);
            score1.MakePixelPerfect();

            // Pets are looked up per role. Slot i is filled from pets[i] when that element exists;
            // otherwise it uses the match pet id at that index and shows zero HP.
            List<TrumpVo> pets = TrumpFightHelpClass.Instance.findTrumps(p.roleId);
            for (int i = 0; i < trumps1.Count; i++)
            {
                TrumpVo pet = null;
                if (pets != null && pets.Count > i)
                {
                    pet = pets[i];
                    trumps1[i].setTrumpVO(pets[i]);
                    // The percent is truncated, then raised to 1 when the pet still has HP, so a
                    // living pet never reads 0%. For example, CurHp 3 of Hp 1000 gives 0.003,
                    // which truncates to 0 and is shown as 3(1%).
                    float progress = 1.0f * pet.CurHp / pet.Hp;
                    hps1[i].value = progress;
                    int per = (int)(progress * 100);
                    if (per == 0 && pet.CurHp > 0)
                    {
                        per = 1;
                    }
                    hpLabel1[i].text = pet.CurHp + "(" + per + "%)";

                    // Only pets present in pets count toward the totals; placeholder slots add
                    // nothing.
                    maxTotalHp += pet.Hp;
                    totalHp += pet.CurHp;
                }
                else
                {
                    // With no pet data for this slot, the icon comes from TrumpFightMode by role
                    // and slot index.
                    uint petId = Singleton<TrumpFightMode>.Instance.getMatchPetId(p.roleId, i);
                    trumps1[i].setTrumpId(petId);
                    hps1[i].value = 0;
                    hpLabel1[i].text = 0 + "(" + 0 + "%)";
                }
            }

            // Avoids dividing by zero when no pets were found. totalHp is then also 0, so the bar
            // and label show 0(0%).
            if (maxTotalHp == 0)
            {
                maxTotalHp = 1;
            }

            // The total bar uses the same truncate-then-raise-to-1 rule as the per-pet labels; for
            // example, 450 of 600 gives 0.75 and the label 450(75%).
            float t1 = 1.0f * totalHp / maxTotalHp;
            hp1.value = t1;
            int per1 = (int)(t1 * 100);
            if (per1 == 0 && totalHp > 0)
            {
                per1 = 1;
            }
            totalHpLabel1.text = totalHp + "(" + per1 + "%)";

            // The second entry fills the item2 widgets, repeating the same steps used for entry 0.
            p = result.list[1];
            head2.SetInfo(
                p.roleId,
                p.job,
                p.customIcon);
            name2.text = p.name;
            result2.spriteName = getResultIcon(p.result);
            result2.MakePixelPerfect();
            score2.spriteName = getScoreIcon(p.point);
            score2.MakePixelPerfect();

            pets = TrumpFightHelpClass.Instance.findTrumps(p.roleId);
            // The sums are cleared so the second side's bar counts only its own pets.
            totalHp = maxTotalHp = 0;
            for (int i = 0; i < trumps2.Count; i++)
            {
                TrumpVo pet = null;
                if (pets != null && pets.Count > i)
                {
                    pet = pets[i];
                    trumps2[i].setTrumpVO(pets[i]);
                    float progress = 1.0f * pet.CurHp / pet.Hp;
                    hps2[i].value = progress;
                    int per = (int)(progress * 100);
                    if (per == 0 && pet.CurHp > 0)
                    {
                        per = 1;
                    }
                    hpLabel2[i].text = pet.CurHp + "(" + per + "%)";

                    maxTotalHp += pet.Hp;
                    totalHp += pet.CurHp;
                }
                else
                {
                    uint petId = Singleton<TrumpFightMode>.Instance.getMatchPetId(p.roleId, i);
                    trumps2[i].setTrumpId(petId);
                    hps2[i].value = 0;
                    hpLabel2[i].text = 0 + "(" + 0 + "%)";
                }
            }

            if (maxTotalHp == 0)
            {
                maxTotalHp = 1;
            }

            t1 = 1.0f * totalHp / maxTotalHp;
            hp2.value = t1;
            per1 = (int)(t1 * 100);
            if (per1 == 0 && totalHp > 0)
            {
                per1 = 1;
            }
            totalHpLabel2.text = totalHp + "(" + per1 + "%)";

            //最后只保留一个标题
            UISprite title = FindInChild<UISprite>("result");
            // The title is chosen from entry 1, the current value of p, and the local player's id
            // decides the "sb" cases.
            string spriteName = getResultTitleIcon(p);
            title.spriteName = spriteName;
            Vector3 v = title.gameObject.transform.localPosition;
            // The "tiaozhanchenggong" sprite is placed at y 172 and every other title at y 184,
            // keeping x and z. MakePixelPerfect then resizes the sprite to its new image.
            if (spriteName == "tiaozhanchenggong")
            {
                title.gameObject.transform.localPosition = new Vector3(v.x, 172, v.z);
            }
            else
            {
                title.gameObject.transform.localPosition = new Vector3(v.x, 184, v.z);
            }
            title.MakePixelPerfect();
        }
    }
}
