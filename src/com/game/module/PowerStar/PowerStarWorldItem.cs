/*
 * Drives one clickable star slot on the star-hit screen. SetInfo fills its name, cost icon, cost
 * amount and ball sprite from a star row, and a click runs a chain of checks before asking
 * PowerStarControl to strike that star. A full bag offers a jump to the power practice view
 * instead. Striking away from a shown recommended star needs confirmation, and with no free hits
 * and no star maps the player is offered a purchase first. Holding the help button shows the
 * star's tips.
 */
using com.game.data;
using com.game.manager;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.utils;
using Proto;
using UnityEngine;
namespace com.game.module.PowerStar
{
    public class PowerStarWorldItem : SimpleView
    {

        private UILabel name;
        private UILabel value;
        private UISprite icon;
        private UISprite bg;
        private SysPowerStarVo vo;
        private Button btn_help;

        protected override void Init()
        {
            name = FindInChild<UILabel>("name");
            value = FindInChild<UILabel>("value");
            icon = FindInChild<UISprite>("icon");
            bg = FindInChild<UISprite>("bg");
            btn_help = FindInChild<Button>("btn_help");
            btn_help.onPress = OnTipsPress;
            view.GetComponent<UIWidgetContainer>().onClick = OnClick;
        }

        public void SetInfo(SysPowerStarVo vo)
        {
            this.vo = vo;
            this.name.text = vo.name;
            // cost holds a currency kind followed by an amount; kind 1 picks one icon and any
            // other value picks the second.
            int[] cost = StringUtils.GetStringToInt(vo.cost);
            if (cost[0] == 1)
            {
                icon.spriteName = "icon_bz_1";
            }
            else
            {
                icon.spriteName = "icon_yb_1";
            }
            bg.spriteName = "Ball_" + vo.res;
            value.text = cost[1].ToString();
        }

        private void OnClick(GameObject go)
        {
            if (vo == null) return;
            // At 150 or more bag items no strike is sent; the player is offered the power practice
            // view instead.
            if (Singleton<PowerStarMode>.Instance.GetBagAllItemCount() >= 150)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("PowerStarWorldItem_100"), LanguageManager.GetWord("ConfirmView.Ok"), OnGoToPower, NGUIText.Alignment.Automatic);
            }
            else
            {
                PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
                if (info == null) return;
                if (info.recoList.Count > info.recoIndex)
                {
                    ushort showId = info.recoList[info.recoIndex];
                    // Confirmation is asked only when the recommended star is shown and the
                    // clicked star is a different one. Striking the recommended star itself goes
                    // straight through.
                    if (info.showList.IndexOf(showId) != -1 && info.recoList[info.recoIndex] != vo.id)
                    {
                        ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerStarWorldItem_200"), LanguageManager.GetWord("ConfirmView.Ok"), SendHit);
                        return;
                    }
                }
                SendHit();
            }
        }

        private void SendHit()
        {
            PowerStarInfoMsg_57_1 info = Singleton<PowerStarMode>.Instance.info;
            // The buy offer appears only when free hits are used up, buys remain and no star map
            // is in the bag; in every other case the strike is sent. The price position 4 -
            // remBuyTimes matches the one PowerStarView uses.
            if (info.remTimes == 0)
            {
                if (info.remBuyTimes > 0)
                {
                    int starMapCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100010);
                    if (starMapCount == 0)
                    {
                        uint[] diamond = BaseDataMgr.instance.GetDataById<SysPriceVo>(4201).diam;
                        string tip = string.Format(LanguageManager.GetWord("PowerStarWorldItem_300"), diamond[4 - info.remBuyTimes], info.remBuyTimes);
                        ConfirmMgr.Instance.ShowOkCancelAlert(tip, LanguageManager.GetWord("ConfirmView.Ok"), Singleton<PowerStarControl>.Instance.BuyStarMap, NGUIText.Alignment.Automatic);
                        return;
                    }
                }
            }
            Singleton<PowerStarControl>.Instance.StarHit(vo.id);
        }

        private void OnGoToPower()
        {
            Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Power);
            Singleton<PowerStarView>.Instance.CloseView();
        }

        private void OnTipsPress(GameObject go, bool state)
        {
            if (vo == null) return;
            if (state)
            {
                Singleton<PowerStarTips>.Instance.openViewByStarID((uint)vo.id, Com.Game.Module.Tips.PopupRule.InRight, go.transform.position.x, go.transform.position.y);
            }
            else
            {
                Singleton<PowerStarTips>.Instance.CloseView();
            }
        }
    }
}
