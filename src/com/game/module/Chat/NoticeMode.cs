/*
 * Keeps two bounded first-in-first-out queues: one for the Notice type and one for every other
 * type. AddNotice appends to the matching queue, drops the oldest entry once the cap is reached,
 * then calls DataUpdate with UPDATE_NOTICE. GetNotice takes from notices first and from rumors
 * only when no notices remain.
 */
using System.Collections.Generic;
using Com.Game.Module.Chat;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Chat
{
	public class NoticeMode : BaseMode<NoticeMode>
	{
		public static int MAX_NOTICE_COUNT = 10;

		public readonly int UPDATE_NOTICE = 1;

		private List<NoticeItemVO> _noticeList = new List<NoticeItemVO>();

		private List<NoticeItemVO> _rumorList = new List<NoticeItemVO>();

		public List<NoticeItemVO> noticeList
		{
			get
			{
				return _noticeList;
			}
		}

		public List<NoticeItemVO> rumorList
		{
			get
			{
				return _rumorList;
			}
		}

		public void AddNotice(NoticeType type, string content)
		{
			NoticeItemVO vo = new NoticeItemVO(type, content);
			List<NoticeItemVO> targetList = null;
			if (vo.type == NoticeType.Notice)
			{
				targetList = this.noticeList;
			}
			else
			{
				targetList = rumorList;
			}

			// Removes one item, so with 10 queued and a cap of 10, adding an eleventh drops index
			// 0. MAX_NOTICE_COUNT is a mutable static, so if it is lowered the list can stay above
			// the new cap.
			if (targetList.Count >= MAX_NOTICE_COUNT)
			{
				targetList.RemoveAt(0);
			}

			targetList.Add(vo);

			DataUpdate(UPDATE_NOTICE);
		}

		public NoticeItemVO GetNotice()
		{
			NoticeItemVO vo = null;
			if (noticeList.Count > 0)
			{
				vo = noticeList[0];
				noticeList.RemoveAt(0);
			}
			else if (rumorList.Count > 0)
			{
				vo = rumorList[0];
				rumorList.RemoveAt(0);
			}
			// Returns null when both lists are empty.
			return vo;
		}

		/// <summary>
		/// 冒字的总数
		/// </summary>
		/// <value>All size.</value>
		public int AllSize
		{
			get
			{
				return this.rumorList.Count + noticeList.Count;
			}
		}

		public void ClearList()
		{
			this.noticeList.Clear();
			this.rumorList.Clear();
		}
	}
}
