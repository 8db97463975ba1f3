using System.Text;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Chat
{
	/// <summary>
	/// The full chat: the lines of one channel, the input that sends to it (or to the private chat
	/// partner set by SetPrivateChatObject), and the voice-recording overlay that other views share.
	/// </summary>
	public class ChatView : BaseView<ChatView>
	{
		public override string url
		{
			get { return "UI/Chat/ChatView.assetbundle"; }
		}

		public SendMesVo sendMessage = new SendMesVo();

		/// <summary>The last recorded voice clip, set by ChatSpeakSender when recording stops.</summary>
		public byte[] CurrentSound;

		private ChatType channel = ChatType.World;
		private UIInput input;
		private UILabel content;
		private GameObject gnView;
		private string lastSendMsg = string.Empty;
		private bool recording;
		private bool recordCancel;
		private float recordStart;
		private float dragY;

		protected override void Init()
		{
			input = FindInChild<UIInput>("input");
			content = FindInChild<UILabel>("content");
			gnView = FindChild("gn");
			FindInChild<Button>("btn_send").onClick = go => { string message = input.value.Trim(); input.value = string.Empty; if (message == string.Empty) return; sendMessage.sendChatType = (byte)channel; DoSend(FilterContent(message)); };
			FindInChild<Button>("btn_close").onClick = go => CloseView();
		}

		protected override void HandleAfterOpenView()
		{
			DataUpdated(ChatMode.Instance, ChatMode.Instance.UPDATE_CHAT_CONTENT);
		}

		public override void RegisterUpdateHandler()
		{
			ChatMode.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			ChatMode.Instance.dataUpdated -= DataUpdated;
		}

		/// <summary>Shows the kept lines of the current channel, oldest first.</summary>
		public override void DataUpdated(object sender, int code)
		{
			if (code != ChatMode.Instance.UPDATE_CHAT_CONTENT) return;
			StringBuilder lines = new StringBuilder();
			foreach (ChatVo vo in ChatMode.Instance.chatList)
			{
				if (vo.chatType == (byte)channel) lines.AppendLine("[url=" + vo.senderId + "]" + vo.senderName + "[/url]: " + vo.content);
			}
			content.text = lines.ToString();
		}

		public void OpenGuildChatView() { OpenChannel(ChatType.Guild); }

		public void OpenLabaChatView() { OpenChannel(ChatType.LaBa); }

		public void OpenTeamChatView() { OpenChannel(ChatType.Team); }

		private void OpenChannel(ChatType type)
		{
			channel = type;
			if (IsOpened) DataUpdated(ChatMode.Instance, ChatMode.Instance.UPDATE_CHAT_CONTENT);
			else OpenView();
		}

		public void SetPrivateChatObject(string name, ulong roleId)
		{
			sendMessage.privateChatName = name;
			sendMessage.privateChatRoleId = roleId;
		}

		/// <summary>Sends text on sendMessage.sendChatType; 7 (SiLiao) goes to the private partner.</summary>
		public void DoSend(string text)
		{
			sendMessage.content = text;
			lastSendMsg = text;
			if (sendMessage.sendChatType == (byte)ChatType.SiLiao)
				Singleton<ChatControl>.Instance.ReqPrivateChat(sendMessage.privateChatRoleId, text, string.Empty, 0);
			else
				Singleton<ChatControl>.Instance.ReqChat(sendMessage.sendChatType, text, string.Empty, 0);
		}

		public void SetLastSendMsg()
		{
			input.value = lastSendMsg;
		}

		public void setGNViewVisible(bool visible)
		{
			if (gnView != null) gnView.SetActive(visible);
		}

		public void RemoveBlock(ulong roleId)
		{
			Singleton<ChatControl>.Instance.ReqCancelBlock(roleId);
		}

		/// <summary>No sensitive-word table is shipped: only advertising text is caught.</summary>
		public bool ContainsFilter(string text)
		{
			return ChatFilterUtil.isAdvertisement(text);
		}

		public bool ContainsFilterName(string name)
		{
			return ChatFilterUtil.isAdvertisement(name);
		}

		public string FilterContent(string text)
		{
			return text;
		}

		/// <summary>A tap on a line whose sender link (see ChatMode.setChatItem) names another player opens a private chat.</summary>
		public void ContentOnClick(GameObject go)
		{
			string lineText = go.GetComponent<UILabel>().text;
			ulong roleId;
			if (lineText.StartsWith("[url=") && ulong.TryParse(lineText.Substring(5, lineText.IndexOf(']') - 5), out roleId) && roleId != MeVo.instance.Id)
				ChatMode.Instance.requestChatRoleInfo(roleId);
		}

		/// <summary>A press starts recording and shows the overlay; the release stops it.</summary>
		public void RecordOnPress(GameObject go, bool state, GameObject soundView, UILabel soundLabel, ChatType type)
		{
			recording = state;
			soundView.SetActive(state);
			if (state)
			{
				sendMessage.sendChatType = (byte)type;
				recordCancel = false;
				dragY = 0;
				recordStart = Time.time;
			}
			else
			{
				sendMessage.soundLen = recordCancel ? (byte)0 : (byte)Mathf.Min(255, Time.time - recordStart);
			}
			ChatSpeakSender.Instance.DoRecording(state);
		}

		/// <summary>Dragging up more than 50 pixels cancels the recording; dragging back keeps it.</summary>
		public void RecordOnDrag(GameObject go, Vector2 delta, UILabel soundLabel)
		{
			dragY += delta.y;
			recordCancel = dragY > 50;
		}

		public void Update(GameObject soundView, UILabel soundLabel)
		{
			SoundUpdate(soundView, soundLabel);
		}

		/// <summary>While recording the overlay shows the seconds recorded so far.</summary>
		public void SoundUpdate(GameObject soundView, UILabel soundLabel)
		{
			if (recording) soundLabel.text = (int)(Time.time - recordStart) + "\"";
		}
	}
}
