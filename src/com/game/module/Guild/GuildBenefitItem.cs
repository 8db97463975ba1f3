/*
 * Binds one guild welfare row to a SysGuildListVo and the cached welfare message
 * GuildMode.GiftInfo. Init caches children and sends both buttons to one handler. SetInfo must
 * follow Init; it fills name and description, picks the visible button and extra-label text by
 * welfare id, then draws the reward icon. The vo is stored in memberInfo for the click handler. A
 * click opens a guide panel when the vo has a direction; for id 1 it shows a confirmation whose
 * callback requests the guild gift; other ids do nothing further.
 */
using PCustomDataType;
using com.game.data;
using com.game.Public.Confirm;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;

namespace Com.Game.Module.Guild
{
	public class GuildBenefitItem
	{
		private UnityEngine.GameObject item;
        
		/// <summary>
		/// Separate from the icon sprite inside item; SetInfo hides it on every call and only id 3
		/// shows it again.
		/// </summary>
		private UnityEngine.GameObject icon;
		private UILabel labName;
		private Button btnSee;
		private Button btnOpen;
		private UILabel labDesc;
		private UILabel labExt;

        public UnityEngine.GameObject guildMemberGameObejct;
		public SysGuildListVo memberInfo;
		
		public GuildBenefitItem()
		{

		}

		public void Init (UnityEngine.GameObject itemObj)
		{
            guildMemberGameObejct = itemObj;
            initView();
		}

		private void initView()
		{
            labName = guildMemberGameObejct.FindInChild<UILabel>("name");
            labDesc = guildMemberGameObejct.FindInChild<UILabel>("desc");
            labExt = guildMemberGameObejct.FindInChild<UILabel>("ext");

            btnSee = guildMemberGameObejct.FindInChild<Button>("btn_see");
            btnOpen = guildMemberGameObejct.FindInChild<Button>("btn_open");

            item = guildMemberGameObejct.FindChild("item");
            icon = guildMemberGameObejct.FindChild("icon");

            btnSee.onClick = ButtonOnClick;
            btnOpen.onClick = ButtonOnClick;
		}

		public void SetInfo (SysGuildListVo info)
		{
            memberInfo = info;
            labName.text = info.name;
            labDesc.text = info.desc;
            icon.SetActive(false);


            // Read once per SetInfo; when it is null, no branch writes the extra label's text, so
            // it keeps what it showed before.
            Proto.GuildWelfareMsg_31_45 _PGuildWelfareBase = Singleton<GuildMode>.Instance.GiftInfo;
            if (info.id == 1)
            {
                btnOpen.SetActive(true);
                btnSee.SetActive(false);
                if (_PGuildWelfareBase != null)
                {
                    // Shows the prefix word followed by count over max, e.g. giftCount 2 and
                    // giftCountMax 5 give "2/5".
                    labExt.text = LanguageManager.GetWord("GuildView_2700") + _PGuildWelfareBase.giftCount + "/" + _PGuildWelfareBase.giftCountMax;
                    // With gifts left, canGetGift sets both the enabled state and the caption;
                    // with none left the button is disabled and gets a third caption.
                    if (_PGuildWelfareBase.giftCount > 0)
                    {
                        btnOpen.isEnabled = _PGuildWelfareBase.canGetGift ? true : false;
                        btnOpen.label.text = _PGuildWelfareBase.canGetGift ? LanguageManager.GetWord("GuildBenefitItem_100") : LanguageManager.GetWord("GuildBenefitItem_200");
                    }
                    else
                    {
                        btnOpen.isEnabled = false;
                        btnOpen.label.text = LanguageManager.GetWord("GuildBenefitItem_300");
                    }
                }
            }
            else if (info.id == 4)
            {
                btnOpen.SetActive(true);
                btnSee.SetActive(false);

                btnOpen.label.text = LanguageManager.GetWord("GuildBenefitItem_400");
                labExt.SetActive(false);
            }
            else
            {
                btnOpen.SetActive(false);
                btnSee.SetActive(true);
                btnSee.label.text = LanguageManager.GetWord("GuildBenefitItem_500");
                if (info.id == 2)
                {
                    if (_PGuildWelfareBase != null)
                    {
                        labExt.text = string.Format(LanguageManager.GetWord("GuildBenefitItem_600"), _PGuildWelfareBase.boxCount, _PGuildWelfareBase.boxCountMax);
                    }
                }
                else if (info.id == 5)
                {
                    if (_PGuildWelfareBase != null)
                    {
                        labExt.text = string.Format(LanguageManager.GetWord("GuildBenefitItem_700"), _PGuildWelfareBase.stockCount, _PGuildWelfareBase.stockCountMax);
                    }
                }
                else if (info.id == 3)
                {
                    icon.SetActive(true);
                    if (_PGuildWelfareBase != null)
                    {
                        // The salary is prefixed with five spaces before it fills the format slot.
                        labExt.text = string.Format(LanguageManager.GetWord("GuildBenefitItem_800"), "     " + _PGuildWelfareBase.salary);
                    }
                }

            }

            SetItemIcon();

            // Name is reorder padded to four digits plus the id, e.g. reorder 12 and id 3 give
            // "0012_3".
            guildMemberGameObejct.name = memberInfo.reorder.ToString().PadLeft(4, '0') + "_" + memberInfo.id;
            guildMemberGameObejct.SetActive (true);
		}

        /// <summary>
        /// Same two paths as the activity row, except the non-goods path loads the sprite from the
        /// CommonIcon atlas, named by the number in icon element 0; icon needs at least two
        /// entries.
        /// </summary>
        private void SetItemIcon()
        {
            if (memberInfo.goods > 0)
            {
                ItemContainer container = item.GetComponent<ItemContainer>();
                if (container == null)
                {
                    container = item.AddComponent<ItemContainer>();
                    container.initContainer();
                }

                container.setGoods((uint)memberInfo.goods, 0, true);
                container.updateGoodsSprite();
            }
            else
            {
                if (item.GetComponent<ItemContainer>() != null)
                {
                    NGUITools.RemoveComponent<ItemContainer>(item);
                }

                UISprite icon = item.FindInChild<UISprite>("icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = memberInfo.icon[0].ToString();
                item.FindInChild<UISprite>("pzk").spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]);
                item.FindInChild<UISprite>("effect_background").spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]) + "1";
            }

        }
		
		/// <summary>
        /// 按钮单击事件
        /// </summary>
        /// <param name="go"></param>
        private void ButtonOnClick(UnityEngine.GameObject go)
        {
            // A positive direction wins over any id action and ends the click.
            if (memberInfo.direction > 0)
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(memberInfo.direction);
                return;
            }
            if (memberInfo.id == 1)
            {
                // The gift request and waiting view are sent only from inside the callback given
                // to the alert, not on the click itself.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GuildView_2400"), "SELECT_ONE", delegate()
                {
                    Singleton<GuildMode>.Instance.GetGuildGift();
                    Singleton<Waiting.WaitingView>.Instance.OpenView();
                }, LanguageManager.GetWord("GuildView_2500"), null, LanguageManager.GetWord("GuildView_2600"));
                return;
            }
        }
	}
}
