/*
 * Binds one row of the guild join list to a PGuildBase. Init hides the row, caches its labels and
 * background, and routes the row's own click to GuildJoinView.SelectGuildItem. SetGuildInfo fills
 * the texts and reads the SysGuildLevelVo for the guild level to get the member cap. SetSelectItem
 * stores the selected guild id so the row can switch to the highlight background.
 */
using UnityEngine;
using PCustomDataType;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.manager;
using com.game.data;

namespace Com.Game.Module.Guild
{
	public class GuildItem
	{
        public GameObject guildGameObejct;
		public PGuildBase guildInfo;

		private UILabel labName;
		private UILabel labGuildId;
		private UILabel labNum;
		private UILabel labOwner;
		private UILabel labLevel;
        private UISprite bgSprite;

        private int index;

        /// <summary>
        /// Guild id last passed to SetSelectItem; SetBgSprite compares it with guildInfo.id.
        /// </summary>
        private uint selectId;

		public GuildItem()
		{

		}

		public void Init(GameObject itemObj)
		{
            guildGameObejct = itemObj;
			guildGameObejct.SetActive(false);
            initView();

            guildGameObejct.GetComponent<UIWidgetContainer>().onClick = SelfOnClick;
        }

		private void initView()
		{
			labName = guildGameObejct.FindInChild<UILabel>("fmlname");
			labGuildId = guildGameObejct.FindInChild<UILabel>("guildid");
			labNum = guildGameObejct.FindInChild<UILabel>("num");
			labLevel = guildGameObejct.FindInChild<UILabel>("level");
			
			labOwner = guildGameObejct.FindInChild<UILabel>("owner");

            bgSprite = guildGameObejct.FindInChild<UISprite>("bg");
        }

        private void SelfOnClick(GameObject go)
        {
            Singleton<GuildJoinView>.Instance.SelectGuildItem(guildInfo);
        }

		public void SetGuildInfo(PGuildBase info, int i)
		{
            guildInfo = info;
            index = i;

            // A null guild hides the row and leaves the labels as they were.
            if (guildInfo == null)
            {
                guildGameObejct.SetActive(false);
                return;
            }

			labName.text = guildInfo.name;
            labGuildId.text = guildInfo.id.ToString();

            SysGuildLevelVo vo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(guildInfo.lvl);
            // Member count reads as current over the level's max_member, e.g. 12 members with a
            // cap of 30 give "12/30".
            labNum.text = guildInfo.memberNum + "/" + vo.max_member;

            labOwner.text = guildInfo.ownerName;
			labLevel.text = guildInfo.lvl.ToString();
			guildGameObejct.SetActive(true);
            guildGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            SetBgSprite();
		}

        public void SetSelectItem(uint selectId)
        {
            // Hidden rows, such as those given a null guild, skip the update, which keeps
            // SetBgSprite from reading guildInfo.id; the selection id is then not stored.
            if (!guildGameObejct.activeInHierarchy)
            {
                return;
            }

            this.selectId = selectId;

            SetBgSprite();
        }

        private void SetBgSprite()
        {
            // The selected row gets the highlight sprite; other rows alternate by index parity.
            if (selectId == guildInfo.id)
            {
                bgSprite.spriteName = "liebiaodi3";
            }
            else
            {
                bgSprite.spriteName = index % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }
	}
}
