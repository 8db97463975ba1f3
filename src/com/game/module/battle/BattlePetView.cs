/*
 * Shows the battle bar for two pet groups of two slots each and lets the player switch which group
 * fights. Init builds a 2x2 grid of BattlePetItemView from children named groupN/itemM. After a
 * switch request, LingBaoGroupMode reports code 9001 and UpdateGroup rebinds every slot from
 * PetGroup, marks the active group and hides empty ones. OnChangeSelect checks a click and sends
 * the switch request under a 30-second cooldown. The Update labels count down from the same
 * timestamp. Per-pet HP and death updates reach the matching slot through GetPetById.
 */
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using Com.Game;
using Com.Game.Module.Trump;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.u3d.bases.display.character;

namespace com.game.module.battle
{
    public class BattlePetView : SimpleView
    {
        private UISprite[] chuzhanArr;
        private UILabel[] qiehuanLab;

        /// <summary>
        /// Indexed [group-1][slot-1]; the fixed 2x2 layout caps each group at two pets.
        /// </summary>
        public List<List<BattlePetItemView>> ItemList = new List<List<BattlePetItemView>>();

        public List<BattlePetItemView> currSelectGroup;

        /// <summary>
        /// True for a group whose slots are all null; recomputed in UpdateGroup. An empty group
        /// cannot be selected, and its panel is hidden.
        /// </summary>
        public bool[] IsNullGroup = new bool[2];

        public const float ChangeCD = 30;

        /// <summary>
        /// Starting at -30 makes the first switch pass the cooldown check as soon as the clock is
        /// above zero.
        /// </summary>
        public float lastChangeTime = -30;


        protected override void Init()
        {
            UISprite sprite1 = FindInChild<UISprite>("group1/chuzhan");
            UISprite sprite2 = FindInChild<UISprite>("group2/chuzhan");
            chuzhanArr = new UISprite[] { sprite1, sprite2 };

            UILabel lab1 = FindInChild<UILabel>("group1/lab_qiehuan");
            UILabel lab2 = FindInChild<UILabel>("group2/lab_qiehuan");
            qiehuanLab = new UILabel[] { lab1, lab2 };

            // Groups are 1-based here, matching the ids sent to the server and stored in
            // currGroup.
            FindInChild<UIWidgetContainer>("group1/bg").onClick = go => this.OnChangeSelect(1);
            FindInChild<UIWidgetContainer>("group2/bg").onClick = go => this.OnChangeSelect(2);


            for (int i = 1; i <= 2; i++)
            {
                ItemList.Add(new List<BattlePetItemView>());
                for (int j = 1; j <= 2; j++)
                {
                    GameObject go = FindChild("group" + i + "/item" + j);
                    BattlePetItemView view = new BattlePetItemView();
                    view.buildView(go);
                    ItemList[i - 1].Add(view);
                }

            }
        }

        protected override void OnRegiest()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += OnDataUpdated;
        }

        protected override void OnRemove()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= OnDataUpdated;
        }

        private void OnDataUpdated(object sender, int code)
        {
            if (code == 9001)
            {
                UpdateGroup();
            }
        }

        /// <summary>
        /// 1-based active group, -1 until the first UpdateGroup. It changes only when the model
        /// reports a new group, not when a switch is requested.
        /// </summary>
        public int currGroup = -1;

        /// <summary>
        /// Checks run in order: same group, empty group, changed body, all pets dead on a map
        /// without pet revive, cooldown. Only the last path sends a request.
        /// </summary>
        public void OnChangeSelect(int group)
        {

            if (currGroup != group)
            {
                //检查是否在编队有宠物
                if (IsNullGroup[group - 1])
                {
                    return;
                }
                if (MeVo.instance.ChangedBody)
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_100"), MessageManager.ShowType.NORMAL);
                    return;
                }
                //检查是否是复活地图

                SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
                if (IsGroupDead(group) && mapVo.pet_revive == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("BattlePetView_200"), MessageManager.ShowType.NORMAL);
                    return;
                }
                float now = Time.realtimeSinceStartup;
                float dis = now - lastChangeTime;
                // Example: last switch at 100 s and now 112 s gives dis 12, so the message shows
                // 18 followed by the BattlePetView_300 text.
                if (dis > ChangeCD)
                {
                    Singleton<LingBaoGroupControl>.Instance.SendChangeFightPetGroup(group);
                    lastChangeTime = now;
                }
                else
                {
                    MessageManager.Show((int)(ChangeCD - dis) + LanguageManager.GetWord("BattlePetView_300"), MessageManager.ShowType.NORMAL);
                }

            }
        }


        private bool IsGroupDead(int group)
        {
            // Also true for an empty group, because the loop never clears isDead.
            List<TrumpVo> trumpVos = Singleton<LingBaoGroupMode>.Instance.PetGroup[group-1];
            bool isDead = true;
            foreach (TrumpVo vo in trumpVos)
            {
                isDead = isDead && (vo == null || vo.CurHp == 0);
            }
            return isDead;
        }

        public void UpdateGroup(bool now = false)
        {
            int choose = Singleton<LingBaoGroupMode>.Instance.nowPetGroup;
            
            // Skips redundant rebuilds unless now forces one.
            if (!now && currGroup == choose)
            {
                return;
            }
            if (!view)
            {
                return;
            }
            currGroup = choose;
            // Clearing every slot first leaves the slots of groups missing from PetGroup empty and
            // deselected.
            ClearPetList();
            // 获取灵宝数据
            List<List<TrumpVo>> groups = Singleton<LingBaoGroupMode>.Instance.PetGroup;
            for (int i = 0; i < chuzhanArr.Length; i++)
            {
                UISprite chuzhan = chuzhanArr[i];
                NGUITools.SetActive(chuzhan, false);
                IsNullGroup[i] = true;
                UILabel lab = qiehuanLab[i];
                if (groups.Count > i)
                {
                    List<TrumpVo> groupVo = groups[i];
                    bool isNull = true;
                    // Assumes at most two pets per group, since ItemList holds two slots per
                    // group.
                    for (int j = 0; j < groupVo.Count; j++)
                    {
                        BattlePetItemView itemView = ItemList[i][j];
                        TrumpVo vo = groupVo[j];
                        // isNull stays true only while every pet seen so far is null.
                        isNull = (vo == null && isNull);
                        itemView.setInfo(vo);
                        if (i == currGroup - 1)
                        {
                            itemView.select = true;
                        }
                        else
                        {
                            itemView.select = false;
                        }
                    }
                    IsNullGroup[i] = isNull;
                }

                NGUITools.SetActive(lab, !IsNullGroup[i]);

                FindChild("group" + (i + 1)).SetActive(!IsNullGroup[i]);
            }
            // Requires nowPetGroup to be 1 or 2; the active group shows its chuzhan marker and
            // hides its own switch label.
            NGUITools.SetActive(chuzhanArr[currGroup - 1], true);
            NGUITools.SetActive(qiehuanLab[currGroup - 1], false);

            // Resetting the timer makes the next Update refresh the switch labels at once.
            lastUpdateTime = 0;
        }


        private float lastUpdateTime = 0;

        public void Update()
        {
            float now = Time.realtimeSinceStartup;
            float dis = now - lastChangeTime;
            // Labels refresh at most once per second.
            if ((now - lastUpdateTime) > 1)
            {
                for (int i = 0; i < qiehuanLab.Length; i++)
                {
                    UILabel lab = qiehuanLab[i];
                    if (lab.gameObject.activeSelf)
                    {
                        if (dis >= ChangeCD)
                        {
                            lab.text = LanguageManager.GetWord("BattlePetView_400");
                        }
                        else
                        {
                            // Example: 12.6 s since the last switch shows 17 followed by the
                            // BattlePetView_500 text.
                            lab.text = (int)(ChangeCD - dis) + LanguageManager.GetWord("BattlePetView_500");
                        }
                    }
                }

                lastUpdateTime = now;
            }

        }

        public void UpdateHP()
        {
            List<PetDisplay> petDisplay = AppMap.Instance.me.PetList;
            for (int i = 0; i < petDisplay.Count; i++)
            {
                PetDisplay display = petDisplay[i];
                TrumpVo vo = display.GetMeVoByType<TrumpVo>();
                // Pets with no matching slot are skipped.
                BattlePetItemView itemView = GetPetById((uint)vo.Id);
                if (itemView != null)
                {
                    itemView.UpdateHp(vo);
                }
            }
        }

        /// <summary>
        /// 显示亡骸
        /// </summary>
        public void ShowPetDead(uint id, int count)
        {
            BattlePetItemView view = GetPetById(id);
            if (view != null)
            {
                view.ShowPetDead(count);
            }
        }

        /// <summary>
        /// 隐藏亡骸
        /// </summary>
        public void HidePetDead(uint id)
        {
            BattlePetItemView view = GetPetById(id);
            if (view != null)
            {
                view.HidePetDead();
            }
        }

        /// <summary>
        /// 更新亡骸倒计时
        /// </summary>
        public void UpdatePetRelive(uint id, float percent, int count)
        {
            BattlePetItemView view = GetPetById(id);
            if (view != null)
            {
                view.UpdatePetRelive(percent, count);
            }
        }



        private BattlePetItemView GetPetById(uint id)
        {
            foreach (List<BattlePetItemView> group in ItemList)
            {
                foreach (BattlePetItemView view in group)
                {
                    // Returns the first slot holding that pet id, searching group 1 before group
                    // 2.
                    if (view.vo != null && (uint)view.vo.Id == id)
                    {
                        return view;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 清空当前列表
        /// </summary>
        private void ClearPetList()
        {
            foreach (List<BattlePetItemView> group in ItemList)
            {
                foreach (BattlePetItemView view in group)
                {
                    view.setInfo(null);
                }
            }
        }

    }


}
