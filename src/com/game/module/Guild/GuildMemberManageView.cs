/*
 * Popup that lets a guild manager set the guild's minimum entry level, kept within 30..150.
 * Opening it fills the field from GuildMode's cached guild item and enables the confirm button
 * only with permission. The arrow buttons first normalise the field through LevelChange, then step
 * it by one and clamp again. Confirm writes the level into the cached guild item and sends it to
 * GuildMode together with the guild's existing auto-accept setting.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using UnityEngine;
using com.game.vo;

namespace Com.Game.Module.Guild
{
    public class GuildMemberManageView : BaseView<GuildMemberManageView>
    {
        #region 成员变量
        //等级
        private UIInput inpLevel;
        private Button btnLeft;
        private Button btnRight;

        private Button btnClose;
        private Button btnModify;
        #endregion

        #region 继承
        public override string url
        {
            get { return "UI/Guild/GuildMemberManage.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        #endregion

        #region 公共接口
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Opens with a scale tween.
        /// </summary>
        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.SCALE; }
        }
        protected override void Init()
        {
            //等级
            inpLevel = FindInChild<UIInput>("tanchuang1/inp_level");
            btnLeft = FindInChild<Button>("tanchuang1/left");
            btnRight = FindInChild<Button>("tanchuang1/right");

            btnClose = FindInChild<Button>("tanchuang1/btn_close");
            btnModify = FindInChild<Button>("tanchuang1/btn_queding");

            btnLeft.onClick = LeftOnClick;
            btnRight.onClick = RightOnClick;
            btnModify.onClick = ModifyOnClick;
            btnClose.onClick = (GameObject go) =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            // The field is filled before the permission check, so a player without permission
            // still sees the current level.
            SetDefaultLevel();
            btnModify.isEnabled = Singleton<GuildMode>.Instance.CheckPermission();
        }

        private void SetDefaultLevel()
        {
            GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Without a cached guild item, the field keeps its current text.
            if (item == null || item.info == null)
            {
                return;
            }
            //入界等级
            inpLevel.value = item.other.lvlLimit.ToString();
        }

       

        /// <summary>
        /// 入界等级左
        /// </summary>
        private void LeftOnClick(GameObject go)
        {
            // Normalises first so parsing reads a clamped number. For example, from 30, a left
            // click gives 29, which CheckLevelValue resets to 30.
            LevelChange();
            int level = int.Parse(inpLevel.value) - 1;
            inpLevel.value = level.ToString();
            CheckLevelValue(level);
        }
        /// <summary>
        /// 入界等级右
        /// </summary>
        private void RightOnClick(GameObject go)
        {
            LevelChange();
            int level = int.Parse(inpLevel.value) + 1;
            inpLevel.value = level.ToString();
            CheckLevelValue(level);
        }

        /// <summary>
        /// 修改等级和家族类型
        /// </summary>
        private void ModifyOnClick(GameObject go)
        {
            LevelChange();

            // Confirm does nothing if the guild item is not cached.
            GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (item == null || item.info == null)
            {
                return;
            }

            //入界等级
            item.other.lvlLimit = byte.Parse(inpLevel.value);

            //修改
            Singleton<GuildMode>.Instance.ModifySetting(item.other.lvlLimit, item.other.autoAcceptStudent);
            MessageManager.Show(LanguageManager.GetWord("GuildMemberManageView_100"), MessageManager.ShowType.NORMAL);
        }

        private void LevelChange()
        {
            int level;
            // Text that is not a number is replaced by the guild's stored level; a number is
            // clamped.
            if (!int.TryParse(inpLevel.value, out level))
            {
                SetDefaultLevel();
                return;
            }
            CheckLevelValue(level);
        }

        private void CheckLevelValue(int level)
        {
            // Values outside 30..150 are rewritten in the field, and values inside are left
            // unchanged.
            if (level < 30)
            {
                inpLevel.value = 30.ToString();
            }
            else if (level > 150)
            {
                inpLevel.value = "150";
            }
        }
        #endregion
    }
}
