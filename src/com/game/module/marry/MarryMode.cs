/*
 * Keeps the client's copy of the marriage state sent by the server and drives the UI that shows
 * it. MarryMode stores the wedding state, room bookings, prayers, guests, applicants and invite
 * counts. After each update it raises DataUpdate with one of its UPDATE_ codes so registered views
 * can refresh. It also runs the wedding cutscene, moving every other player to fixed spots, and
 * schedules timed firework effects. MarryNameListView lists friends by intimacy so one can be
 * picked as a proposal target. MarryOrderRoomView asks MarryControl for room info, then rebuilds
 * its rows from MarryMode's room list and booked room id whenever UPDATE_ORDERROOM arrives.
 */
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.marry
{
	using LoveMode = Assets.Scripts.com.game.module.Love.LoveMode;

	public class MarryMode : BaseMode<MarryMode>
	{
		/// <summary>
		/// Codes passed to DataUpdate; each view compares the code it receives against these to
		/// decide what to redraw.
		/// </summary>
		public const int UPDATE_ORDERROOM = 1;

		public const int UPDATE_MARRY_STATE = 2;

		public const int UPDATE_PRAYINFO = 3;

		public const int UPDATE_WEDDINGS = 4;

		public const int UPDATE_INVITEDATA = 5;

		public const int UPDATE_INVITENUM = 6;

		public const int UPDATE_FIREWORKSINFO = 7;

		public const int UPDATE_CANDYPRICEINFO = 8;

		public const int UPDATE_SPRINKLETIME = 9;

		public const int UPDATE_LOVE_ONLINE = 21;

		public const int UPDATE_LOVE_INFO = 22;

		/// <summary>
		/// Values of the state field in the wedding state message. States 1 to 3 count as an active
		/// wedding for the button, the activity button and the click handler; state 4 does not.
		/// </summary>
		public const int WeddingState_Ready = 1;

		public const int WeddingState_Start = 2;

		public const int WeddingState_Starting = 3;

		public const int WeddingState_End = 4;

		public List<PMarryRoom> MarryRoomList
		{
			get;
			private set;
		}

		/// <summary>
		/// Role ids of the two partners in the current wedding, copied from the last state message.
		/// The click handler, the cutscene and IsMarryPlayer compare players against them.
		/// </summary>
		public ulong MarryIdA
		{
			get;
			private set;
		}

		public ulong MarryIdB
		{
			get;
			private set;
		}

		/// <summary>
		/// Last wedding state message, or null before one arrives or after OnReConnect. Its
		/// countdown holds an absolute time, not the relative value that was received.
		/// </summary>
		public MarryWeddingStateMsg_61_29 MarryWeddingStateMsg
		{
			get;
			private set;
		}

		public bool IsPray
		{
			get;
			private set;
		}

		public List<PMarryPray> MarryPrayList
		{
			get;
			private set;
		}

		public List<PMarryPray> MarryApplyList
		{
			get;
			private set;
		}

		/// <summary>
		/// Guests keyed by role id. Null until the first full list arrives, and GetMarryInviteData
		/// uses that null to decide whether to request the list.
		/// </summary>
		public Dictionary<ulong, PMarryGuest> MarryGuests
		{
			get;
			private set;
		}

		public MarryShowLogAndCurrentWeddingsMsg_61_11 MarryShowLogAndCurrentWeddingsMsg
		{
			get;
			private set;
		}

		public MarryCandyPriceInfoMsg_61_35 MarryCandyPriceInfoMsg
		{
			get;
			private set;
		}

		public MarryFireworksInfoMsg_61_37 MarryFireworksInfoMsg
		{
			get;
			private set;
		}

		/// <summary>
		/// Room the player has booked; 0 means none, which is what ClearRoom sets and what the
		/// order view tests.
		/// </summary>
		public ushort MyRoomId
		{
			get;
			private set;
		}

		public bool IsOrder
		{
			get;
			private set;
		}

		public bool IsOver
		{
			get;
			private set;
		}

		public bool ShowWeddingBtn
		{
			get
			{
				if (MarryWeddingStateMsg == null)
				{
					return false;
				}
				return MarryWeddingStateMsg.state == WeddingState_Ready || MarryWeddingStateMsg.state == WeddingState_Start || MarryWeddingStateMsg.state == WeddingState_Starting;
			}
		}

		/// <summary>
		/// Set when a proposal request is pushed and cleared when ShowReplyRequestView opens it, so
		/// each pending request opens the view only once.
		/// </summary>
		public bool IsShowRequestTips
		{
			get;
			private set;
		}

		public byte InviteLimit
		{
			get;
			private set;
		}

		public byte InviteNum
		{
			get;
			private set;
		}

		public byte EnterNum
		{
			get;
			private set;

		}

		public byte LoveInviteNum
		{
			get;
			private set;
		}

		public byte LoveEnterNum
		{
			get;
			private set;
		}

		/// <summary>
		/// The two partners get the invite view and everyone else the pray view, but only while the
		/// wedding state is Ready, Start or Starting.
		/// </summary>
		public void  OnMarryWeddingClick()
		{
			if (this.MarryWeddingStateMsg == null)
				return;
			if (this.MarryWeddingStateMsg.state != WeddingState_Ready && this.MarryWeddingStateMsg.state != WeddingState_Start && this.MarryWeddingStateMsg.state != WeddingState_Starting)
				return;
			if (MeVo.instance.Id == this.MarryIdA || MeVo.instance.Id == this.MarryIdB)
			{
				Singleton<MarryInviteView>.Instance.OpenView();
			}
			else
			{
				Singleton<MarryPrayView>.Instance.OpenView();
			}
		}

		public void  MarryWeddingState(MarryWeddingStateMsg_61_29 msg)
		{
			this.MarryWeddingStateMsg = msg;
			// Turns the relative countdown into a deadline on the realtimeSinceStartup clock by
			// changing the received message itself. For example, 300 received at realtime 1000.7
			// is stored as 1300, because the float is truncated to uint.
			this.MarryWeddingStateMsg.countdown += (uint)UnityEngine.Time.realtimeSinceStartup;
			this.MarryIdA = msg.aId;
			this.MarryIdB = msg.bId;
			// Activity button 115 is shown exactly while the state is Ready, Start or Starting,
			// the same test ShowWeddingBtn uses.
			Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn(115, msg.state == WeddingState_Ready || msg.state == WeddingState_Start || msg.state == WeddingState_Starting);
			if (msg.state == WeddingState_Start || msg.state == WeddingState_Starting)
			{
				// Only players not already on the marry map are prompted. A partner's alert names
				// the other partner, an invited guest gets a different alert, and in both cases
				// confirming changes to scene 41000.
				if (!MapParser.Instance.IsMarryMap)
				{
					if (MeVo.instance.Id == msg.aId || MeVo.instance.Id == msg.bId)
					{
                        Public.Confirm.ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_100"), string.Format("[1094e9]{0}[-]", MeVo.instance.Id == msg.aId ? msg.bName : msg.aName)), "SELECT_ONE", delegate
						{
							Singleton<com.game.module.map.MapMode>.Instance.changeScene(41000u, false, 0f, 0f, 0u, null);
						}, LanguageManager.GetWord("MarryMode_200"), null, LanguageManager.GetWord("MarryMode_300"));
					}
					else if (msg.haveInvited)
					{
                        Public.Confirm.ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("MarryMode_400"), "SELECT_ONE", delegate
						{
                            Singleton<com.game.module.map.MapMode>.Instance.changeScene(41000u, false, 0f, 0f, 0u, null);
						}, LanguageManager.GetWord("MarryMode_500"), null, LanguageManager.GetWord("MarryMode_600"));
					}
				}
			}
			DataUpdate(UPDATE_MARRY_STATE);
		}

		/// <summary>
		/// Type 1 handles a reply to a proposal; any other type handles the other branch, where
		/// agreement only shows a message and refusal offers a paid confirm.
		/// </summary>
		public void  MarryPushAnwser(byte type, PMapRole role, bool isAgree, bool isActor)
		{
			if (type == 1)
			{
				if (!isAgree)
				{
                    Public.Message.MessageManager.Show(LanguageManager.GetWord("MarryMode_700"), Public.Message.MessageManager.ShowType.NORMAL, null, false);
				}
				else
				{
					// Builds display roles for both sides in the wedding fashion for their job:
					// the partner from the pushed role, the player from MeVo. With isActor the
					// effect is cached, otherwise it plays at once.
					PMapRole partnerRole = new PMapRole();
					partnerRole.job = role.job;
					partnerRole.fashion = Singleton<Com.Game.Module.Closet.ClosetMode>.Instance.GetMarryFashionID(partnerRole.job);
					partnerRole.name = role.name;
					PMapRole selfRole = new PMapRole();
					selfRole.job = MeVo.instance.job;
					selfRole.fashion = Singleton<Com.Game.Module.Closet.ClosetMode>.Instance.GetMarryFashionID(selfRole.job);
					selfRole.name = MeVo.instance.Name;
					if (isActor)
					{
                        Singleton<LoveMode>.Instance.CacheLoveEffect(partnerRole, selfRole, true);
					}
					else
					{
                        Singleton<LoveMode>.Instance.PlayLoverEffect(partnerRole, selfRole, true);
					}
				}
			}
			else if (isAgree)
			{
                Public.Message.MessageManager.Show(LanguageManager.GetWord("MarryMode_800"), Public.Message.MessageManager.ShowType.NORMAL, null, false);
			}
			else
			{
                // Quotes the first gold entry of price record 4508 in the alert text; confirming
                // calls CallDivorce with true and the Normal type.
                SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(4508u);
				uint[] gold = dataById.gold;
                Public.Confirm.ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_900"), string.Format("[FED600]{0}[-]", gold[0] + LanguageManager.GetWord("MarryControl_500"))), "SELECT_ONE", delegate
				{
					Singleton<MarryControl>.Instance.CallDivorce(true, MarryControl.DivorceType.Normal);
				}, LanguageManager.GetWord("MarryMode_1100"), null, LanguageManager.GetWord("MarryMode_1200"));
			}
		}

		public void  UpdateMarryRoomList(List<PMarryRoom> rooms)
		{
			this.MarryRoomList = rooms;
			// Sorts the caller's list in place by roomId, ascending, and keeps that same list
			// object.
			this.MarryRoomList.Sort(delegate (PMarryRoom l, PMarryRoom r)
			{
				return l.roomId.CompareTo(r.roomId);
			});
			this.DataUpdate(UPDATE_ORDERROOM);
		}

		public void  UpdateMyRoom(ushort id, uint countDown, byte isOrder)
		{
			this.MyRoomId = id;
			// A countdown of 0 marks the booking as over, and the order view then hides the cancel
			// button.
			this.IsOver = (countDown == 0u);
			this.IsOrder = (isOrder == 1);
			this.DataUpdate(UPDATE_ORDERROOM);
		}

		public void  UpdatePrayInfo(bool isPray, List<PMarryPray> prays)
		{
			this.IsPray = isPray;
			this.MarryPrayList = prays;
			// Newest first: the comparison is reversed, so a larger time sorts earlier. The
			// caller's list is sorted as well, since it is the same object.
			prays.Sort(delegate (PMarryPray l, PMarryPray r)
			{
				return r.time.CompareTo(l.time);
			});
			this.DataUpdate(UPDATE_PRAYINFO);
		}

		public void  OnMarryShowLogAndCurrentWeddingsMsg(MarryShowLogAndCurrentWeddingsMsg_61_11 msg)
		{
			this.MarryShowLogAndCurrentWeddingsMsg = msg;
			this.DataUpdate(UPDATE_WEDDINGS);
		}

		/// <summary>
		/// Only one pending proposal request is kept. A later push overwrites these fields before
		/// the earlier one is shown.
		/// </summary>
		private byte requestType;

		private ulong roleId;

		private string name;

		public void  OnPushRequest(byte type, string name, ulong id)
		{
			this.requestType = type;
			this.name = name;
			this.roleId = id;
			this.IsShowRequestTips = true;
		}

		public void  ShowReplyRequestView()
		{
			if (this.IsShowRequestTips)
			{
				this.IsShowRequestTips = false;
                Singleton<MarryProposeView>.Instance.OpenView(2, this.name, this.roleId, this.requestType, null);
			}
		}

		public void  ClearRoom()
		{
			// Clearing the list makes the order view skip its refresh and makes onCancel find no
			// room until a new list arrives.
			this.MyRoomId = 0;
			this.MarryRoomList = null;
		}

		public string GetMarryPrayString(byte type)
		{
			switch (type)
			{
			case 1:
				return com.game.consts.ColorConst.PurpleText(LanguageManager.GetWord("MarryMode_1300"));
			case 2:
				return com.game.consts.ColorConst.OrangeText(LanguageManager.GetWord("MarryMode_1400"));
			case 3:
				return com.game.consts.ColorConst.GoldText(LanguageManager.GetWord("MarryMode_1500"));
			}
			// Any type other than 1, 2 or 3 gives null.
			return null;
		}

		/// <summary>
		/// Requests only the lists not yet loaded. Once loaded they stay cached and are only
		/// changed by the update methods below.
		/// </summary>
		public void  GetMarryInviteData()
		{
			if (this.MarryGuests == null)
			{
                Singleton<MarryControl>.Instance.GetGuestList();
			}
			if (this.MarryApplyList == null)
			{
                Singleton<MarryControl>.Instance.GetApplyList();
			}
		}

		public void  OnInviteNum(byte inviteNum, byte enterNum, byte loveInviteNum, byte loveEnterNum)
		{
			this.InviteNum = inviteNum;
			this.EnterNum = enterNum;
			LoveInviteNum = loveInviteNum;
			LoveEnterNum = loveEnterNum;
			this.DataUpdate(UPDATE_INVITENUM);
		}

		public void  UpdateInviteLimit(byte inviteNum, byte inviteLimit)
		{
			this.InviteNum = inviteNum;
			this.InviteLimit = inviteLimit;
			this.DataUpdate(UPDATE_INVITENUM);
		}

		public void  OnMarryInviteData(List<PMarryGuest> guests)
		{
			// A new dictionary replaces the old one. Duplicate role ids in the list keep the last
			// entry.
			this.MarryGuests = new Dictionary<ulong, PMarryGuest>();
			foreach (PMarryGuest guest in guests)
			{
				this.MarryGuests[guest.roleId] = guest;
			}
			this.DataUpdate(UPDATE_INVITEDATA);
		}

		public void  OnApplyList(List<PMarryPray> applyList)
		{
			this.MarryApplyList = applyList;
			this.DataUpdate(UPDATE_INVITEDATA);
		}

		/// <summary>
		/// Partial updates are ignored until a full guest list has been loaded. Each entry is
		/// inserted or overwrites the guest with the same role id.
		/// </summary>
		public void  UpdateInviteData(List<PMarryGuest> guests)
		{
			if (this.MarryGuests == null)
			{
				return;
			}
			foreach (PMarryGuest guest in guests)
			{
				this.MarryGuests[guest.roleId] = guest;
			}
			this.DataUpdate(UPDATE_INVITEDATA);
		}

		public void  UpdateInviteLimit(byte inviteLimit)
		{
			this.InviteLimit = inviteLimit;
			this.DataUpdate(UPDATE_INVITENUM);
		}

		/// <summary>
		/// Appends only applicants whose roleId is not listed yet; existing entries are kept
		/// unchanged, unlike guests. Ignored until the full apply list has been loaded.
		/// </summary>
		public void  UpdateApplyList(List<PMarryPray> applicants)
		{
			if (this.MarryApplyList == null)
			{
				return;
			}
			foreach (PMarryPray applicant in applicants)
			{
				bool alreadyListed = false;
				foreach (PMarryPray applied in this.MarryApplyList)
				{
					if (applied.roleId == applicant.roleId)
					{
						alreadyListed = true;
						break;
					}
				}
				if (!alreadyListed)
				{
					this.MarryApplyList.Add(applicant);
					
				}
			}
			this.DataUpdate(UPDATE_INVITEDATA);
		}

		public void  UpdateSprinkleTime()
		{
			this.DataUpdate(UPDATE_SPRINKLETIME);
		}

		public void  RitualReady()
		{
            Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMode_1600"), "OK_CANCEL", delegate
			{
                Singleton<MarryControl>.Instance.StartWeddingRitual();
			}, NGUIText.Alignment.Automatic);
		}

		public void  UpdateFireworksInfo(MarryFireworksInfoMsg_61_37 msg)
		{
			this.MarryFireworksInfoMsg = msg;
			this.DataUpdate(UPDATE_FIREWORKSINFO);
		}

		public void  UpdateMarryCandyPriceInfo(MarryCandyPriceInfoMsg_61_35 msg)
		{
			this.MarryCandyPriceInfoMsg = msg;
			// Raises code 8, the value of UPDATE_CANDYPRICEINFO.
			this.DataUpdate(8);
		}

		/// <summary>
		/// True from MarryStart until the story callback runs; IsOnMarryStroy also requires the
		/// marry map.
		/// </summary>
		private bool onMarryStory;

		/// <summary>
		/// Twenty-one x,z grid pairs, one per bystander slot during the cutscene; SetAllPlayer
		/// wraps around when there are more players.
		/// </summary>
		private int[,] playerPoint = new int[,]
		{
			{
				22,
				15
			},
			{
				20,
				15
			},
			{
				22,
				17
			},
			{
				20,
				13
			},
			{
				24,
				17
			},
			{
				21,
				12
			},
			{
				25,
				16
			},
			{
				23,
				11
			},
			{
				26,
				14
			},
			{
				25,
				11
			},
			{
				26,
				12
			},
			{
				26,
				11
			},
			{
				21,
				15
			},
			{
				22,
				16
			},
			{
				20,
				14
			},
			{
				23,
				17
			},
			{
				22,
				11
			},
			{
				26,
				15
			},
			{
				24,
				11
			},
			{
				26,
				14
			},
			{
				23,
				14
			}
		};

		/// <summary>
		/// Moves the bystanders before the story starts, binds story roles A and B to the two
		/// partners, then closes every view and the main view. The completion callback clears the
		/// flag and reopens the main view.
		/// </summary>
		public void  MarryStart()
		{
			this.onMarryStory = true;
			this.SetAllPlayer(false);
            Singleton<Com.Game.Module.Story.StoryMode>.Instance.SetSpecialRole("A", this.MarryIdA);
            Singleton<Com.Game.Module.Story.StoryMode>.Instance.SetSpecialRole("B", this.MarryIdB);
			ViewManager.CloseAllView(false, null);
			Singleton<com.game.module.main.MainView>.Instance.CloseView();
            Singleton<Com.Game.Module.Story.StoryControl>.Instance.MarryStart(delegate
			{
				this.onMarryStory = false;
				Singleton<com.game.module.main.MainView>.Instance.OpenView();
			});
		}

		/// <summary>
		/// Goes through the map's players in list order and skips the two partners. Each other
		/// player stops walking, is placed at the next slot and turned to a yaw of -45 degrees. The
		/// slot index rises only for moved players.
		/// </summary>
		private void  SetAllPlayer(bool bVisible)
		{
			int slotIndex = 0;
            foreach (PlayerDisplay player in AppMap.Instance.playerList)
			{
                if (player.GetVo().Id == Singleton<MarryMode>.Instance.MarryIdA || player.GetVo().Id == Singleton<MarryMode>.Instance.MarryIdB)
				{
				}
				else
				{
                    player.GetMeVoByType<PlayerVo>().Controller.StopWalk(true);
                    // A grid pair becomes a position by adding half a cell and scaling. Slot 0
                    // (22,15) gives about (14.00, 9.64), and the 22nd moved player wraps back to
                    // that same spot.
                    player.Pos((this.playerPoint[slotIndex % this.playerPoint.GetLength(0), 0] + 0.5f) * 0.62225395f, (this.playerPoint[slotIndex % this.playerPoint.GetLength(0), 1] + 0.5f) * 0.62225395f);
                    if (player.Controller != null)
                    {
                        UnityEngine.Vector3 localEulerAngles = UnityEngine.Vector3.zero;
                        localEulerAngles.y = -45f;
                        player.Controller.transform.eulerAngles = localEulerAngles;
                    }
					slotIndex++;
				}
			}
		}

		/// <summary>
		/// True only for the two partners, and only while the cutscene runs on the marry map.
		/// </summary>
		public bool IsMarryPlayer(ulong id)
		{
            if (this.IsOnMarryStroy && (id == Singleton<MarryMode>.Instance.MarryIdA || id == Singleton<MarryMode>.Instance.MarryIdB))
			{
				return true;
			}
			return false;
		}

		public bool IsOnMarryStroy
		{
			get
			{
				// Checks MapParser for null first so the property can be read before a map is
				// parsed.
				return MapParser.Instance != null && MapParser.Instance.IsMarryMap && this.onMarryStory;
			}
		}

		/// <summary>
		/// Rows of x, z and delay in seconds. Ten bursts go off in pairs every 0.2 s, from 0 to 1
		/// s.
		/// </summary>
		private float[,] firePoints = new float[,]
		{
			{
				22f,
				15f,
				0f
			},
			{
				20f,
				15f,
				0.2f
			},
			{
				22f,
				17f,
				0.2f
			},
			{
				20f,
				13f,
				0.4f
			},
			{
				24f,
				17f,
				0.4f
			},
			{
				21f,
				12f,
				0.6f
			},
			{
				25f,
				16f,
				0.6f
			},
			{
				23f,
				11f,
				0.8f
			},
			{
				26f,
				14f,
				0.8f
			},
			{
				25f,
				11f,
				1f
			}
		};

		public void  UseFireworks()
		{
			for (int i = 0; i < this.firePoints.GetLength(0); i++)
			{
				// Same half-cell scaling as the bystander slots, so the fireworks land on the same
				// grid.
				float x = (this.firePoints[i, 0] + 0.5f) * 0.62225395f;
				float z = (this.firePoints[i, 1] + 0.5f) * 0.62225395f;
				float secs = this.firePoints[i, 2];
				// x, z and secs are declared inside the loop body, so each scheduled callback
				// captures its own row's values.
				vp_Timer.In(secs, delegate
				{
                    com.game.module.effect.EffectMgr.Instance.CreateMainEffect("20054", new UnityEngine.Vector3(x, 0f, z), true, null, true, 0f, 0f, null, false, true);
				});
			}
		}

		internal void UpdateLoveInfo(MarryUpdateLoveInfoMsg_61_12 msg)
		{
			// Looks the player up by role id text. If that player is not on the map, nothing
			// changes and no update is raised.
			PlayerDisplay player = AppMap.Instance.GetPlayer(msg.roleId.ToString());
			if (player == null)
				return;
			PlayerVo meVoByType = player.GetMeVoByType<PlayerVo>();
			if (meVoByType != null)
			{
				meVoByType.loveState = (LoveState)msg.loveState;
				meVoByType.loveId = msg.loveId;
				meVoByType.loveName = msg.loveName;
			}
			DataUpdate(UPDATE_LOVE_INFO);
		}

		public void OnReConnect()
		{
			// Dropping the state makes ShowWeddingBtn false and the click handler a no-op until a
			// fresh state message arrives.
			MarryWeddingStateMsg = null;
		}
	}

	/// <summary>
	/// Friend picker for a proposal: lists friends by intimacy, and a click passes the name and id
	/// back to MarryProposeView.
	/// </summary>
	public class MarryNameListView : BaseView<MarryNameListView>
	{
		private UnityEngine.GameObject none;

		public override string url
		{
			get
			{
                return "UI/Marry/MarryNameList.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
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
			this.FindInChild<Button>("btn_close").onClick = delegate (UnityEngine.GameObject obj)
				{
					this.CloseView();
				};
			none = this.FindChild("none");
			// Copies the friend list so sorting does not reorder FriendMode's own list. With no
			// friends the none object is left in whatever state the asset gives it.
			List<PRelationInfo> friends = new List<PRelationInfo>();
			foreach (PRelationInfo friend in Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList)
			{
				friends.Add(friend);
			}
			if (friends.Count > 0)
			{
				none.SetActive(false);
				// Highest intimacy first.
				friends.Sort(delegate (PRelationInfo l, PRelationInfo r)
				{
					return r.intimate.CompareTo(l.intimate);
				});
				UIGrid friendGrid = this.FindInChild<UIGrid>("list/grid");
				UnityEngine.GameObject row = null;
				foreach (PRelationInfo friend in friends)
				{
					// The first friend reuses the template row; each later friend clones the row
					// just filled, so the grid grows one row per friend.
					if (row == null)
					{
						row = this.FindChild("list/grid/0");
					}
					else
					{
						row = NGUITools.AddChild(friendGrid.gameObject, row);
					}
					new MarryNameListView.MarryName(row, friend);
				}
				friendGrid.Reposition();
			}
		}

		/// <summary>
		/// Binds one row to one friend: the label shows the name with intimacy, and the click hands
		/// that friend to the propose view.
		/// </summary>
		private class MarryName
		{
			private PRelationInfo info;

			public MarryName(UnityEngine.GameObject row, PRelationInfo info)
			{
				this.info = info;
				row.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.OnClick);
				NGUITools.FindInChild<UILabel>(row, "Label").text = string.Concat(new object[]
				{
					info.name,
					"(",
					info.intimate,
                    LanguageManager.GetWord("MarryNameListView_100")
				});
				row.SetActive(true);
			}

			/// <summary>
			/// Fills in the proposal target, then closes this list.
			/// </summary>
			private void OnClick(UnityEngine.GameObject obj)
			{
                Singleton<MarryProposeView>.Instance.SetMarryName(this.info.name, this.info.roleId);
                Singleton<MarryNameListView>.Instance.CloseView();
			}
		}
	}

	/// <summary>
	/// Room booking list: each room row shows its time and status. One free room can be selected
	/// and booked, and the player's own booking can be cancelled.
	/// </summary>
	public class MarryOrderRoomView : BaseView<MarryOrderRoomView>
	{
		private UIGrid grid;

		private Button btnOk;

		private Button btnCancel;

		private ushort selectId;

		private UnityEngine.GameObject none;

		public override string url
		{
			get
			{
                return "UI/Marry/MarryOrderRoom.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 111;
			}
		}

		/// <summary>
		/// Both buttons start hidden until the first room data arrives. GetRoomInfo is expected to
		/// lead to UPDATE_ORDERROOM, which DataUpdated handles.
		/// </summary>
		protected override void Init()
		{
			this.FindInChild<Button>("btn_close").onClick = delegate (UnityEngine.GameObject obj)
				{
					this.CloseView();
				};
			this.grid = this.FindInChild<UIGrid>("timeList/grid");
			this.btnOk = this.FindInChild<Button>("btn_ok");
			this.btnOk.onClick = new UIWidgetContainer.VoidDelegate(this.OnOrder);
			this.btnOk.SetActive(false);
			this.btnCancel = this.FindInChild<Button>("btn_cancel");
			this.btnCancel.SetActive(false);
			this.btnCancel.onClick = new UIWidgetContainer.VoidDelegate(this.onCancel);
			this.none = this.FindChild("none");
            Singleton<MarryControl>.Instance.GetRoomInfo();
		}

		/// <summary>
		/// Cancelling needs the booked room to be in the current list. If it is not, the click does
		/// nothing.
		/// </summary>
		private void onCancel(UnityEngine.GameObject go)
		{
			PMarryRoom mr = null;
			if (Singleton<MarryMode>.Instance.MarryRoomList != null)
			{
				mr = Singleton<MarryMode>.Instance.MarryRoomList.Find((PMarryRoom o) => o.roomId == Singleton<MarryMode>.Instance.MyRoomId);
			}
			if (mr != null)
			{
                Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryOrderRoomView_700"), this.extoTime(mr.time)), "OK_CANCEL", delegate
				{
                    Singleton<MarryControl>.Instance.CancelRoom();
				}, NGUIText.Alignment.Automatic);
			}
		}

		private void OnOrder(UnityEngine.GameObject obj)
		{
			PMarryRoom pMarryRoom = null;
			foreach (PMarryRoom room in Singleton<MarryMode>.Instance.MarryRoomList)
			{
				if (room.roomId == this.selectId)
				{
					pMarryRoom = room;
					break;
				}
			}
			// Only a room whose state is 0 can be booked. The alert quotes its start time, and
			// confirming sends the selected id.
			if (pMarryRoom != null && pMarryRoom.state == 0)
			{
                Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryOrderRoomView_100"), string.Format("[FED600]{0}[-]", LanguageManager.GetWord("MarryOrderRoomView_200")), string.Format("[279800]{0}[-]", this.extoTime(pMarryRoom.time))), "OK_CANCEL", delegate
				{
                    Singleton<MarryControl>.Instance.OrderRoom(this.selectId);
				}, NGUIText.Alignment.Automatic);
			}
		}

		/// <summary>
		/// Adds an item container to the child at path, shows the goods sprite and writes the goods
		/// name in its quality color.
		/// </summary>
		private void SetItem(string path, uint goodsId)
		{
			ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild(path)).initContainer();
			itemContainer.setGoods(goodsId, 0u, true);
			itemContainer.updateGoodsSprite();
			UILabel nameLabel = NGUITools.FindInChild<UILabel>(itemContainer.gameObject, "name");
            UnityEngine.Color textColor;
			string goodsName;
			com.game.consts.GoodsConst.GetNameColor(goodsId, out goodsName, out textColor);
			nameLabel.text = goodsName;
			nameLabel.color = textColor;
		}

		/// <summary>
		/// Registers with MarryMode so DataUpdated runs for every code it raises;
		/// CancelUpdateHandler removes the same handler.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<MarryMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MarryMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
		}

		public override void DataUpdated(object sender, int code)
		{
			if (code == MarryMode.UPDATE_ORDERROOM && Singleton<MarryMode>.Instance.MarryRoomList != null)
			{
				// noRoomOpen stays true when no room is free or the player's own. In that case the
				// "none" hint shows and booking is hidden.
				bool noRoomOpen = true;
				UnityEngine.GameObject go = null;
				foreach (PMarryRoom room in Singleton<MarryMode>.Instance.MarryRoomList)
				{
					// The states of the shared room objects are changed here. The player's own
					// room is set to 8, and a room still holding 8 from an earlier pass is set
					// back to 0, so after a cancel it is free again.
					if (room.roomId == Singleton<MarryMode>.Instance.MyRoomId)
					{
						room.state = 8;
						noRoomOpen = false;
					}
					else if (room.state == 0)
					{
						noRoomOpen = false;
						// Selects the first free room in roomId order, unless one is already
						// selected.
						if (this.selectId == 0)
						{
							this.selectId = room.roomId;
						}
					}
					else if (room.state == 8)
					{
						noRoomOpen = false;
						room.state = 0;
						if (this.selectId == 0)
						{
							this.selectId = room.roomId;
						}
					}
					// Rows are named by roomId after SetRoom, so a refresh reuses them. A new room
					// takes the template named "0" first, then clones the last row used.
					UnityEngine.GameObject roomRow = NGUITools.FindChild(this.grid.gameObject, room.roomId.ToString());
					if (roomRow == null)
					{
						if (go == null)
						{
							go = NGUITools.FindChild(this.grid.gameObject, "0");
							roomRow = go;
						}
						else
						{
							roomRow = NGUITools.AddChild(this.grid.gameObject, go);
						}
					}
					else
					{
						go = roomRow;
					}
					this.SetRoom(roomRow, room);
				}
				this.grid.Reposition();
				// Booking needs some room free or owned, no booking of the player's own, and a
				// nonzero loveId on the player.
				this.btnOk.SetActive(!noRoomOpen && Singleton<MarryMode>.Instance.MyRoomId == 0 && MeVo.instance.loveId != 0uL);
				this.btnCancel.SetActive(Singleton<MarryMode>.Instance.IsOrder && !Singleton<MarryMode>.Instance.IsOver);
				this.none.SetActive(noRoomOpen);
			}
		}

		private void OnRoomSelect(bool state)
		{
			if (state)
			{
				// Works because SetRoom names each row after its roomId.
				this.selectId = ushort.Parse(UIToggle.current.name);
			}
		}

		private void SetRoom(UnityEngine.GameObject roomRow, PMarryRoom mr)
		{
			roomRow.SetActive(true);
			roomRow.name = mr.roomId.ToString();
			UIToggle roomToggle = roomRow.GetComponent<UIToggle>();
			roomToggle.onStateChange = new UIToggle.OnStateChange(this.OnRoomSelect);
			// A room can be toggled only when it is free and the player has no booking.
			roomToggle.enabled = (mr.state == 0 && Singleton<MarryMode>.Instance.MyRoomId <= 0);
			if (mr.roomId == this.selectId)
			{
				roomToggle.value = true;
			}
			// The check mark shows on selectable rooms, and on the booked room even though its
			// toggle is off.
			NGUITools.FindChild(roomRow, "gou").SetActive((roomToggle.enabled && Singleton<MarryMode>.Instance.MyRoomId <= 0) || mr.roomId == Singleton<MarryMode>.Instance.MyRoomId);
			string timeText = string.Empty;
			// State 0 shows as free, 8 as the player's own and 1 as taken, each with its own color
			// and suffix. Rows in any other state are hidden.
			if (mr.state == 0)
			{
				timeText = "[279800]" + this.extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_300");
			}
			else if (mr.state == 8)
			{
				timeText = this.extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_400");
			}
			else if (mr.state == 1)
			{
				timeText = "[ff0000]" + this.extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_500");
			}
			else
			{
				timeText = "[7c7c7c]" + this.extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_600");
				roomRow.SetActive(false);
			}
			NGUITools.FindInChild<UILabel>(roomRow, "time").text = timeText;
		}

		private string extoTime(ushort time)
		{
			// Reads time as a minute count, so 1230 gives 20:30 and 65 gives 01:05.
			return string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
		}
	}
}
