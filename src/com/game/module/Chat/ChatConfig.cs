/*
 * Holds chat layout and limit constants: font size, spacing and margin values, per-channel message
 * caps, and two replacement strings.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Proto;
using Com.Game.Module.Guild;
using com.game.data;
using com.game.utils;
using com.game.module.SystemData;
using PCustomDataType;
using Com.Game.Module.Manager;
using com.game;
using com.game.vo;

namespace Com.Game.Module.Chat
{
	public class ChatConfig
	{
		public const int FONT_SIZE = 18;

		public const float RAW_DELTA = 2f;

		public const float RAW_DELTA_1 = 6f;

		public const float LEFT_BELOW = 36f;

		public const float RIGHT_BELOW = 36f;

		public const float UP_BELOW = 18f;

		public const float DOWN_BELOW = 18f;

		public const int MSG_NUM_MAX = 100;

		public const int MSG_NUM_MAX_PRIVATE = 30;

		public const int MSG_NUM_MAX_MAINVIEW = 3;

		public const string emotionReplace = "^&$~^";

		/// <summary>
		/// Five spaces, the same length as emotionReplace.
		/// </summary>
		public const string emotionReplace2 = "     ";
	}
}
