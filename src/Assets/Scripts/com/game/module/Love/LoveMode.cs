/*
 * Holds client-side state for the love and partner feature and turns server data into update
 * events. Each Update method or internal setter stores what it received, then calls DataUpdate or
 * DataUpdateWithParam with one of the UPDATE_ codes below. Partner skills are built once from
 * config and then patched in place by later skill messages, and each patch recomputes the skill
 * tip flag, which goods changes also mark stale. Incoming love requests, a deferred lover effect
 * and a visitor notice wait in fields until ShowLoveReq shows them one per call. ResetConfirm puts
 * back an item whose dialog is still open, so it can be shown again.
 */
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.map;
using Proto;
using com.game.module.Baby;
using Com.Game.Module.Friend;
using com.game;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.module.Love;
using com.game.vo;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveMode : BaseMode<LoveMode>
    {
		/// <summary>
		/// Set from outside; on its own it makes ShowTips true, with no love-id check.
		/// </summary>
		public bool ZoneMsgTip;

		public const int SHOW_TYPE_SHARE = 1;

		public const int SHOW_TYPE_PHOTO = 2;

		/// <summary>
		/// Zone messages in display order: UpdateMsg(list) puts a fresh batch in front, the paged
		/// UpdateMsg appends, and DelMsg removes one entry by id.
		/// </summary>
		public List<PCustomDataType.PZoneMessage> listMsg = new List<PCustomDataType.PZoneMessage>();

		public List<PCustomDataType.PLoveLog> listLog = new List<PCustomDataType.PLoveLog>();

		/// <summary>
		/// Ids of intimacy rewards already claimed; read by getRewardGetStatus and CanUseCallLover.
		/// </summary>
		public List<byte> intimateRewardlist = new List<byte>();

		/// <summary>
		/// City text, set by UpdateZoneInfo for any role's zone and by UpdateCity.
		/// </summary>
		public string constName = string.Empty;

		/// <summary>
		/// Update codes passed with DataUpdate and DataUpdateWithParam; listeners tell events apart
		/// by these values, so each one must stay distinct.
		/// </summary>
		public const int UPDATE_INFO = 0;

		public const int UPDATE_MESSAGE = 1;

		public const int UPDATE_POPULARITY = 2;

		public const int UPDATE_GIFT = 3;

		public const int UPDATE_SIGN = 4;

		public const int UPDATE_REQ_LOVE = 5;

		public const int UPDATE_LOVE_LOG = 6;

		public const byte UPDATE_DEL_MSG = 7;

		public const byte UPDATE_SET_FRILIMIT = 8;

		public const int UPDATE_INTIMATE_REWARD = 12;

		public const int UPDATE_INTIMATE_REWARD_SUCCED = 13;

		public const int UPDATE_CALLCOUNT = 17;

		public const int UPDATE_MOUNT_INFO = 18;

		public const int UPDATE_MOUNT = 19;

		public const byte UPDATE_ZONE_LOG = 20;

		public const byte UPDATE_CITY = 21;

		public const byte UPDATE_SEX = 22;

		public const int UPDATE_BELIKE = 23;

		public const int UPDATE_SKILL_LIST = 24;

		public const int UPDATE_SKILL_FEED_SUM = 25;

		public const int UPDATE_SKILL_ITEM = 26;

		public const int UPDATE_SKILL_SHOW = 27;

		/// <summary>
		/// FIFO of incoming love requests: AddLoveReq enqueues, ShowLoveReq dequeues one per call,
		/// and ResetConfirm re-enqueues one whose dialog was still open.
		/// </summary>
		private Queue<LoveReqVO> reqLoveList = new Queue<LoveReqVO>();

		/// <summary>
		/// The player's own love state, written only when a zone-info message is for the player's
		/// own role.
		/// </summary>
		public LoveState state;

		public bool IsFriLimit;

		/// <summary>
		/// Null until getPartnerSkills first builds it from config; after that the same list is
		/// kept and its entries are updated in place.
		/// </summary>
		private List<PartnerSkillVO> partnerSkills;

		private List<uint> skillids;

		public new enum ZoneLogType
		{
			Visit = 1,
			Like,
			SayLove
		}

		public new enum GetStatus
		{
			geted,
			canGet,
			cannotGet
		}

		public List<PCustomDataType.PZoneLog> listZoneLog { get; private set; }

		public byte CallCount { get; set; }

		/// <summary>
		/// Subscribes for the life of the instance; any goods update only marks the skill tip
		/// stale, so the next ShowSkillTip read recomputes it.
		/// </summary>
		public LoveMode()
        {
			Singleton<GoodsMode>.Instance.dataUpdated += OnGoodsUpdate;
		}

		public List< uint> showSkills
        {
			get { return skillids; }
			private set { skillids = value; }
        }

		private void OnGoodsUpdate(object sender, int code)
        {
			if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
				needCheckShowSkillTip = true;
            }
        }

		/// <summary>
		/// All three checks must pass: both open checks for function 259, and the player not being
		/// in the SingleDog state.
		/// </summary>
		public bool isOpenLoveSkill()
        {
			return OpenLevelLimitManager.CheckOpenState(259, false) && GameConfig.isFuncOpen(259) && !(MeVo.instance.loveState == LoveState.SingleDog);
		}

		/// <summary>
		/// Builds one PartnerSkillVO per SysPartnerSkillVo row on the first call and returns that
		/// cached list afterwards, so config is read once.
		/// </summary>
		public List<PartnerSkillVO> getPartnerSkills()
        {
			if (partnerSkills == null)
            {
				partnerSkills = new List<PartnerSkillVO>();
				var l = BaseDataMgr.instance.GetDataListByType<SysPartnerSkillVo>();
				foreach(var sys in l)
                {
					var vo = new PartnerSkillVO(sys);
					partnerSkills.Add(vo);
                }
            }

			return partnerSkills;
        }

		/// <summary>
		/// Applies a full skill list: matching ids are updated in place and unknown ids are
		/// skipped, then a single UPDATE_SKILL_LIST event fires and the tip is recomputed.
		/// </summary>
		public void updatePartnerSkills(List<PCustomDataType.PLoveSkill> list)
        {
			partnerSkills = getPartnerSkills();
			foreach(var skill in list)
            {
				var vo = partnerSkills.Find(o => o.id == skill.id);
				if (vo != null)
				vo.updatePSkill(skill);
			}

			DataUpdateWithParam(UPDATE_SKILL_LIST, null);
            checkLoveSkillTip();
		}

        /// <summary>
        /// Sets the tip true as soon as any skill can upgrade or be fed, otherwise false; when the
        /// feature is closed it returns early and leaves the previous value.
        /// </summary>
        private void checkLoveSkillTip()
        {
			if (!isOpenLoveSkill())
				return;

			partnerSkills = getPartnerSkills();
			foreach (var vo in partnerSkills)
			{
				if (vo.canUpgrade || vo.canFeed)
				{
					ShowSkillTip = true;
					return;
				}
			}

			ShowSkillTip = false;
		}

		/// <summary>
		/// Unlike updatePartnerSkills, this raises UPDATE_SKILL_ITEM once for each matched skill
		/// and passes that skill as the parameter.
		/// </summary>
		public void updatePartnerSkill(List<PCustomDataType.PLoveSkill> list)
		{
			partnerSkills = getPartnerSkills();
			foreach (var skill in list)
			{
				var vo = partnerSkills.Find(o => o.id == skill.id);
				if (vo != null)
                {
					vo.updatePSkill(skill);
					DataUpdateWithParam(UPDATE_SKILL_ITEM, vo);
				}
					
			}

			checkLoveSkillTip();
		}

		public void updatePartnerSkillProgress(byte id, uint sum)
        {
			partnerSkills = getPartnerSkills();
			var vo = partnerSkills.Find(o => o.id == id);
			vo.updateProgress(sum);
			DataUpdateWithParam(UPDATE_SKILL_FEED_SUM, null);
			checkLoveSkillTip();
		}

		/// <summary>
		/// Keeps the caller's list object itself as the shown-skill ids.
		/// </summary>
		public void updateShowSkill(List<uint> skillids)
        {
			showSkills = skillids;
			DataUpdate(UPDATE_SKILL_SHOW);
        }

		public bool IsShowIcon
		{
			get
			{
				// True whenever ShowLoveReq has something to show: a queued request, a visitor
				// notice or a deferred lover effect.
				return reqLoveList.Count > 0 || visitor != null || waitPlayEffectRoleVo != null;
			}
		}

		public override bool ShowTips
		{
			get
			{
				// && binds tighter than ||, so the love-id check covers only the bracketed group;
				// for example, with loveId 0 and ZoneMsgTip set, this still returns true.
				return (ShowLoveHomeTips || ShowRewardTips || Singleton<LoveMissionMode>.Instance.ShowTips)
					&& MeVo.instance.loveId != 0L || ZoneMsgTip || ShowSkillTip;
			}
		}

		public bool ShowLoveHomeTips
		{
			get
			{
				return Singleton<BabyMode>.Instance.ShowTips && MeVo.instance.loveId != 0L;
			}
		}

		private bool _ShowSkillTip;

		private bool needCheckShowSkillTip;
		
		public bool ShowSkillTip
		{
			get
			{
				// A goods change only sets the flag; the first read after it runs
				// checkLoveSkillTip once and clears the flag.
				if (needCheckShowSkillTip)
                {
					needCheckShowSkillTip = false;
					checkLoveSkillTip();
				}

				return _ShowSkillTip;
			}
			private set
			{
				_ShowSkillTip = value;
			}
		}

		/// <summary>
		/// SingleDog gives a fixed word. Any other state gives name, then a connector word, then
		/// GetLoveCallName(state), which is empty for states other than Love and Married.
		/// </summary>
		public string GetLoveState(LoveState state,string name)
		{
			if(state == LoveState.SingleDog)
			{
				return LanguageManager.GetWord("LoveMode_100");
			}
			return string.Format(name + LanguageManager.GetWord("LoveMode_200") + GetLoveCallName(state));
		}

		public string GetLoveCallName(LoveState state)
		{
			switch(state)
			{
				case LoveState.Love:
					return LanguageManager.GetWord("LoveMode_300");
				case LoveState.Married:
					return LanguageManager.GetWord("LoveMode_400");
				default:
					return string.Empty;
			}
		}

		public string GetStateName(LoveState state)
		{
			switch(state)
			{
				case LoveState.Married:
					return LanguageManager.GetWord("LoveMode_500");
				case LoveState.Love:
					return LanguageManager.GetWord("LoveMode_500");
				default:
					return string.Empty;
			}
		}
        
		/// <summary>
		/// Returns the relationship text of the first config row, in dictionary enumeration order,
		/// whose intimate threshold is at least the given value; for example, rows 100 and 500 with
		/// intimacy 120 give the 500 row's text. Above every threshold it returns empty.
		/// </summary>
		public string GetIntimateDesc(uint intimate)
		{
			Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
			foreach(SysIntimateTargetVo vo in dic.Values)
			{
				if(intimate <= vo.intimate)
				{
					return vo.relationship;
				}
			}
			return string.Empty;
		}

		internal void UpdateZoneInfo(ZoneInfoMsg_76_1 msg)
		{
			if(msg.roleId == MeVo.instance.Id)
			{
				state = (LoveState)msg.state;
			}
			constName = msg.city;
			DataUpdateWithParam(UPDATE_INFO, msg);
		}

		internal void UpdateSign(string sign)
		{
			DataUpdateWithParam(UPDATE_SIGN, sign);
		}

		public const int ID_MAP = 43000;

		public List<uint> mountInfo;

		/// <summary>
		/// Re-raises UPDATE_MOUNT_INFO with the current list, which is null until
		/// UpdateMountInfo(List) has run.
		/// </summary>
		internal void UpdateMountInfo()
		{
			DataUpdateWithParam(UPDATE_MOUNT_INFO, mountInfo);
		}

		/// <summary>
		/// Adds a mount only when the list is loaded and the id is new, then broadcasts both the
		/// whole list and the single id. A duplicate id or an unloaded list raises nothing.
		/// </summary>
		internal void UpdateMountInfo(uint id)
        {
			if (mountInfo != null && !mountInfo.Contains(id))
			{
				mountInfo.Add(id);
				DataUpdateWithParam(UPDATE_MOUNT_INFO, mountInfo);
				DataUpdateWithParam(UPDATE_MOUNT, id);
			}
				
		}

		/// <summary>
		/// Keeps the caller's list, so later single-id additions change that same list object.
		/// </summary>
		internal void UpdateMountInfo(List<uint> data)
		{
			mountInfo = data;
			DataUpdateWithParam(UPDATE_MOUNT_INFO, data);
		}

		internal void UpdateLoveLog(List<PCustomDataType.PLoveLog> logList)
		{
			listLog = logList;
			DataUpdate(UPDATE_LOVE_LOG);
		}

		internal void UpdateIntimateReward(List<byte> list)
		{
			intimateRewardlist = list;
			// Reward tips are recomputed before the event, so listeners read a current
			// ShowRewardTips.
			checkRewardCanGet();
			DataUpdate(UPDATE_INTIMATE_REWARD);
		}

		internal void IntimateRewardSucced(byte id)
		{
			// A duplicate id is not added twice, but the tip recompute and the success event still
			// run.
			if(intimateRewardlist.IndexOf(id) == -1)
			{
				intimateRewardlist.Add(id);
			}
			checkRewardCanGet();
			DataUpdateWithParam(UPDATE_INTIMATE_REWARD_SUCCED, id);
		}

		internal void UpdateCallCount(byte leftCount)
		{
			CallCount = leftCount;
			DataUpdate(UPDATE_CALLCOUNT);
		}

		internal void UpdateMsg(List<PCustomDataType.PZoneMessage> list)
		{
			// Prepends the batch: the incoming list gets the old messages appended and becomes
			// listMsg, so old [a,b] and new [c] give [c,a,b]. The caller's list object is modified
			// and kept.
			list.AddRange(listMsg);
			listMsg = list;
			DataUpdate(UPDATE_MESSAGE);
		}

		internal void UpdatebeLike(uint popularity)
		{
			DataUpdateWithParam(UPDATE_BELIKE, popularity);
		}

		internal void UpdateLike(uint popularity)
		{
			DataUpdateWithParam(UPDATE_POPULARITY, popularity);
		}

		/// <summary>
		/// Paged load: stores page and pageSum, then appends the page's messages after the existing
		/// ones.
		/// </summary>
		internal void UpdateMsg(byte page,byte pageSum,List<PCustomDataType.PZoneMessage> list)
		{
			this.page = page;
			this.pageSum = pageSum;
			listMsg.AddRange(list);
			DataUpdate(UPDATE_MESSAGE);
		}
        public void EnterLoveScene()
        {
			// Inside ID_MAP already, only a message is shown; otherwise a scene change to ID_MAP
			// is requested.
			if(MapParser.Instance.MapId == ID_MAP)
            {
				MessageManager.Show(LanguageManager.GetWord("LoveMode_700"));
				return;
            }
			Singleton<MapMode>.Instance.changeScene(ID_MAP);
        }

		public byte page { get; private set; }

		public byte pageSum { get; private set; }

		SysPriceVo priceVo;
		public uint GetGiftPrice()
		{
			// Config row 4706 is fetched on the first call and cached; the price is the first
			// entry of its diam list.
			priceVo = priceVo ?? BaseDataMgr.instance.GetDataById<SysPriceVo>(4706);

			return priceVo.diam[0];
		}

		internal void UpdateGift(uint gift)
		{
			DataUpdateWithParam(UPDATE_GIFT, gift);
		}



		/// <summary>
		/// Nothing is sent unless the player confirms; on OK the waiting view opens before the
		/// request goes to LoveControl.
		/// </summary>
		public void SayLove(ulong roleID,string name)
		{
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("LoveMode_800") + "[da08f3]" + name + LanguageManager.GetWord("LoveMode_900"),ConfirmMgr.OK_CANCEL,delegate()
			{
				Singleton<WaitingView>.Instance.OpenView();
				Singleton<LoveControl>.Instance.SayLove(roleID);
			});
		}

		public void SayGoodsBye()
		{
			ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("LoveMode_1000"), "[da08f3]", MeVo.instance.loveName, string.Format("[FED600]{0}[-]", PriceConst.NormalPartedCost)) ,ConfirmMgr.OK_CANCEL, delegate ()
            {
				// OK sends SayGoodBye with false here, while IsForceParted sends true and quotes
				// the forced-parting cost instead.
				Singleton<LoveControl>.Instance.SayGoodBye(1, false);
            });
		}

		/// <summary>
		/// Each push is queued, not shown at once; ShowLoveReq presents it later.
		/// </summary>
		public void AddLoveReq(LovePushRequestMsg_77_4 msg)
		{
			LoveReqVO vo = new LoveReqVO(msg.roleId, msg.name);
			reqLoveList.Enqueue(vo);
			DataUpdate(UPDATE_REQ_LOVE);
		}

		LoveReqVO loveReqVo;
		private ConfirmView loveConfirm;
		/// <summary>
		/// Shows at most one pending item per call, in priority order: the oldest queued request,
		/// then a deferred lover effect, then a visitor notice. The request or visitor that is
		/// shown is remembered with its dialog, so ResetConfirm can restore it.
		/// </summary>
		public void ShowLoveReq()
		{
			if(reqLoveList.Count > 0)
			{
				LoveReqVO vo = reqLoveList.Dequeue();
				loveReqVo = vo;
				loveConfirm = ConfirmMgr.Instance.ShowSelectOneAlert(
					string.Format(string.Concat("[url=LINK_EVENT_OPEN_ROLE_VIEW#", vo.roleId, LanguageManager.GetWord("LoveMode_1100")),
					"[da08f3]", vo.name), ConfirmMgr.SELECT_ONE,
				delegate ()
            {
					Singleton<LoveControl>.Instance.AnwserRequestLove(vo.roleId, true);
            },LanguageManager.GetWord("LoveMode_1200"),
				delegate()
            {
					Singleton<LoveControl>.Instance.AnwserRequestLove(vo.roleId, false);
				},LanguageManager.GetWord("LoveMode_1300"));
			}
			else if (waitPlayEffectRoleVo != null)
            {
				PlayLoverEffect(waitPlayEffectRoleVo.item1, waitPlayEffectRoleVo.item2, waitPlayEffectRoleVo.item3);
				waitPlayEffectRoleVo = null;
			}
			else if(visitor != null)
			{
				ulong roleID = visitor.roleId;
				visitorReqVo = visitor;
				visitorConfirm = ConfirmMgr.Instance.ShowOkAlertClose(string.Format(LanguageManager.GetWord("LoveMode_1400"), "[da08f3]", visitor.name), ConfirmMgr.OK,
					delegate ()
                {
						Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone, roleID);
				},string.Empty);
				// The visitor field is cleared, but visitorReqVo keeps the entry until
				// ResetConfirm decides whether to restore it.
				visitor = null;
			}
		}

		private LoveReqVO visitorReqVo;
		private ConfirmView visitorConfirm;
		public LoveReqVO visitor;
		 public bool ShowRewardTips;
		/// <summary>
		/// For each tracked dialog still open, its item is put back and the dialog is closed: a
		/// request goes to the back of the queue, and the visitor returns to visitor. The tracking
		/// fields are cleared either way.
		/// </summary>
		public void ResetConfirm()
		{
			if (loveConfirm != null)
			{
				if (loveReqVo != null && loveConfirm.isOpen == true)
				{
					reqLoveList.Enqueue(loveReqVo);
					loveConfirm.CloseView();
				}
				loveReqVo = null;
				loveConfirm = null;
			}

			if (visitorConfirm != null)
			{
				if (visitorReqVo != null && visitorConfirm.isOpen == true)
				{
					visitor = visitorReqVo;
					visitorConfirm.CloseView();
				}
				visitorReqVo = null;
				visitorConfirm = null;
			}
		}

		public void ShowGoodByeReq(LovePushRequestMsg_77_4 msg)
        {
			ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("LoveMode_1500"), "[da08f3]", msg.name),
				ConfirmMgr.SELECT_ONE,delegate()
			{
				Singleton<LoveControl>.Instance.AnwserRequestParted(msg.roleId,true);
			},LanguageManager.GetWord("LoveMode_1600"),
		delegate()
			{
				Singleton<LoveControl>.Instance.AnwserRequestParted(msg.roleId, false);
			},LanguageManager.GetWord("LoveMode_1700"));
		}

		public void IsForceParted(LovePushAnwserMsg_77_5 msg)
        {
			ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("LoveMode_1800"), "[da08f3]", msg.role.name,string.Format("[FED600]{0}[-]", PriceConst.ForcePartedCost)),ConfirmMgr.SELECT_ONE,delegate ()
            {
				Singleton<LoveControl>.Instance.SayGoodBye(1, true);
            });
		}

		private LoverSuccEffect loverEffect;
		/// <summary>
		/// Both roles and the marry flag of an effect waiting to play, stored by CacheLoveEffect or
		/// when PlayLoverEffect cannot run yet.
		/// </summary>
		Tuple<PCustomDataType.PMapRole, PCustomDataType.PMapRole, bool> waitPlayEffectRoleVo;

		public float SendTime;

		/// <summary>
		/// Stores the effect without trying to play it; ShowLoveReq plays it once no love request
		/// is queued.
		/// </summary>
		public void CacheLoveEffect(PCustomDataType.PMapRole roleVoA = null, PCustomDataType.PMapRole roleVoB = null, bool isMarry = false)
        {
			waitPlayEffectRoleVo = new Tuple<PCustomDataType.PMapRole, PCustomDataType.PMapRole, bool>(roleVoA, roleVoB, isMarry);
		}
        /// <summary>
        /// While the scene is changing or the current map's type is not 1, the arguments are stored
        /// for later and nothing is built. Only one effect runs at a time, so a call made during an
        /// active effect is dropped. A null role uses the player's own appearance.
        /// </summary>
        public void PlayLoverEffect(PCustomDataType.PMapRole roleVoA = null, PCustomDataType.PMapRole roleVoB = null,bool isMarry = false)
		{
			if (Singleton<MapMode>.Instance.IsChangingScene || MapParser.Instance.MapVo.type != 1) 
			{
				waitPlayEffectRoleVo = new Tuple<PCustomDataType.PMapRole, PCustomDataType.PMapRole, bool>(roleVoA, roleVoB, isMarry);
				return;
			}

			if (loverEffect != null)
				return;

			GameObject go = new GameObject("LoverCamera");
			loverEffect = go.AddComponent<LoverSuccEffect>();
			MeVo meVo = MeVo.instance;
			RoleDisplay roleA = new RoleDisplay();
			if(roleVoA == null)
			{
				roleVoA = ConvertMeVoToMapRole(meVo);
			}
			roleA.CreateRole(roleVoA.job, roleVoA.weapon, roleVoA.weaponStar, roleVoA.fashion, roleVoA.fashionStar, roleVoA.wing,roleVoA.wingAwakeLevel, delegate(GameObject nGo)
			{
				Transform trans = nGo.transform;
				// Role A is placed at the local origin under the player's parent transform and on
				// the player's layer.
				trans.parent = AppMap.Instance.me.GoBase.transform.parent;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
				trans.localScale = Vector3.one;
				nGo.layer = AppMap.Instance.me.GoBase.layer;
				loverEffect.SetTargetA(nGo.transform);
			},isMarry ? 2 : 1);
			RoleDisplay roleB = new RoleDisplay();
			if(roleVoB == null)
			{
				roleVoB = ConvertMeVoToMapRole(meVo);
			}
			roleB.CreateRole(roleVoB.job, roleVoB.weapon, roleVoB.weaponStar, roleVoB.fashion, roleVoB.fashionStar, roleVoB.wing,roleVoB.wingAwakeLevel, delegate(GameObject nGo)
			{
				loverEffect.SetTargetB(nGo.transform);
			},isMarry ? 2 : 1);
			// Clearing loverEffect on finish lets the next effect start; the message uses role A's
			// name and the player's state name.
			loverEffect.EffectFinish = delegate ()
			  {
				  loverEffect = null;
				  MessageManager.Show(string.Format(LanguageManager.GetWord("LoveMode_1900"), roleVoA.name, Singleton<LoveMode>.Instance.GetStateName(MeVo.instance.loveState)));
			  };
		}

		/// <summary>
		/// Copies only the appearance fields and the name; other PMapRole fields keep their
		/// defaults.
		/// </summary>
		public PCustomDataType.PMapRole ConvertMeVoToMapRole(MeVo meVo)
        {
			return new PCustomDataType.PMapRole()
			{
				job = meVo.job,
				weapon = meVo.WeaponId,
				weaponStar = meVo.WeaponStar,
				fashion = meVo.fashionId,
				fashionStar = meVo.FashionStar,
				wing = meVo.WingId,
				wingAwakeLevel = meVo.WingStar,
				name = meVo.Name
			};
		}

		private void OnModelLoadComplete(GameObject go)
		{
			loverEffect.SetTargetB(go.transform);
		}

        internal bool InLoveScene()
        {
			return MapParser.Instance.MapId == ID_MAP;
        }

		/// <summary>
		/// False for single players; otherwise true only if some claimed reward's config row has
		/// type 3.
		/// </summary>
		public bool CanUseCallLover()
        {
			if (MeVo.instance.IsSingleDog)
				return false;

			bool canUse = false;
            foreach (var rewardid in intimateRewardlist)
			{
				var sysReward = BaseDataMgr.instance.GetDataById<SysLoveRewardVo>(rewardid);
				if (sysReward.type == 3)
				{
					canUse = true;
					break;
				}
			}

			return canUse;
		}

        internal void DelMsg(uint msgId)
        {
			// Searches from the end and removes only the first match found; the delete event fires
			// even when no message has that id.
			for(int i = listMsg.Count -1;i >= 0 ;i--)
            {
				if (listMsg[i].id == msgId)
				{
					listMsg.RemoveAt(i);
					break;
				}
			}
			DataUpdateWithParam(UPDATE_DEL_MSG, msgId);
		}

		internal void SetFriLimit(bool isFriLimit)
		{
			IsFriLimit = isFriLimit;
			DataUpdate(UPDATE_SET_FRILIMIT);
		}

		internal void UpdateZoneLog(List<PCustomDataType.PZoneLog> list)
		{
			listZoneLog = list;
			DataUpdate(UPDATE_ZONE_LOG);
		}

		internal void UpdateCity(string city)
        {
			constName = city;
			DataUpdateWithParam(UPDATE_CITY, city);
        }

		public enum ZoneSex
        {
			Not=0,
			Male=1,
			Female=2
        }

		internal void UpdateSex(byte sex)
		{
			DataUpdateWithParam(UPDATE_SEX, (ZoneSex)sex);
		}

		/// <summary>
		/// Clears the tip first. When the player has a partner, it reads the partner's intimacy
		/// from the friend list and sets the tip if any reward row is claimable.
		/// </summary>
		private void checkRewardCanGet()
        {
			ShowRewardTips = false;
			if (MeVo.instance.loveId == 0uL)
				return;
            
			PCustomDataType.PRelationInfo friend = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
			uint intimate = friend.intimate;
			List<SysLoveRewardVo> sysList = BaseDataMgr.instance.GetDataListByType<SysLoveRewardVo>();
			foreach (SysLoveRewardVo sysData in sysList)
			{
				GetStatus stauts = getRewardGetStatus(sysData,intimate);
				if(stauts == GetStatus.canGet)
                {
					ShowRewardTips = true;
					break;
                }
			}
		}

		/// <summary>
		/// Claimed status is checked before the threshold. For example, a row needing 100 with
		/// intimacy 120 is canGet, or geted if its id is already in intimateRewardlist, and below
		/// 100 it is cannotGet. The id is cast to byte for the lookup.
		/// </summary>
		public GetStatus getRewardGetStatus(SysLoveRewardVo sysData, uint intimate)
        {
			if (Singleton<LoveMode>.Instance.intimateRewardlist.IndexOf((byte)sysData.id) != -1)
			{
				return GetStatus.geted;
			}
			else if (intimate >= sysData.intimate)
			{
				return GetStatus.canGet;
			}
			else
			{
				return GetStatus.cannotGet;
			}
		}
	}
}
