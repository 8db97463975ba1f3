/*
 * Bundles a sound key with its progress tween, its button and a play-cover flag.
 */
using UnityEngine;

namespace Com.Game.Module.Chat
{
	public class ChatSoundGetVo
	{
		public string key;

		public TweenAlpha progress;

		public bool playCover = true;

		public Button btnSound;
	}
}
