/*
 * Shows a damage breakdown of one player against their pets, with four bars per side. The totals
 * live in the static DamageVos array of six CacheDamageVo slots, which is created on first access
 * and zeroed by ClearCacheDamage. Slots 0 to 2 feed the own-side toggle, and slots 3 and 4 feed
 * the enemy toggle. OpenView records whether this is the player's own side and which callback to
 * run on close.
 */
using System;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.DamageInfo {
    class DamageInfoView : BaseView<DamageInfoView> {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DamageInfoView()
        {
            
        }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override string url { get { return "UI/DamageInfo/DamageInfoView.assetbundle"; } }

        public override bool isDestroy
        {
            get { return true; }
        }



        private UILabel lTitle;
        private UILabel rTitle;
        private UIToggle myToggle;
        private UIToggle enemyToggle;
        private GameObject[] lList;
        private GameObject[] rList;


        protected override void Init() {
            // Bar i on each side is the child named i under list. UpdateValue fills the bars in
            // the order normal, fire, thunder, ice.
            lList = new GameObject[4];
            rList = new GameObject[4];
            for(int i = 0; i < 4; i++) {
                lList[i] = FindChild("Left/list/" + i);
                rList[i] = FindChild("Right/list/" + i);
            }
            lTitle = NGUITools.FindInChild<UILabel>(this.gameObject, "Left/title");
            rTitle = NGUITools.FindInChild<UILabel>(this.gameObject, "Right/title");
            NGUITools.FindInChild<Button>(this.gameObject, "btn_close").onClick = delegate (GameObject obj) {
                CloseView();
            };
            myToggle = NGUITools.FindInChild<UIToggle>(this.gameObject, "function/my");
            enemyToggle = NGUITools.FindInChild<UIToggle>(this.gameObject, "function/enemy");
            myToggle.onStateChange = enemyToggle.onStateChange = OnStateChange;
        }
        void OnStateChange(bool state) {
            // Only the toggle being switched on redraws the panel. The call for the toggle
            // switching off is ignored.
            if (!state) return;
            if (UIToggle.current == myToggle) {
                UpdateValue(DamageVos[0], DamageVos[1],DamageVos[2]);
            }
            else {
                // The enemy side has a single pet in slot 4, so no second pet is passed.
                UpdateValue(DamageVos[3], DamageVos[4],null);
            }
        }

        protected override void HandleAfterOpenView() {
            if(isMy) {
                enemyToggle.SetActive(false);
            }
        }
        protected override void HandleBeforeCloseView() {
            if(callBack != null) {
                callBack();
            }
        }
        private void UpdateValue(CacheDamageVo player, CacheDamageVo pet,CacheDamageVo pet2) {
            double playerDamage = player.DamageAll;
            double petDamage = 0;
            if(pet != null) {
                // The pet slot is copied into a new object, so adding the second pet's damage
                // leaves the cached slot in DamageVos unchanged.
                var cachedPet = pet;
                pet = new CacheDamageVo();
                pet.Id = cachedPet.Id;
                pet.Name = cachedPet.Name;
                pet.DamageNormal = cachedPet.DamageNormal;
                pet.DamageFire = cachedPet.DamageFire;
                pet.DamageIce = cachedPet.DamageIce;
                pet.DamageThunder = cachedPet.DamageThunder;
                pet.DamageReal = cachedPet.DamageReal;
                if(pet2 != null) pet.AddValue(pet2);
                petDamage = pet.DamageAll;
            }
            // Every percentage is a share of player and pet damage combined. Example: player 300
            // and pet 100 give a total of 400. The titles then show 75% and 25%, and a player fire
            // value of 150 fills its bar to 0.375.
            double totalDamage = playerDamage + petDamage;
            // A zero total is replaced by 1 so the divisions below stay finite, and every bar then
            // shows 0.
            if(totalDamage <= 0) totalDamage = 1;
            lTitle.text = player.Name + " (" + Math.Round((playerDamage * 100) / totalDamage) + "%)";
            if(pet != null && pet.IsBeUse) {
                rTitle.text = LanguageManager.GetWord("DamageInfoView_400") + Math.Round((petDamage * 100) / totalDamage) + "%)";
            }
            else {
                rTitle.text = LanguageManager.GetWord("DamageInfoView_200") + string.Format("[ff0000]{0}[-]", LanguageManager.GetWord("DamageInfoView_300")) + "）";
            }
            UpdateValue(lList[0], player.DamageNormal, totalDamage);
            // Without a pet, all right-side bars are filled with 0.
            UpdateValue(rList[0], pet == null ? 0 : pet.DamageNormal, totalDamage);

            UpdateValue(lList[1], player.DamageFire, totalDamage);
            UpdateValue(rList[1], pet == null ? 0 : pet.DamageFire, totalDamage);

            UpdateValue(lList[2], player.DamageThunder, totalDamage);
            UpdateValue(rList[2], pet == null ? 0 : pet.DamageThunder, totalDamage);

            UpdateValue(lList[3], player.DamageIce, totalDamage);
            UpdateValue(rList[3], pet == null ? 0 : pet.DamageIce, totalDamage);
        }
        private void UpdateValue(GameObject bar, double value, double max) {
            // value / max is the bar's fill fraction. The label shows the rounded value and
            // percentage, or just "0" for a zero value.
            float per = (float)(value / max);
            ((UIProgressBar)bar.GetComponent<UISlider>()).value = per;
            NGUITools.FindInChild<UILabel>(bar, "value").text = value == 0 ? "0" : (Math.Round(value) + " (" + Math.Round((per * 100)) + "%)");
        }
        private bool isMy;
        private Callback callBack;
        public void OpenView(bool isMy,Callback callBack=null) {
            // Stored for HandleAfterOpenView, which hides the enemy toggle on the player's own
            // side, and for HandleBeforeCloseView, which runs the callback.
            this.isMy = isMy;
            this.callBack = callBack;
            base.OpenView();
        }



        private static CacheDamageVo[] _DamageVos;

        public static CacheDamageVo[] DamageVos {
            get {
                // Filled once with six default instances. The private array is not replaced
                // afterwards; only the slot values are reset.
                if(_DamageVos == null) {
                    _DamageVos = new CacheDamageVo[6];
                    for(int i = 0; i < _DamageVos.Length; i++) {
                        _DamageVos[i] = new CacheDamageVo();
                    }
                }
                return _DamageVos;
            }
        }
        public static void ClearCacheDamage() {
            // Setting NeedClear to false makes the next call skip the reset once and set the flag
            // back to true. While it is true, each call zeroes IsBeUse and the ice, thunder, fire
            // and normal values of every slot, then closes the view. Name, Id and DamageReal are
            // not reset.
            if(NeedClear==false)
            {
                NeedClear = true;
                return;
            }
            for(int i = 0; i < DamageVos.Length; i++) {
                DamageVos[i].IsBeUse = false;
                DamageVos[i].DamageIce = 0;
                DamageVos[i].DamageThunder = 0;
                DamageVos[i].DamageFire = 0;
                DamageVos[i].DamageNormal = 0;
            }
            Singleton<DamageInfoView>.Instance.CloseView();
        }
        public static  bool NeedClear=true;
        //关闭回调
        public delegate void Callback();
    }
}
