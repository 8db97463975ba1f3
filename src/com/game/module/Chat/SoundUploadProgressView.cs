/*
 * Posts a byte payload to a URL while a slider on the top UI layer shows upload progress.
 * OpenView(url, data, callBack) stores its arguments and then opens the view. After opening, the
 * upload coroutine starts, and Update copies the request's uploadProgress to the slider each
 * frame. When posting finishes, the view closes itself if still open and passes the final WWW to
 * the callback.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Proto;
using Com.Game.Module.Guild;
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.utils;
using com.game.module.SystemData;
using PCustomDataType;
using Com.Game.Module.Manager;
using com.game;
using com.game.vo;

namespace Com.Game.Module.Chat
{
	class SoundUploadProgressView : BaseView<SoundUploadProgressView>
	{
		public override string url
		{
			get
			{
				return "UI/Chat/SoundUploadProgressView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		private UISlider slider;

		private WWW request;

		private string wwwurl;

		private byte[] data;

		private byte sendCount = 0;

		protected override void Init()
		{
			slider = FindInChild<UISlider>("slider");
		}

		protected override void HandleAfterOpenView()
		{
			slider.value = 0;
			// The count resets on every opening, so each upload gets its own three attempts.
			sendCount = 0;
			CoroutineManager.StartCoroutine(IEnumeratorPostSound());
		}

		private IEnumerator IEnumeratorPostSound()
		{
			// Posts at most three times and retries only while the last attempt reported an error.
			// The callback receives the last request whether it succeeded or not.
			do
			{
				request = new WWW(wwwurl, data);
				yield return request;
				sendCount++;
			}
			while (sendCount < 3 && !string.IsNullOrEmpty(request.error));

			if (this.IsOpened)
			{
				this.CloseView();
			}

			if (callBack != null)
			{
				callBack(request);
			}
		}

		public override void Update()
		{
			if (null != request)
			{
				slider.value = request.uploadProgress;
			}
		}

		public delegate void SendOk(WWW request);

		private SendOk callBack;

		public void OpenView(string url, byte[] data, SendOk callBack)
		{
			wwwurl = url;
			this.data = data;
			this.callBack = callBack;
			this.OpenView();
		}
	}
}
