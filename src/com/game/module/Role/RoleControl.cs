/*
 * Registers handlers for role, title, revive, goods and smelt replies, and writes each reply into
 * MeVo or RoleMode, then raises DataUpdate so open views redraw. Commands 1281 and 1282 are also
 * registered by GoodsControl: that control takes the bag stores, and this one takes only store 2.
 * Requests for another player's role and for buying vigour go out through AppNet.gameNet.
 * buyVigourFrom is set when the offer is made and read when the 3_40 reply arrives, so a purchase
 * started from a fast fight can continue it.
 */
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Copy;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The goods replies of the worn-equipment store (GoodsConst.REPOS_EQUIP) fill RoleMode, with
    /// the equipment positions, another player's role, the PK mode, the vigour bought and the
    /// titles (42.1, 42.2); the player's attributes, money, experience, level and the world level
    /// fill MeVo and RoleMode.
    /// </summary>
    public class RoleControl : BaseControl<RoleControl>
    {
        /// <summary>
        /// Goods replies for any other store are ignored here.
        /// </summary>
        private const byte EquipStore = 2;
        /// <summary>
        /// Written by OpenBuyVigourTips and read by Fun_3_40. Only the latest offer is remembered,
        /// so a second offer before a reply replaces the first one's source.
        /// </summary>
        private RoleMode.BuyVigourFrom buyVigourFrom;

        /// <summary>
        /// Command keys are module * 256 + sub. For example, 1281 = 5 * 256 + 1 (5_1), 769 = 3 *
        /// 256 + 1 (3_1), 10753 = 42 * 256 + 1 and 3586 = 14 * 256 + 2.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("1281", Fun_5_1);
            AppNet.main.addCMD("1282", Fun_5_2);
            AppNet.main.addCMD("769", Fun_3_1);
            AppNet.main.addCMD("772", Fun_3_4);
            AppNet.main.addCMD("773", Fun_3_5);
            AppNet.main.addCMD("774", Fun_3_6);
            AppNet.main.addCMD("778", Fun_3_10);
            AppNet.main.addCMD("779", Fun_3_11);
            AppNet.main.addCMD("820", Fun_3_52);
            AppNet.main.addCMD("808", Fun_3_40);
            AppNet.main.addCMD("809", Fun_3_41);
            AppNet.main.addCMD("821", Fun_3_53);
            AppNet.main.addCMD("3586", Fun_14_2);
            AppNet.main.addCMD("10753", Fun_42_1);
            AppNet.main.addCMD("10754", Fun_42_2);
            AppNet.main.addCMD("788", Fun_3_20);
        }

        /// <summary>The titles the player has (asked by the title window).</summary>
        private void Fun_42_1(INetData data)
        {
            TitleListMsg_42_1 msg = new TitleListMsg_42_1();
            msg.read(data.GetMemoryStream());
            // Both lists are replaced whole, so titles missing from the reply drop out.
            RoleMode.Instance.titleList = msg.titleList;
            RoleMode.Instance.titleTimeInfo = msg.titleTimeInfo;
            RoleMode.Instance.DataUpdate(RoleMode.Instance.UPDATE_TITLE_LIST);
        }

        /// <summary>A title put on or taken off: the titles shown over the player change.</summary>
        private void Fun_42_2(INetData data)
        {
            TitleOperateMsg_42_2 msg = new TitleOperateMsg_42_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Removing first and adding back only for op 1 keeps a title from being listed twice.
            // Any other op leaves it removed, so re-wearing title 5 still leaves one entry of 5.
            MeVo.instance.titleList.Remove(msg.titleId);
            if (msg.op == 1) MeVo.instance.titleList.Add(msg.titleId);
            MeVo.instance.UpdateTitleInfo();
            RoleMode.Instance.DataUpdate(RoleMode.Instance.UPDATE_TITLE);
        }

        /// <summary>A player revives (3_20) at tile x, y with full HP; the local player's revive screen closes.</summary>
        private void Fun_3_20(INetData data)
        {
            RoleReviveMsg_3_20 msg = new RoleReviveMsg_3_20();
            msg.read(data.GetMemoryStream());
            com.u3d.bases.display.character.PlayerDisplay player = AppMap.Instance.GetPlayer(msg.id.ToString());
            // A refusal, or a player who is not on the current map, changes nothing.
            if (msg.code != 0 || player == null) return;
            // HP is refilled before Relive, so the revived display starts at full.
            player.GetVo().CurHp = player.GetVo().Hp;
            // Tile to world position: adding 0.5 centres the player in the tile. Tile x = 10 gives
            // 10.5 * 0.62225395 ≈ 6.53.
            player.Pos((msg.x + 0.5f) * 0.62225395f, (msg.y + 0.5f) * 0.62225395f);
            player.Relive();
            // This is a reference comparison, so only the local player's own revive closes the
            // revive screen.
            if (player == AppMap.Instance.me) Singleton<com.game.Public.Revive.ReviveView>.Instance.CloseView();
        }

        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            // Replaces or adds the worn pieces the reply lists; deletions arrive separately with
            // 5_2.
            if (msg.repos == EquipStore) RoleMode.Instance.UpdateEquipList(msg.goodsInfo);
        }

        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            // msg.id is the list of instance ids to remove from the worn set.
            if (msg.repos == EquipStore) RoleMode.Instance.DeleteEquips(msg.id);
        }

        /// <summary>Asks for another player's role (3_1); its reply opens OtherInfoView.</summary>
        public void RequestOtherInfo(ulong playerId)
        {
            MemoryStream stream = new MemoryStream();
            // The request body is only the 64-bit player id.
            proto_util.writeULong(stream, playerId);
            AppNet.gameNet.send(stream, 3, 1);
        }

        private void Fun_3_1(INetData data)
        {
            RoleInfoMsg_3_1 msg = new RoleInfoMsg_3_1();
            msg.read(data.GetMemoryStream());
            // Cleared first so otherAttr holds just the latest role, at index 0.
            RoleMode.Instance.otherAttr.Clear();
            RoleMode.Instance.otherAttr.Add(msg.role);
            RoleMode.Instance.DataUpdate(RoleMode.Instance.UPDATE_OTHER_INFO);
            Singleton<OtherInfoView>.Instance.OpenView();
        }

        /// <summary>The player's attributes: the role screen and the main screen show them, a gain floats up.</summary>
        private void Fun_3_4(INetData data)
        {
            RoleAttrMsg_3_4 msg = new RoleAttrMsg_3_4();
            msg.read(data.GetMemoryStream());
            // Attribute replies for other ids are dropped; only the local player's are applied.
            if (msg.id != MeVo.instance.Id) return;
            MeVo.instance.setAttrByPBase(msg.attr);
            RoleMode.Instance.DataUpdate(RoleMode.Instance.UPDATE_ROLE_ATTR);
            Singleton<AttributeTipsView>.Instance.UpdateMeAttribute();
        }

        /// <summary>The player's money, experience and the other values of RoleFortuneMsg_3_5.</summary>
        private void Fun_3_5(INetData data)
        {
            RoleFortuneMsg_3_5 msg = new RoleFortuneMsg_3_5();
            msg.read(data.GetMemoryStream());
            MeVo me = MeVo.instance;
            // Every field is overwritten from the reply, not added to, so a stale value cannot
            // survive.
            me.gold = msg.gold;
            me.diamond = msg.diamond;
            me.bindingDiamond = msg.bindingDiamond;
            me.consumeDiam = msg.consumeDiam;
            me.arenaCoin = msg.arenaCoin;
            me.expedition = msg.expedition;
            me.exp = msg.exp;
            me.expFull = msg.expFull;
            me.regTime = msg.regTime;
            me.custom_icon = msg.customIcon;
            RoleMode.Instance.DataUpdate(RoleMode.Instance.UPDATE_FORTUNE);
        }

        private void Fun_3_6(INetData data)
        {
            new RoleHpMpChangeMsg_3_6().read(data.GetMemoryStream());
            MeVo.instance.DataUpdate(MeVo.DataHpMpUpdate);
        }

        private void Fun_3_10(INetData data)
        {
            RoleExpIncMsg_3_10 msg = new RoleExpIncMsg_3_10();
            msg.read(data.GetMemoryStream());
            // Experience only grows here. The level and expFull change only with 3_11, which also
            // resets exp.
            MeVo.instance.exp += msg.inc;
        }

        /// <summary>A level-up: the new level and experience; the screens lay out what opens with it, the functions new at this level are told.</summary>
        private void Fun_3_11(INetData data)
        {
            RoleUpgradeMsg_3_11 msg = new RoleUpgradeMsg_3_11();
            msg.read(data.GetMemoryStream());
            // The old level is kept before it is overwritten, so the tip can check every level
            // passed. For example, going from 29 to 31 covers both 30 and 31.
            int oldLevel = MeVo.instance.Level;
            MeVo.instance.Level = msg.lvl;
            MeVo.instance.exp = msg.exp;
            MeVo.instance.expFull = msg.expFull;
            RoleMode.Instance.DataUpdate(RoleMode.Instance.PLAYER_UPGRADE_INFO);
            Singleton<com.game.module.Role.Equip.RoleUpgradeTip>.Instance.CheckAndOpenTip(oldLevel, msg.lvl);
        }

        /// <summary>The world level and the exp bonus of a player below it (the world-level buff, RoleMode.GetExpAdd).</summary>
        private void Fun_3_52(INetData data)
        {
            RoleExpBuffMsg_3_52 msg = new RoleExpBuffMsg_3_52();
            msg.read(data.GetMemoryStream());
            // These are stored without a DataUpdate; readers fetch them when they need them.
            RoleMode.Instance.WorldLv = msg.worldLvl;
            RoleMode.Instance.WorldLvExpAddPercent = msg.addPercent;
        }

        /// <summary>The rules of the role's attributes.</summary>
        public void OpenDescView(GameObject go)
        {
            // This and OpenFivePropView use the same title word and differ only in the page number
            // passed (1 or 2).
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 1, null);
        }

        /// <summary>The rules of the five element attributes.</summary>
        public void OpenFivePropView(GameObject go)
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 2, null);
        }

        /// <summary>Offers 120 vigour for MeVo.DiamNeedForVigour diamonds (3_40); a fast fight that asked is tried again after.</summary>
        public void OpenBuyVigourTips(RoleMode.BuyVigourFrom from)
        {
            buyVigourFrom = from;
            // The confirm button sends 3_40 with an empty body. The price shown is whatever 3_41
            // last stored in DiamNeedForVigour.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("RoleControl_100", MeVo.instance.DiamNeedForVigour, 120), "BUY_VIGOUR",
                delegate { AppNet.gameNet.send(new MemoryStream(), 3, 40); }, LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void Fun_3_40(INetData data)
        {
            RoleVigourBuyMsg_3_40 msg = new RoleVigourBuyMsg_3_40();
            msg.read(data.GetMemoryStream());
            // A success carries no vigour values; those come with 3_41. After a success, only a
            // purchase started from a fast fight is followed up.
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
            else if (buyVigourFrom == RoleMode.BuyVigourFrom.FAST_FIGHT)
                FastFightHelp.Instance.buyVigourFastFight();
        }

        private void Fun_3_41(INetData data)
        {
            RoleVigourInfoMsg_3_41 msg = new RoleVigourInfoMsg_3_41();
            msg.read(data.GetMemoryStream());
            // These values feed OpenBuyVigourTips's price and the vigour display.
            MeVo.instance.vigour = msg.vigour;
            MeVo.instance.vigourFull = msg.vigourFull;
            MeVo.instance.DiamNeedForVigour = msg.diam;
            RoleMode.Instance.DataUpdate(RoleMode.Instance.UPDATE_VIGOUR);
        }

        private void Fun_3_53(INetData data)
        {
            RoleChangePkModeMsg_3_53 msg = new RoleChangePkModeMsg_3_53();
            msg.read(data.GetMemoryStream());
            // On a refusal, pkMode keeps its previous value.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo.instance.pkMode = msg.pkMode;
            RoleMode.Instance.DataUpdate(RoleMode.Instance.UPDATE_PK_MODE);
        }

        private void Fun_14_2(INetData data)
        {
            SmeltGetEquipInfoMsg_14_2 msg = new SmeltGetEquipInfoMsg_14_2();
            msg.read(data.GetMemoryStream());
            // The smelt reply's equipment positions go to RoleMode.
            RoleMode.Instance.UpdateEquipPos(msg.info);
        }
    }
}
