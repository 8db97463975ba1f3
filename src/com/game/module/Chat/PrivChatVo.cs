/*
 * Groups the private chat records exchanged with one role, keyed by role id.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Chat
{
	public class PrivChatVo
	{
		public ulong roleId;

		public List<PrivChatRecord> contentList = new List<PrivChatRecord>();
	}
}
