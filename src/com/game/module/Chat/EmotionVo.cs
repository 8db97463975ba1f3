/*
 * Pairs an emotion name with a local position, both set through the constructor.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;

namespace Com.Game.Module.Chat
{
	public class EmotionVo
	{
		public EmotionVo(Vector3 Pos, string Name)
		{
			loacalPos = Pos;
			emoName = Name;
		}

		public Vector3 loacalPos;

		public string emoName;
	}
}
