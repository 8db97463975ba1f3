/*
 * Binds one guild activity row to a SysGuildListVo. Init caches the row's labels and buttons by
 * child name and routes both buttons to one click handler. SetInfo, which must run after Init,
 * fills the texts, picks the visible button by activity id and draws the reward icon. The vo is
 * kept in memberInfo, so clicks act on whatever SetInfo stored last. A click opens a guide panel
 * when the vo has a direction; otherwise id 7 requests the guild dice, and ids 12 and 14 travel to
 * map 42000.
 */
using UnityEngine;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.fight.vo;
using com.game.utils;
using com.game.consts;
using com.game.module.effect;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using com.u3d.bases.display;
using com.game.manager;
using com.game.autoroad;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.UICommon;

namespace Com.Game.Module.Guild
{
	public class GuildActivityItem
	{
		private GameObject item;
		private UILabel labName;
		private UILabel labOpen;
		private Button btnSee;
		private Button btnOpen;
		private UILabel labTime;
		private UILabel labDesc;
		private UILabel labExt;
        /// <summary>
        /// Root of the row; every child lookup in initView searches under it, so Init must set it
        /// before initView runs.
        /// </summary>
        public GameObject guildMemberGameObejct;
		/// <summary>
		/// Last vo passed to SetInfo; SetItemIcon and ButtonOnClick both read it, so neither works
		/// before SetInfo has run.
		/// </summary>
		public SysGuildListVo memberInfo;
		
		public GuildActivityItem()
		{

		}

		public void Init (GameObject itemObj)
		{
            guildMemberGameObejct = itemObj;
            initView();
		}

		private void initView()
		{
			labOpen = guildMemberGameObejct.FindInChild<UILabel>("open");
            labName = guildMemberGameObejct.FindInChild<UILabel>("name");
            labTime = guildMemberGameObejct.FindInChild<UILabel>("time");
            labDesc = guildMemberGameObejct.FindInChild<UILabel>("desc");
            labExt = guildMemberGameObejct.FindInChild<UILabel>("ext");

            btnSee = guildMemberGameObejct.FindInChild<Button>("btn_see");
            btnOpen = guildMemberGameObejct.FindInChild<Button>("btn_open");

            item = guildMemberGameObejct.FindChild("item");

            // Both buttons share one handler, which picks its action from memberInfo rather than
            // from which button was pressed.
            btnSee.onClick = ButtonOnClick;
            btnOpen.onClick = ButtonOnClick;

		}

		public void SetInfo (SysGuildListVo info)
		{
            memberInfo = info;
            labName.text = info.name;
            labDesc.text = info.desc;
            labTime.text = info.time;
            labOpen.text = info.lvl;
            // The extra label is hidden on every call, so a reused row that last showed id 7 does
            // not keep the dice text; only the id 7 branch shows it again.
            labExt.SetActive(false);

            if (info.id == 7)
            {
                btnOpen.SetActive(true);
                btnSee.SetActive(false);
                btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_100");
                labExt.SetActive(true);

                // Dice state cached on GuildMode; while it is null the row keeps the plain time
                // text set above and the extra label's old text.
                Proto.GuildShakeInfoMsg_31_47 vo = Singleton<GuildMode>.Instance.LuckDiceInfo;
                if (vo != null)
                {
                    // The time label is replaced by the lucky number, and the extra label gets
                    // count and max, e.g. count 2 and max 3 fill the two format slots with 2 and
                    // 3.
                    labTime.text = string.Format(LanguageManager.GetWord("GuildActivityItem_200"), vo.luckyNo);
                    labExt.text = string.Format(LanguageManager.GetWord("GuildView_3300"), vo.count, vo.max);
                }
            }
            else if (info.id == 9 ||
                info.id == 12 ||
                info.id == 14)
            {
                btnOpen.SetActive(false);
                btnSee.SetActive(true);
                btnSee.label.text = LanguageManager.GetWord("GuildActivityItem_300");
            }
            else if (info.id == 8 || info.id == 11 || info.id == 13)
            {
                btnOpen.SetActive(false);
                btnSee.SetActive(false);
            }
            else
            {
                // Every other id shows the open button; only id 6 gets a different caption.
                btnOpen.SetActive(true);
                btnSee.SetActive(false);
                if (info.id == 6)
                {
                    btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_400");
                }
                else
                {
                    btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_500");
                }
            }

            SetItemIcon();

            // Name is reorder padded to four digits plus the id, e.g. reorder 3 and id 12 give
            // "0003_12", so text order of names follows reorder.
            guildMemberGameObejct.name = memberInfo.reorder.ToString().PadLeft(4, '0') + "_" + memberInfo.id;
            guildMemberGameObejct.SetActive (true);
		}

        private void SetItemIcon()
        {
            // A positive goods id draws the icon through an ItemContainer, which is added and
            // initialised once and then reused on later calls.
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
                // Otherwise any container left from an earlier goods row is removed, and the
                // sprites are set by hand: icon element 0 picks the image and element 1 the frame
                // colour, so icon needs at least two entries.
                if (item.GetComponent<ItemContainer>() != null)
                {
                    NGUITools.RemoveComponent<ItemContainer>(item);
                }

                UISprite icon = item.FindInChild<UISprite>("icon");
                ItemSpriteExt.SetItemIcon(icon, memberInfo.icon[0]);
                item.FindInChild<UISprite>("pzk").spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]);
                // Background sprite uses the frame name with "1" appended.
                item.FindInChild<UISprite>("effect_background").spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]) + "1";
            }
            
        }

        /// <summary>
        /// 按钮单击事件
        /// </summary>
        /// <param name="go"></param>
        private void ButtonOnClick(GameObject go)
        {
            // A positive direction takes priority over every id-specific action: the guide panel
            // opens and nothing else runs.
            if (memberInfo.direction > 0)
            {
                UIGuideConst.openByUIGuideID(memberInfo.direction);
                return;
            }
            if (memberInfo.id == 7)
            {
                Proto.GuildShakeInfoMsg_31_47 vo = Singleton<GuildMode>.Instance.LuckDiceInfo;
                // The dice request is sent only with cached state and a count above zero;
                // otherwise an error message is shown and nothing is sent.
                if (vo != null && vo.count > 0)
                {
                    Singleton<GuildMode>.Instance.GetLuckDice();
                    Singleton<Module.Waiting.WaitingView>.Instance.OpenView();
                }
                else
                {
                    MessageManager.ShowError(LanguageManager.GetWord("GuildActivityItem_600"));
                }
                return;
            }

            if (memberInfo.id == 12)
            {
                // Already on map 42000: the guild view closes and auto-path walks toward the
                // target named by the string id.
                if (MeVo.instance.mapId == 42000)
                {
                    Singleton<GuildView>.Instance.CloseView();
                    AutoRoad.intance.moveTo(new RunPathVo(42000, 0f, 0f, 100134.ToString(), "n", 1));
                }
                else
                {
                    // On another map the scene change runs first and the walk is queued in its
                    // callback, which checks the map again so the walk starts only if the player
                    // is on 42000.
                    Singleton<MapMode>.Instance.changeScene(42000, false, 0, 0, 0, delegate()
                    {
                        //由于魔气监狱雕像NPC为原地跳，所以传点之后的位置没有7格坐标，只能向对话NPC移动来达到效果。。
                        if (MeVo.instance.mapId == 42000)
                        {
                            AutoRoad.intance.moveTo(new RunPathVo(42000, 0f, 0f, 100134.ToString(), "n", 1));
                        }
                    });

                }
                return;
            }

            // Same flow as id 12, but the walk targets coordinates 33, 29 with "0" as the id
            // string instead of a named target.
            if (memberInfo.id == 14)
            {
                if (MeVo.instance.mapId == 42000)
                {
                    Singleton<GuildView>.Instance.CloseView();
                    AutoRoad.intance.moveTo(new RunPathVo(42000, 33f, 29f, "0", "n", 4));
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(42000, false, 0, 0, 0, delegate()
                    {
                        if (MeVo.instance.mapId == 42000)
                        {
                            AutoRoad.intance.moveTo(new RunPathVo(42000, 33f, 29f, "0", "n", 4));
                        }
                    });
                    
                }
                return;
            }
        }
	}
}
