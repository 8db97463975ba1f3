/*
 * Draws the heads-up display for a pet fight. It shows a round timer and, for each side's first
 * pet, an hp bar and label. For up to three pets per side it shows level, icon and quality border,
 * plus a sequence sprite for the second and third pets. BattleView opens it through TryOpen only
 * on pet fight maps. It opens hidden and is shown by updateBattleInfo when TrumpFightMode raises
 * update code 7. While open, Update drives TrumpFightHelpClass each frame and refreshes the timer
 * and hp, and closing destroys that helper.
 */
using System.Collections.Generic;
using com.game.module.battle;
using com.game.module.test;

using UnityEngine;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.module.TrumpFight;
using Com.Game.Module.Trump;
using Com.Game.Module.TrumpFight;
using Assets.Scripts.com.game.module.TrumpFight;
using com.game.manager;
using System;
using com.game.data;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.module.Trump;

namespace com.game.module.TrumpFight
{
    class TrumpFightBattleView : BaseView<TrumpFightBattleView>, BattleViewNode
    {
        UILabel time;
        UILabel hp1;
        UILabel hp2;

        UILabel leftLv1;
        UILabel leftLv2;
        UILabel leftLv3;

        UILabel rightLv1;
        UILabel rightLv2;
        UILabel rightLv3;

        UISprite leftIcon1;
        UISprite leftIcon2;
        UISprite leftIcon3;

        UISprite rightIcon1;
        UISprite rightIcon2;
        UISprite rightIcon3;

        UISprite leftPzk1;
        UISprite leftPzk2;
        UISprite leftPzk3;

        UISprite rightPzk1;
        UISprite rightPzk2;
        UISprite rightPzk3;

        /// <summary>
        /// Per-slot arrays built in Init, so pet i in a side's list maps to index i. Each holds
        /// three entries, item0 to item2.
        /// </summary>
        UILabel[] leftLvs;
        UILabel[] rightLvs;

        UISprite[] leftIcons;
        UISprite[] rightIcons;

        UISprite[] leftPzks;
        UISprite[] rightPzks;

        /// <summary>
        /// Id and owner role of each side's first pet. updateBattleInfo sets them and updateHp uses
        /// them to find that pet on the field.
        /// </summary>
        uint trumpId1;
        uint trumpId2;

        UInt64 trumpRole1;
        UInt64 trumpRole2;

        UISlider slider1;
        UISlider slider2;

        /// <summary>
        /// Only item1 and item2 have a seq sprite, so index i-1 of these two-entry arrays serves
        /// pet i.
        /// </summary>
        UISprite[] leftSeqs;
        UISprite[] rightSeqs;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        protected override void Init()
        {
            time = this.FindInChild<UILabel>("time");

            leftLv1 = this.FindInChild<UILabel>("a0/item0/Level/lv");
            leftLv2 = this.FindInChild<UILabel>("a0/item1/Level/lv");
            leftLv3 = this.FindInChild<UILabel>("a0/item2/Level/lv");

            rightLv1 = this.FindInChild<UILabel>("b0/item0/Level/lv");
            rightLv2 = this.FindInChild<UILabel>("b0/item1/Level/lv");
            rightLv3 = this.FindInChild<UILabel>("b0/item2/Level/lv");

            leftIcon1 = this.FindInChild<UISprite>("a0/item0/trump/icon");
            leftIcon2 = this.FindInChild<UISprite>("a0/item1/trump/icon");
            leftIcon3 = this.FindInChild<UISprite>("a0/item2/trump/icon");

            rightIcon1 = this.FindInChild<UISprite>("b0/item0/trump/icon");
            rightIcon2 = this.FindInChild<UISprite>("b0/item1/trump/icon");
            rightIcon3 = this.FindInChild<UISprite>("b0/item2/trump/icon");

            leftPzk1 = this.FindInChild<UISprite>("a0/item0/trump/pzk");
            leftPzk2 = this.FindInChild<UISprite>("a0/item1/trump/pzk");
            leftPzk3 = this.FindInChild<UISprite>("a0/item2/trump/pzk");

            rightPzk1 = this.FindInChild<UISprite>("b0/item0/trump/pzk");
            rightPzk2 = this.FindInChild<UISprite>("b0/item1/trump/pzk");
            rightPzk3 = this.FindInChild<UISprite>("b0/item2/trump/pzk");

            //hp
            slider1 = this.FindInChild<UISlider>("a0/sld_hp");
            slider2 = this.FindInChild<UISlider>("b0/sld_hp");

            hp1 = this.FindInChild<UILabel>("a0/sld_hp/hp");
            hp2 = this.FindInChild<UILabel>("b0/sld_hp/hp");

            leftLvs = new UILabel[] { leftLv1, leftLv2, leftLv3 };
            rightLvs = new UILabel[] { rightLv1, rightLv2, rightLv3 };

            leftIcons = new UISprite[] { leftIcon1, leftIcon2, leftIcon3 };
            rightIcons = new UISprite[] { rightIcon1, rightIcon2, rightIcon3 };

            leftPzks = new UISprite[] { leftPzk1, leftPzk2, leftPzk3 };
            rightPzks = new UISprite[] { rightPzk1, rightPzk2, rightPzk3 };

            UISprite seq1 = this.FindInChild<UISprite>("a0/item1/trump/seq");
            UISprite seq2 = this.FindInChild<UISprite>("a0/item2/trump/seq");

            leftSeqs = new UISprite[] { seq1, seq2 };

            seq1 = this.FindInChild<UISprite>("b0/item1/trump/seq");
            seq2 = this.FindInChild<UISprite>("b0/item2/trump/seq");
            rightSeqs = new UISprite[] { seq1, seq2 };
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Stays hidden until updateBattleInfo shows it.
            this.gameObject.SetActive(false);
        }


        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Destroys TrumpFightHelpClass, which Update drives each frame while the view is open.
            TrumpFightHelpClass.destroy();
        }

        /// <summary>
        /// On a pet fight map, opens the battle's top view and this view and returns true; on any
        /// other map it returns false and opens nothing.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.isPetFightMap)
            {
                battle.OpenTopView();
                OpenView();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads side 0 into the left column and side 1 into the right. Each side's list needs at
        /// least one pet, because element 0 is read for hp tracking, and at most three, the size of
        /// the slot arrays. Icons come from the system data looked up by pet id, and the border
        /// comes from the pet's quality.
        /// </summary>
        void updateBattleInfo()
        {
            gameObject.SetActive(true);
            PCustomDataType.PPetBattleInfo leftMyInfo = Singleton<TrumpFightMode>.Instance.getPetsByIndex(0);
            List<PCustomDataType.PPetBattlePet> leftList = leftMyInfo.petList;
            trumpId1 = leftList[0].petId;
            trumpRole1 = leftMyInfo.roleId;

            for (int i = 0; i < leftList.Count; i++)
            {
                PCustomDataType.PPetBattlePet pet = leftList[i];
                SysTrumpVo petData = BaseDataMgr.instance.GetDataById<SysTrumpVo>(pet.petId);
                leftLvs[i].text = pet.lvl.ToString();
                leftIcons[i].atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)petData.icon);
                leftIcons[i].spriteName = petData.icon.ToString();
                leftPzks[i].spriteName = TrumpLogic.GetTrumpColorBorder(pet.quality);

                // The first pet has no seq sprite: pet 1 uses index 0 and pet 2 uses index 1.
                // MakePixelPerfect resizes the sprite to its new image.
                if (i > 0)
                {
                    leftSeqs[i - 1].spriteName = Singleton<TrumpFightMode>.Instance.getSeqIcon(pet);
                    leftSeqs[i - 1].MakePixelPerfect();
                }
            }

            PCustomDataType.PPetBattleInfo rightMyInfo = Singleton<TrumpFightMode>.Instance.getPetsByIndex(1);
            List<PCustomDataType.PPetBattlePet> rightList = rightMyInfo.petList;
            trumpId2 = rightList[0].petId;
            trumpRole2 = rightMyInfo.roleId;

            for (int i = 0; i < rightList.Count; i++)
            {
                PCustomDataType.PPetBattlePet pet = rightList[i];
                SysTrumpVo petData = BaseDataMgr.instance.GetDataById<SysTrumpVo>(pet.petId);
                rightLvs[i].text = pet.lvl.ToString();
                rightIcons[i].atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)petData.icon);
                rightIcons[i].spriteName = petData.icon.ToString();
                rightPzks[i].spriteName = TrumpLogic.GetTrumpColorBorder(pet.quality);
                if (i > 0)
                {
                    rightSeqs[i - 1].spriteName = Singleton<TrumpFightMode>.Instance.getSeqIcon(pet);
                    rightSeqs[i - 1].MakePixelPerfect();
                }
            }
        }

        /// <summary>
        /// Each frame advances TrumpFightHelpClass, then redraws the timer and both hp bars.
        /// </summary>
        public override void Update()
        {
            TrumpFightHelpClass.Instance.Update();

            SetLeftTimeValue();
            updateHp();
        }

        /// <summary>
        /// Finds each side's first pet by id and role. If it is not found or has no TrumpVo, that
        /// side's bar and label keep their last values. The bar fills as CurHp / Hp in float, so
        /// 300 of 1200 gives 0.25 and the label 300/1200.
        /// </summary>
        void updateHp()
        {
            PetDisplay pet1 = TrumpFightHelpClass.Instance.findPet(trumpId1, trumpRole1);
            TrumpVo tv = null;
            if (pet1 != null)
            {
                tv = pet1.GetMeVoByType<TrumpVo>();
                if (tv != null)
                {
                    slider1.value = ((float)tv.CurHp) / tv.Hp;
                    hp1.text = tv.CurHp + "/" + tv.Hp;
                }
            }
            PetDisplay pet2 = TrumpFightHelpClass.Instance.findPet(trumpId2, trumpRole2);
            if (pet2 != null)
            {
                tv = pet2.GetMeVoByType<TrumpVo>();
                if (tv != null)
                {
                    slider2.value = ((float)tv.CurHp) / tv.Hp;
                    hp2.text = tv.CurHp + "/" + tv.Hp;
                }
            }
            

        }

        /// <summary>
        /// Formats the round's remaining seconds as mm:ss with zero padding, so 125 gives 02:05. A
        /// negative value shows 00:00, and 6000 seconds or more gives three minute digits.
        /// </summary>
        void SetLeftTimeValue()
        {
            int timer = Singleton<TrumpFightMode>.Instance.getRoundLeftTime();
            if (timer < 0)
                timer = 0;
            int m_value = timer / 60;
            string m_string = (m_value < 10) ? ("0" + m_value) : (m_value + string.Empty);
            int s_value = timer % 60;
            string s_string = (s_value < 10) ? ("0" + s_value) : (s_value + string.Empty);
            this.time.text = m_string + ":" + s_string;
        }

        /// <summary>
        /// Subscribed here and removed in CancelUpdateHandler. The two must stay paired so a closed
        /// view stops receiving updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpFightMode>.Instance.dataUpdated += dataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpFightMode>.Instance.dataUpdated -= dataUpdated;
        }

        /// <summary>
        /// Only code 7 refreshes the battle info and shows the view; all other codes are ignored.
        /// </summary>
        void dataUpdated(object sender, int code)
        {
            if (code != 7)
            {
                return;
            }
            else
            {
                updateBattleInfo();
            }
        }


    }
}
