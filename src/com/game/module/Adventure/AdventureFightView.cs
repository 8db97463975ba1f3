/*
 * Shows the opponent's HP and MP bars, head icon, level and a countdown during an adventure fight.
 * TryOpen opens the panel only on maps of type 3 with subtype 7, and it borrows BattleView's time
 * label and stop button. Update compares AdventureMode.vsPlayerAttr with the values last drawn and
 * redraws the bars only on a change. The countdown is driven by MapMode: a dataUpdated event with
 * code 2 restarts a one-second vp_Timer. When the time left reaches zero,
 * AdventureControl.ChallengeFail is sent once per expiry.
 */
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.vo;
using com.net;
using Com.Game.Module.Adventure;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.data;
using Com.Game.Module.Copy;
using com.game.sound;
using com.game.module.map;
using com.game.module.battle;


namespace	Com.Game.Module.Adventure
{
	/// <summary>
	///	远征战斗面板
	/// </summary>
	public class AdventureFightView : BaseView<AdventureFightView>, BattleViewNode
	{
		/// <summary>
		/// These hold the HP and MP last drawn; Update compares the live values against them to
		/// decide whether to redraw.
		/// </summary>
		private ulong oldVsHp;
		private int oldVsMp;

		private Button _btnStop;
		private UILabel remainTimeLabel;

		//玩家生命的label
		private UILabel vserHealthLabel;
		//玩家魔法的label
		private UILabel vserMagicLabel;
		//玩家生命的条
		private UISlider vserSldHp;
		//玩家魔法的条
		private UISlider vserSldMagic;
		//玩家的头像
		private UISprite vserHeadSprite;

		private UILabel vserName;

		private GameObject reborn;
		private GameObject noReborn;

		private uint remainTime = 0;
		/// <summary>
		/// Set after ChallengeFail is sent for an expired timer and cleared while time remains.
		/// Later ticks at zero therefore do not send the fail report again.
		/// </summary>
		private bool isSend = false;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public AdventureFightView()
		{

		}

		/// <summary>
		/// Must run before the countdown starts, since SetLeftTimeValue writes to remainTimeLabel;
		/// TryOpen calls it before OpenView.
		/// </summary>
		public void SetObjects(UILabel label, Button stop)
		{
			remainTimeLabel = label;
			_btnStop = stop;
			
			_btnStop.onClick = Singleton<BattleView>.Instance.StopGame;
		}

		protected override void Init()
		{
			//得到玩家生命的label
			vserHealthLabel = FindInChild<UILabel>("sld_hp/hp");
			//得到玩家魔法的label
			vserMagicLabel = FindInChild<UILabel>("sld_mp/hp");
			//得到玩家生命的条
			vserSldHp = FindInChild<UISlider>("sld_hp");
			//得到玩家魔法的条
			vserSldMagic = FindInChild<UISlider>("sld_mp");
			//得到玩家的头像
			vserHeadSprite = FindInChild<UISprite>("icon_touxiang");
			//转生等级
			reborn = FindChild("reborn");
			noReborn = FindChild("noReborn");
			vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

			// 设置宽高
			vserHeadSprite.SetDimensions(75, 77);
        }

        public override void RegisterUpdateHandler()
        {

            // CancelUpdateHandler removes this same handler, so the two must stay paired.
            Singleton<MapMode>.Instance.dataUpdated += UpdateLeftTimeHandler;
        }

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			InitPlayerInfo();
			Singleton<MapControl>.Instance.ChangeDungeonLeftTime(Singleton<AdventureMode>.Instance.RemainTime);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MapMode>.Instance.dataUpdated -= UpdateLeftTimeHandler;
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();

			vp_Timer.CancelAll("UpdateTimeArena");
		}

		/// <summary>
		/// 初始化玩家头像、玩家和对手的信息
		/// </summary>
		private void InitPlayerInfo()
		{
			UpdateOtherInfo();
			UpdatePlayersInfo();
		}

		/// <summary>
		/// 更新玩家头像等信息
		/// </summary>
		private void UpdatePlayersInfo()
		{
			vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<AdventureMode>.Instance.vsPlayerAttr.job);

			Singleton<RoleRebornControl>.Instance.setLvView((int)Singleton<AdventureMode>.Instance.vsPlayerAttr.Level, reborn, noReborn, "[FFFFFF]");
		}

		/// <summary>
		/// 更新对手的血量和魔法条
		/// </summary>
		private void UpdateOtherInfo()
		{
			UpdateVserInfo();
		}

		private void UpdateLeftTimeHandler(object sender, int code)
		{
			// Only code 2 restarts the countdown; MapMode updates with any other code are ignored.
			if(code == 2)
			{
				UpdateLeftTime();
			}
		}
		public void UpdateLeftTime()
		{
			// An expire of 999999 hides the label without setting its text, but the timer below is
			// still restarted.
			if (MapMode.expire == 999999)
			{
				remainTimeLabel.gameObject.SetActive(false);
			}
			else
			{
				remainTimeLabel.gameObject.SetActive(true);
                SetLeftTimeValue();
			}

			// Cancels timers started for this method, so repeated updates do not stack ticking
			// timers.
			vp_Timer.CancelAll("UpdateAdventureFightViewLeftTime");

			int left = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;

			// Starts after 1 second and repeats every second, once per remaining second: 90
			// seconds left gives 90 ticks.
			vp_Timer.In(1f, UpdateAdventureFightViewLeftTime, left, 1f);
		}

		private void UpdateAdventureFightViewLeftTime()
		{
			// Stops ticking once the current map's subtype is no longer 7.
			if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).subtype != 7)
			{
				vp_Timer.CancelAll("UpdateAdventureFightViewLeftTime");
				return;
			}
			SetLeftTimeValue();
		}

		private void SetLeftTimeValue()
		{
			// The time left is clamped at 0 and shown as zero-padded mm:ss: 125 seconds gives 2
			// minutes and 5 seconds, shown as 02:05.
			int left = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
			if (left < 0)
			{
				left = 0;
			}

			int minutes = left / 60;
			string df = (minutes < 10 ? "0" + minutes : minutes + "");

			int seconds = left % 60;
			string sf = (seconds < 10 ? "0" + seconds : seconds + "");

			remainTimeLabel.text = df + ":" + sf;

			if(left <= 0)
			{
				if(!isSend)
				{
					Singleton<AdventureControl>.Instance.ChallengeFail();
				}

				isSend = true;
			}
			else
			{
				isSend = false;
			}
		}

		public void UpdateVserInfo()
		{
			UpdateVserHealth(Singleton<AdventureMode>.Instance.vsPlayerAttr.CurHp, 
				Singleton<AdventureMode>.Instance.vsPlayerAttr.Hp);
			UpdateVserMagic((int)Singleton<AdventureMode>.Instance.vsPlayerAttr.CurMp, 
				(int)Singleton<AdventureMode>.Instance.vsPlayerAttr.Mp);
		}

		public void UpdateVserHealth(ulong curHp, ulong hp)
		{
			oldVsHp = curHp;
            if (curHp < 0)
            {
                curHp = 0;
            }
			vserHealthLabel.text = curHp + "/" + hp;
			
			// The bar tweens over 0.5 s to curHp/hp: 3000 of 12000 moves it to 0.25.
			com.game.ui.TweenSlider.Begin(vserSldHp.gameObject, 0.5f, curHp / ((float)hp));
		}


		public void UpdateVserMagic(int curMp, int mp)
		{
			oldVsMp = curMp;
            if (curMp < 0)
            {
                curMp = 0;
            }

			vserMagicLabel.text = curMp + "/" + mp;
			
			com.game.ui.TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, curMp / ((float)mp));
		}

        public override void Update()
        {
            // Both bars are redrawn when either HP or MP differs from the value last drawn.
            var val = Singleton<AdventureMode>.Instance.vsPlayerAttr.CurHp != oldVsHp
                      || (long)Singleton<AdventureMode>.Instance.vsPlayerAttr.CurMp != oldVsMp;
            if (val)
            {
                UpdateVserInfo();
            }
        }

		public bool TryOpen(BattleView battle)
		{
			// On a matching map, BattleView's top view is closed, its label and stop button are
			// borrowed and chat is hidden. Returning false leaves BattleView unchanged.
			if(MapParser.Instance.MapVo.type == 3 && MapParser.Instance.MapVo.subtype == 7)
			{
				battle.CloseTopView(true);
				SetObjects(battle._topTimeLabel2, battle._btnStop2);
				OpenView();
				battle.SetChatActive(false);	
				return true;
			}
			return false;
		}
	}
}
