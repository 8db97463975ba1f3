using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Proto;
using Com.Game.Module.Guild;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.game.data;
using com.game.utils;
using com.game.module.SystemData;
using PCustomDataType;
using Com.Game.Module.Manager;
using com.game;
using com.game.vo;
using System;
using Com.Game.Module.Waiting;
using Com.Game.Module.Friend;

namespace Com.Game.Module.Chat
{
	/// <summary>
	/// Private chats: per-player records, unread flags for the red dot, the stranger list and
	/// history files on the device.
	/// </summary>
	public class PrivateChatMode : BaseMode<PrivateChatMode>
	{
		public const int UPDATE_PRIVATE_CHAT_MSG = 100;
		public const int UPDATE_PRIVATE_CHAT_MSG_ALL = 101;

		public readonly int UPDATA_STANGER = 22;

		public ulong PrivChatOpenViewRoleId = 0;

		public ulong PrivChatEventRoleId = 0;

		//为了右上角小红点
		public bool haveUnReadMsg = false;
		public bool haveUnReadFriendMsg = false;
		public bool haveUnReadStrangerdMsg = false;

		public List<PStranger> StrangerList = new List<PStranger>();

		public Dictionary<ulong, PrivChatVo> PrivChatRecordDic = new Dictionary<ulong, PrivChatVo>();

		/// <summary>
		/// hasLoadLogRoles: history file already read or written this session; loadingLogRoles:
		/// read still in progress; chatChangeRoles: players whose file needs rewriting.
		/// </summary>
		private HashSet<ulong> hasLoadLogRoles = new HashSet<ulong>();
		private HashSet<ulong> loadingLogRoles = new HashSet<ulong>();
		private List<ulong> chatChangeRoles = new List<ulong>();

		public void dispatchPrivChatUpdateEvent(ulong roleId, int eventName = UPDATE_PRIVATE_CHAT_MSG)
		{
			this.PrivChatEventRoleId = roleId;
			DataUpdate(eventName);
		}

		//新增一个人的离线消息
		public void UpdateOffLineMsg(ChatOfflineWordsMsg_10_23 data)
		{
			ulong RoleId = data.player.roleId;
			// Senders who are not friends, known strangers or applicants are added to the stranger
			// list.
			if (Singleton<FriendMode>.Instance.findFriend(RoleId) == null &&
				findStranger(RoleId) == null &&
				Singleton<FriendMode>.Instance.findApplyList(RoleId) == null
			)
			{
				StrangerList.Add(data.player);
			}

			if (!PrivChatRecordDic.ContainsKey(RoleId))
			{
				PrivChatVo NewPrivChat = new PrivChatVo();
				NewPrivChat.roleId = RoleId;
				PrivChatRecordDic.Add(RoleId, NewPrivChat);
			}
			// Offline lines arrive unread, so the red dot turns on for them.
			foreach (POfflineWords word in data.list)
			{
				PrivChatRecord NewRec = new PrivChatRecord();
				NewRec.isSelf = false;
				NewRec.isRead = false;
				NewRec.soundLen = 0;
				NewRec.time = (int)word.sendTime;
				NewRec.content = word.words;
				contentListAdd(PrivChatRecordDic[RoleId].contentList, NewRec, RoleId);
			}
			checkPrivMsgUnRead();

			this.dispatchPrivChatUpdateEvent(RoleId);
		}

		public void UpdateStanger(List<PStranger> data)
		{
			foreach (PStranger stanger in data)
			{
				PStranger knownStranger = findStranger(stanger.roleId);
				if (knownStranger == null)
				{
					this.StrangerList.Add(stanger);
				}
				else
				{
					knownStranger.isOnline = stanger.isOnline;
					knownStranger.lvl = stanger.lvl;
				}
			}
			StrangerList.Sort(StrangerSortFunc);
			DataUpdate(UPDATA_STANGER);
		}

		/// <summary>
		/// Echo of a message this player sent, stored as already read.
		/// </summary>
		public void AddPrivChatMsg(ChatPrivateChatMsg_10_2 data)
		{
			PrivChatRecord NewRec = new PrivChatRecord();
			NewRec.time = ServerTime.Instance.Timestamp;
			NewRec.isSelf = true;
			NewRec.isRead = true;
			NewRec.soundLen = data.soundLen;
			if (NewRec.soundLen > 0)
			{
				NewRec.content = data.soundId;
			}
			else
			{
				NewRec.content = data.content;
			}
			if (!PrivChatRecordDic.ContainsKey(data.roleId))
			{
				PrivChatVo NewPrivChat = new PrivChatVo();
				NewPrivChat.roleId = data.roleId;
				PrivChatRecordDic.Add(data.roleId, NewPrivChat);
			}
			contentListAdd(PrivChatRecordDic[data.roleId].contentList, NewRec, data.roleId);

			this.dispatchPrivChatUpdateEvent(data.roleId);
		}

		/// <summary>
		/// Incoming message pushed by the server, stored unread.
		/// </summary>
		public void AddPrivChatMsg(ChatContentPushMsg_10_3 data)
		{
			PrivChatRecord NewRec = new PrivChatRecord();
			NewRec.time = ServerTime.Instance.Timestamp;
			NewRec.isSelf = false;
			NewRec.isRead = false;
			NewRec.soundLen = data.soundLen;
			if (NewRec.soundLen > 0)
			{
				NewRec.content = data.soundId;
			}
			else
			{
				NewRec.content = data.content;
			}
			if (!PrivChatRecordDic.ContainsKey(data.senderId))
			{
				PrivChatVo NewPrivChat = new PrivChatVo();
				NewPrivChat.roleId = data.senderId;
				PrivChatRecordDic.Add(data.senderId, NewPrivChat);
			}
			contentListAdd(PrivChatRecordDic[data.senderId].contentList, NewRec, data.senderId);
			checkPrivMsgUnRead();

			this.dispatchPrivChatUpdateEvent(data.senderId);
		}

		public static string chatLogDir
		{
			get
			{
				return AssetManager.persistentDataPath + "/PrivateChat";
			}
		}

		public static string chatLogDirMe
		{
			get
			{
				return chatLogDir + "/" + MeVo.instance.Id;
			}
		}

		/// <summary>
		/// History path per logged-in player and chat partner: PrivateChat/{myId}/{roleId}.txt.
		/// </summary>
		public static string chatLogURL(ulong roleId)
		{
			return chatLogDirMe + "/" + roleId + ".txt";
		}

		/// <summary>
		/// Appends and trims to MSG_NUM_MAX_PRIVATE, then marks the player for a file rewrite.
		/// </summary>
		private void contentListAdd(List<PrivChatRecord> contentList, PrivChatRecord item, ulong roleId, bool writeLog = true)
		{
			contentList.Add(item);
			if (contentList.Count > ChatConfig.MSG_NUM_MAX_PRIVATE)
			{
				contentList.RemoveAt(0);
			}
			if (writeLog && !chatChangeRoles.Contains(roleId))
			{
				// If a file exists that has not been read yet, or is still being read, the rewrite
				// is deferred so a partial list never overwrites it; loading marks it later.
				if (File.Exists(chatLogURL(roleId)))
				{
					if (!hasLoadLogRoles.Contains(roleId) || loadingLogRoles.Contains(roleId))
					{
						return;
					}
				}
				chatChangeRoles.Add(roleId);
			}
		}

		/// <summary>
		/// Prepends loaded history only while the list still has room under the cap.
		/// </summary>
		private void contentListAddFront(List<PrivChatRecord> contentList, List<PrivChatRecord> items)
		{
			if (items.Count > 0 && contentList.Count < ChatConfig.MSG_NUM_MAX_PRIVATE)
			{
				contentList.InsertRange(0, items);
			}
		}

		/// <summary>
		/// Besides the lookup, starts reading the history file the first time a player is asked for
		/// while FriendView is open.
		/// </summary>
		public PrivChatVo findPrivChat(ulong roleId)
		{
			if (Singleton<FriendView>.Instance.IsOpened && !hasLoadLogRoles.Contains(roleId) && File.Exists(chatLogURL(roleId)))
			{
				hasLoadLogRoles.Add(roleId);
				loadingLogRoles.Add(roleId);
				Singleton<WaitingView>.Instance.OpenView();
				CoroutineManager.StartCoroutine(LoadChatLog("file://" + chatLogURL(roleId), roleId));
			}
			if (PrivChatRecordDic.ContainsKey(roleId))
			{
				return PrivChatRecordDic[roleId];
			}
			return null;
		}

		private IEnumerator LoadChatLog(string url, ulong roleId)
		{
			WWW www = new WWW(url);
			yield return www;
			Singleton<WaitingView>.Instance.CloseView();
			loadingLogRoles.Remove(roleId);
			if (www.error == null && www.text != null)
			{
				// Line format: '1' or '0' for self, time, '|', content, then "privatesound"+length
				// for voice lines, e.g. "11700|hi".
				string[] chatSrc = www.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				int countToPlayCount = chatSrc.Length;
				if (countToPlayCount > 0)
				{
					if (!PrivChatRecordDic.ContainsKey(roleId))
					{
						PrivChatVo NewPrivChat = new PrivChatVo();
						NewPrivChat.roleId = roleId;
						PrivChatRecordDic.Add(roleId, NewPrivChat);
					}
					// If messages arrived before loading finished, the merged list differs from
					// the file and must be rewritten.
					bool hasPrivMsg = PrivChatRecordDic[roleId].contentList.Count > 0;
					List<PrivChatRecord> recordList = new List<PrivChatRecord>();
					for (int i = 0; i < chatSrc.Length; i++)
					{
						string chatro = chatSrc[i];
						PrivChatRecord NewRec = new PrivChatRecord();
						NewRec.isRead = true;
						NewRec.isSelf = chatro[0] == '1';
						int barIndex = chatro.IndexOf('|');
						NewRec.time = int.Parse(chatro.Substring(1, barIndex - 1));

						string childString = chatro.Substring(barIndex + 1);
						int soundIndex = childString.IndexOf("privatesound");
						if (soundIndex == -1)
						{
							NewRec.soundLen = 0;
							NewRec.content = childString;
						}
						else
						{
							NewRec.content = childString.Substring(0, soundIndex);
							string soundLenStr = childString.Substring(soundIndex);
							NewRec.soundLen = byte.Parse(soundLenStr.Replace("privatesound", string.Empty));
						}
						// Keeps lines from the start of the file until the cap counting records
						// already in memory.
						if (PrivChatRecordDic[roleId].contentList.Count + recordList.Count < ChatConfig.MSG_NUM_MAX_PRIVATE)
						{
							recordList.Add(NewRec);
						}
					}
					contentListAddFront(PrivChatRecordDic[roleId].contentList, recordList);
					if (hasPrivMsg && !chatChangeRoles.Contains(roleId))
					{
						chatChangeRoles.Add(roleId);
					}
					this.dispatchPrivChatUpdateEvent(roleId, UPDATE_PRIVATE_CHAT_MSG_ALL);
				}
			}
			www.Dispose();
		}

		/// <summary>
		/// Removes file, in-memory records and stranger entry for one player.
		/// </summary>
		public void delChatLog(ulong roleId)
		{
			string filePath = chatLogURL(roleId);
			if (File.Exists(filePath))
			{
				try
				{
					File.Delete(filePath);
				}
				catch (Exception e)
				{
					Debug.Log("error:delete chat log " + roleId + "error" + e.Message);
				}
			}
			if (PrivChatRecordDic.ContainsKey(roleId))
			{
				PrivChatRecordDic.Remove(roleId);
			}
			RemoveStranger(roleId);
		}

		public void CheckWriteChatLog(bool all = false)
		{
			if (chatChangeRoles.Count > 0)
			{
				int index = 0;
				// Players whose history is still loading are skipped so their file is not written
				// before the merge.
				while (index < chatChangeRoles.Count && loadingLogRoles.Contains(chatChangeRoles[index]))
				{
					index++;
				}
				if (index == chatChangeRoles.Count)
				{
					return;
				}
				ulong curRoleId = chatChangeRoles[index];
				chatChangeRoles.RemoveAt(index);
				// findPrivChat may start a load as a side effect if FriendView is open.
				PrivChatVo privChat = findPrivChat(curRoleId);
				if (privChat == null || privChat.contentList.Count == 0)
				{
					return;
				}
				CheckChatLogDir();
				if (!hasLoadLogRoles.Contains(curRoleId))
				{
					hasLoadLogRoles.Add(curRoleId);
				}
				// FileMode.Create truncates, so the file always holds just the current list.
				FileStream fileStream = new FileStream(chatLogURL(curRoleId), FileMode.Create, FileAccess.Write);
				StreamWriter fileWriter = new StreamWriter(fileStream);
				fileWriter.Flush();
				fileWriter.BaseStream.Seek(0, SeekOrigin.Begin);

				string recordLine = string.Empty;
				for (int i = 0; i < privChat.contentList.Count; i++)
				{
					PrivChatRecord rec = privChat.contentList[i];
					recordLine = (rec.isSelf ? "1" : "0") + rec.time.ToString() + "|" + rec.content;
					if (rec.soundLen > 0)
					{
						recordLine += "privatesound" + rec.soundLen;
					}
					fileWriter.WriteLine(recordLine);
				}
				fileWriter.Flush();
				fileWriter.Close();
				// One player per call unless all is set, then recurses until the queue is empty or
				// only loading players remain.
				if (all)
				{
					CheckWriteChatLog(all);
				}
			}
		}

		private void CheckChatLogDir()
		{
			//创建目录
			DirectoryInfo dir = new DirectoryInfo(chatLogDir);
			if (!dir.Exists) { dir.Create(); }
			dir = new DirectoryInfo(chatLogDirMe);
			if (!dir.Exists) { dir.Create(); }
		}

		/// <summary>
		/// Walks back from the newest line until the first read one; earlier lines are assumed
		/// already read.
		/// </summary>
		public void markMsgRead(PrivChatVo msg)
		{
			if (msg == null)
			{
				return;
			}
			//从尾部开始，直到第一条已经读过的消息为止，再往前的就不需要读了
			for (int i = msg.contentList.Count - 1; i >= 0; i--)
			{
				if (msg.contentList[i].isRead)
				{
					break;
				}
				msg.contentList[i].isRead = true;
			}
			checkPrivMsgUnRead();
		}

		/// <summary>
		/// Recomputes all three red-dot flags; pending friend requests count as stranger unread.
		/// </summary>
		public void checkPrivMsgUnRead()
		{
			haveUnReadMsg = false;
			haveUnReadFriendMsg = false;
			haveUnReadStrangerdMsg = false;
			if (Singleton<FriendMode>.Instance.askList.Count > 0)
			{
				haveUnReadMsg = true;
				haveUnReadStrangerdMsg = true;
			}
			foreach (PrivChatVo chatRecord in PrivChatRecordDic.Values)
			{
				if (checkMsgUnRead(chatRecord))
				{
					haveUnReadMsg = true;
					if (Singleton<FriendMode>.Instance.findFriend(chatRecord.roleId) != null)
					{
						haveUnReadFriendMsg = true;
					}
					else
					{
						haveUnReadStrangerdMsg = true;
					}
				}
				// All flags set; the rest cannot change the result.
				if (haveUnReadMsg && haveUnReadStrangerdMsg && haveUnReadFriendMsg)
				{
					return;
				}
			}
		}

		public bool checkMsgUnRead(ulong roleId)
		{
			return checkMsgUnRead(findPrivChat(roleId));
		}

		/// <summary>
		/// Only the newest line is checked, matching markMsgRead's rule that read lines are never
		/// followed by older unread ones.
		/// </summary>
		public bool checkMsgUnRead(PrivChatVo msg)
		{
			if (msg == null || msg.contentList.Count <= 0)
			{
				return false;
			}
			return !msg.contentList[msg.contentList.Count - 1].isRead;
		}

		public PStranger findStranger(ulong roleId)
		{
			foreach (PStranger item in this.StrangerList)
			{
				if (item.roleId == roleId)
				{
					return item;
				}
			}
			return null;
		}

		public void AddStranger(ChatVo vo)
		{
			if (findStranger(vo.senderId) != null)
			{
				return;
			}
			PStranger person = new PStranger();
			person.roleId = vo.senderId;
			person.name = vo.senderName;
			person.job = vo.senderJob;
			person.lvl = vo.senderLvl;
			person.isOnline = true;
			person.vip = vo.senderVip;
			this.StrangerList.Add(person);
			StrangerList.Sort(StrangerSortFunc);
			DataUpdate(UPDATA_STANGER);
		}

		public void AddStranger(TalkVo vo)
		{
			if (findStranger(vo.roleId) != null)
			{
				return;
			}
			PStranger person = new PStranger();
			person.roleId = vo.roleId;
			person.name = vo.name;
			person.job = vo.job;
			person.lvl = vo.lvl;
			person.isOnline = vo.isOnline;
			person.vip = vo.vip;
			person.fightPoint = vo.fightpoint;
			this.StrangerList.Add(person);
			StrangerList.Sort(StrangerSortFunc);
			DataUpdate(UPDATA_STANGER);
		}

		public void RemoveStranger(ulong roleId)
		{
			if (findStranger(roleId) == null)
			{
				return;
			}
			for (int i = 0; i < StrangerList.Count; i++)
			{
				if (StrangerList[i].roleId == roleId)
				{
					StrangerList.RemoveAt(i);
					break;
				}
			}
			DataUpdate(UPDATA_STANGER);
		}

		/// <summary>
		/// Sorts by getWeight descending; equal weights stay unordered except for weights 4 and 0.
		/// </summary>
		int StrangerSortFunc(PStranger a, PStranger b)
		{
			return sortFunc(a.roleId, b.roleId, a.isOnline, b.isOnline, a.fightPoint, b.fightPoint);
		}

		public int FriendSortFunc(PRelationInfo a, PRelationInfo b)
		{
			return sortFunc(a.roleId, b.roleId, a.isOnline == 0 ? false : true, b.isOnline == 0 ? false : true, a.fightpoint, b.fightpoint);
		}

		private int sortFunc(ulong roleIdA, ulong roleIdB, bool isOnlineA, bool isOnlineB, ulong fightPointA, ulong fightPointB)
		{
			byte weightA = getWeight(roleIdA, isOnlineA);
			byte weightB = getWeight(roleIdB, isOnlineB);
			// Both have unread lines: newest last message first.
			if (weightA == 4 && weightB == 4)
			{
				PrivChatVo recA = findPrivChat(roleIdA);
				PrivChatVo recB = findPrivChat(roleIdB);
				return recB.contentList[recB.contentList.Count - 1].time - recA.contentList[recA.contentList.Count - 1].time;
			}
			else if (weightA == 0 && weightB == 0)
			{
				// Both offline without priority: higher fight point first.
				return (int)(fightPointB - fightPointA);
			}
			return weightB - weightA;
		}

		//3 在线且说过话
		//2 在线且没说过话
		//1 离线但是密友
		//0 离线
		//4 任何人，有未读消息
		//5 在线密友
		//10 当前打开的聊天栏
		private byte getWeight(ulong roleId, bool isOnline = false)
		{
			if (roleId == PrivChatOpenViewRoleId)
			{
				return 10;
			}
			if (roleId == MeVo.instance.loveId)
			{
				return (isOnline ? (byte)5 : (byte)1);
			}
			PrivChatVo rec = findPrivChat(roleId);
			if (rec != null && rec.contentList.Count > 0)
			{
				if (!rec.contentList[rec.contentList.Count - 1].isRead)
				{
					return 4;
				}
				return isOnline ? (byte)3 : (byte)0;
			}
			return isOnline ? (byte)2 : (byte)0;
		}
	}
}
