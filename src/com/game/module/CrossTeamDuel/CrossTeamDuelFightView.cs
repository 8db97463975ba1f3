/*
 * Shows the head panels for up to three players per side and the remaining-time label during a
 * cross-team duel battle. When the view opens, HandleAfterOpenView builds placeholder PlayerVo
 * entries from the match result held by CrossTeamDuelMode and binds them to the a0–a2 and b0–b2
 * head objects. Update then runs about once a second. It swaps any entry whose Hp is 0 for the
 * live PlayerVo of the matching map player and redraws every head. The map model's code 41000
 * event sets Hp to 0 for the listed ids, so the next Update fetches those players again.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using com.game.consts;
using com.game.module.test;
using com.game.module.map;
using com.game.module.RoleReborn;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.battle;
using com.game.module.hud;

namespace com.game.module.CrossTeamDuel
{
	class CrossTeamDuelFightView : BaseView<CrossTeamDuelFightView>, BattleViewNode
	{
		private UILabel remainTimeLabel;

		/// <summary>
		/// The slot arrays line up by index: left[i] feeds leftHead[i] and right[i] feeds
		/// rightHead[i], and a null entry means the slot is empty.
		/// </summary>
		private PlayerVo[] left=new PlayerVo[3];
		private PlayerVo[] right=new PlayerVo[3];
		private PalyerHead[] leftHead=new PalyerHead[3];
		private PalyerHead[] rightHead=new PalyerHead[3];
		private PalyerHead myHead=new PalyerHead();

		struct PalyerHead
		{
			public UISlider sl_hp;
			public UILabel hp;
			public UILabel name;
			public UISprite head;
			public GameObject Go;
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

        protected override void Init()
        {
            this.remainTimeLabel = this.FindInChild<UILabel>("time/dik/time");
        }

		/// <summary>
		/// Caches the widgets of one head object and hides the object when vo is null; the icon
		/// starts gray and the HP text holds a fixed word until SetHeadData writes real values.
		/// </summary>
		PalyerHead initPalyerHead(GameObject headObject,PlayerVo vo)
		{
			PalyerHead head = new PalyerHead ();
			head.Go = headObject;
			head.sl_hp=NGUITools.FindInChild<UISlider>(headObject,"sld_hp");
			head.hp=NGUITools.FindInChild<UILabel>(headObject,"sld_hp/hp");
			head.hp.text=LanguageManager.GetWord("CrossTeamDuelFightView_110");
			head.head = NGUITools.FindInChild<UISprite> (headObject, "icon_touxiang");
			head.head.IsGray = true;
			head.name = NGUITools.FindInChild<UILabel> (headObject, "name");
			headObject.SetActive (vo != null);
			if (vo != null) {
				head.head.atlas = AtlasManager.Instance.GetAtlas ("CommonIcon");
				head.head.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(vo.job);
				head.name.text = vo.Name;
			}
			return head;
		}
		/// <summary>
		/// Returns a point offset from the local player's head, e.g. localPosition (100, 200) gives
		/// (83, 130, 0); returns Vector3.zero when the local player was found in neither team.
		/// </summary>
		public Vector3 getMyHeadPos()
		{
			if(this.myHead.Go!=null)
			{
				Vector3 pos=this.myHead.Go.transform.localPosition;
				return new Vector3(pos.x-17,pos.y-70,0);
			}
			return Vector3.zero;
		}

		/// <summary>
		/// PalyerHead is passed by value, but its fields are widget references, so these changes
		/// still reach the widgets on screen.
		/// </summary>
		private void SetHeadData(PalyerHead head,PlayerVo vo)
		{
			head.head.IsGray = true;
			head.name.color = ColorConst.GRAY_COLOR;
			if (vo == null) {
				return;
			}
			Singleton<RoleRebornControl>.Instance.setLvView (vo.Level, head.Go, "[FFFFFF]");
			// A zero Hp means the entry is still a placeholder or was flagged for reload, so the
			// HP bar and text stay as they are and the head stays gray.
			if(vo.Hp==0)
			{
				//second update
				return;
			}
			// Example: CurHp 300 of Hp 1200 sets the slider to 0.25; a dead player with CurHp 0
			// gets a red name and keeps the gray icon.
			head.sl_hp.value = (float)vo.CurHp / vo.Hp;
			head.hp.text =vo.CurHp.ToString ();
			if (vo.CurHp <= 0) {
				head.name.color = ColorConst.RED_COLOR;
			} else {
				head.name.color = ColorConst.WHITE_COLOR;
				head.head.IsGray = false;
			}
		}

		private float next = 0;
		protected override void HandleAfterOpenView ()
		{
			// Cleared so that getMyHeadPos returns zero unless the local player is found in the
			// loop below.
			myHead.Go = null;
			for(int i=0;i<3;++i)
			{
				left[i]=null;
				right[i]=null;
				// A team with fewer than three players leaves the remaining slots null, and
				// initPalyerHead hides those heads.
				if(i<Singleton<CrossTeamDuelMode>.Instance.matchResult.left.Count)
				{
					left[i]=PMdMatchPlayerToPlayerVo(Singleton<CrossTeamDuelMode>.Instance.matchResult.left[i]);
				}
				if (i<Singleton<CrossTeamDuelMode>.Instance.matchResult.right.Count)
				{
					right[i] =PMdMatchPlayerToPlayerVo(Singleton<CrossTeamDuelMode>.Instance.matchResult.right[i]);
				}
				leftHead[i]=initPalyerHead(FindChild("a" + i),left[i]);
				rightHead[i]=initPalyerHead(FindChild("b" + i),right[i]);
				if (left[i] != null && left[i].Id == MeVo.instance.Id) {
					myHead = leftHead [i];
				}
				else if (right[i] != null && right[i].Id== MeVo.instance.Id)
				{
					myHead = rightHead [i];
				}
			}
		}
		private PlayerVo PMdMatchPlayerToPlayerVo(PCustomDataType.PMdMatchPlayer mp)
		{
			PlayerVo p = new PlayerVo ();
			p.Id = mp.roleId;
			p.job = mp.job;
			p.Name = mp.name;
			return p;
		}

		public bool TryOpen(BattleView battle)
		{
			// Only a cross-team duel map opens this view; the timer label is hidden here until
			// Update decides whether to show it, and false is returned without any change
			// otherwise.
			if (MapParser.Instance.IsCrossTeamDuel) {
                PkStartCountdownControl.SetGameControl(false);
				battle.OpenTopView();
				this.OpenView();
				remainTimeLabel.gameObject.SetActive(false);
				Singleton<ChangeCamaraTORView> .Instance.OpenView();
				return true;
			}
			return false;
		}

		public override void Update ()
		{
			// Runs the body at most once per second of real time, whatever the time scale.
			if (Time.realtimeSinceStartup - next < 0)
				return;
			next = Time.realtimeSinceStartup + 1;
			for(int i=0;i<3;++i)
			{
				if(left[i]!=null&&left[i].Hp==0)
				{
					var mapPlayer=AppMap.Instance.GetPlayer(left[i].Id.ToString());
					if(mapPlayer!=null)
					{
						left[i]=mapPlayer.GetMeVoByType<PlayerVo>();
					}
				}
				SetHeadData(leftHead[i],left[i]);
			}
			for(int i=0;i<3;++i)
			{
				if(right[i]!=null&&right[i].Hp==0)
				{
					var mapPlayer=AppMap.Instance.GetPlayer(right[i].Id.ToString());
					if(mapPlayer!=null)
					{
						right[i]=mapPlayer.GetMeVoByType<PlayerVo>();
					}
				}
				SetHeadData(rightHead[i],right[i]);
			}
			// When MapMode.expire equals 999999 the timer is hidden; any other value shows the
			// label and refreshes it.
			if (MapMode.expire == 999999) {
				this.remainTimeLabel.gameObject.SetActive(false);
			}
			else {
				this.remainTimeLabel.gameObject.SetActive(true);
				this.SetLeftTimeValue ();
			}
		}

		private void SetLeftTimeValue()
		{
			// Worked example: 125 seconds left gives "02:05"; a negative difference is clamped to
			// "00:00"; minutes are not capped, so 6000 seconds shows "100:00".
			var time = MapMode.EndTimestamp - com.game.module.SystemData.ServerTime.Instance.Timestamp;
			
			if (time < 0)
			{
				time = 0;
			}
			
			int minute = time / 60;
			string minuteString = minute < 10 ? "0" + minute : minute + string.Empty;
			
			int second = time % 60;
			string secondString = second < 10 ? "0" + second : second + string.Empty;
			
			remainTimeLabel.text = minuteString + ":" + secondString;
		}
		public override void RegisterUpdateHandler ()
		{
			Singleton<MapMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
		}

		public override void CancelUpdateHandler ()
		{
			Singleton<MapMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
		}
		void dataUpdatedWithParam (object sender, int code,object param)
		{
			// Code 41000 carries a list of role ids; zeroing Hp on the matching entries makes the
			// next Update reload them from the map.
			if (code == 41000)
			{
				List<ulong> ids=(List<ulong>)param;
				if(ids.Count==0)
					return;
				for(int i=0;i<3;++i)
				{
					if(left[i]!=null&&ids.FindIndex(id=>id==left[i].Id)>=0)
					{
						left[i].Hp=0;
					}
					if(right[i]!=null&&ids.FindIndex(id=>id==right[i].Id)>=0)
					{
						right[i].Hp=0;
					}
				}
			}
		}


    }
}
