/*
 * Popup showing one manor's details. The caller must use OpenView(data), which stores the manor
 * before the base open. Init reads that stored manor to look up the reward row for the manor's
 * star and to show its first daily gift. HandleAfterOpenView then fills in the owner's name and
 * passes the data to a ManorMap built on the "map" child. Two tip panels appear only while their
 * trigger widgets are pressed.
 */
using UnityEngine;
using Proto;
using Com.Game.Module.Guild;
using com.game.module.test;
using com.game.utils;
using com.game.manager;
using com.game.data;

namespace com.game.module.Manor
{
    class ManorInfoView : BaseView<ManorInfoView>
    {
        PCustomDataType.PManor pManor;

        ManorMap mMap;
        UILabel guildName;

        GameObject tip1;
        GameObject tip2;

        public override string url
        {
            get
            {
                return "UI/Manor/ManorInfoView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            // The ManorMap here gets no click callback, unlike the list entries ManorView builds
            // with ManorMapOnClick.
            mMap = new ManorMap(FindChild("map"), null);

            guildName = FindInChild<UILabel>("guildName");
            tip1 = FindChild("tip1");
            // Both tips start hidden. The press handlers below set them active with the press
            // state, so each tip shows only while it is held.
            tip1.SetActive(false);
            tip2 = FindChild("tip2");
            tip2.SetActive(false);
            FindInChild<UIWidgetContainer>("cup").onPress = OnCupPress;
            FindInChild<UIWidgetContainer>("tips").onPress = OnTipsPress;
            // This runs on pManor, so it relies on OpenView(data) having set the field before
            // base.OpenView.
            SysRewardTerritoryWarVo vo = BaseDataMgr.instance.GetDataById<SysRewardTerritoryWarVo>(pManor.star);

            ItemContainer gift = FindChild("tip1/gift").AddMissingComponent<ItemContainer>().initContainer();
            // Only the first item of the first daily_gift row is shown. Its name is coloured by
            // the item's quality colour.
            gift.setGoods(vo.daily_gift[0][0], 0, true);
            gift.updateGoodsSprite();
            FindInChild<UILabel>("tip1/giftName").text = ColorUtils.GetEquipColor(gift.ItemVo.color, gift.ItemVo.name);
        }

        void OnTipsPress(GameObject go, bool state)
        {
            tip2.SetActive(state);
        }

        void OnCupPress(GameObject go, bool state)
        {
            tip1.SetActive(state);
        }


        protected override void HandleAfterOpenView()
        {
            // When no guild holds the manor, a fixed placeholder text is shown instead of an empty
            // label.
            if (string.IsNullOrEmpty(pManor.guildName))
            {
                guildName.text = LanguageManager.GetWord("ManorInfoView_100");
            }
            else
            {
                guildName.text = pManor.guildName;
            }
            mMap.SetData(pManor);
        }

        public void OpenView(PCustomDataType.PManor data)
        {
            // The data is stored first because both Init and HandleAfterOpenView read pManor
            // during the open.
            pManor = data;
            base.OpenView();
        }
    }
}
