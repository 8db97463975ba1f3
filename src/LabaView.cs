/*
 * Queues broadcast chat messages and shows them one at a time in a banner, each for Laba_Duration
 * seconds. AddLabaMsg appends to labaList and starts display only when nothing is showing and the
 * view is initialized. ShowItem takes the head of the queue, lays it out, and schedules itself
 * again through vp_Timer. When the queue is empty, it hides the view and clears isShowLaba.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using Com.Game.Module.Manager;

public class LabaView : SimpleView
{
	public override com.game.module.test.ViewLayer layerType
	{
		get
		{
			return com.game.module.test.ViewLayer.NoneLayer;
		}
	}

	public const float Laba_Duration = 5f;

	public bool isShowLaba = false;

	GameObject msg;

	public List<Com.Game.Module.Chat.ChatVo> labaList = new List<Com.Game.Module.Chat.ChatVo>();
	UISprite TipIcon;//图标

	protected override void Init()
	{
		msg = FindInChild<Transform>("view/zy").gameObject;
		TipIcon = FindInChild<UISprite>("view/TipIcon");
		TipIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
		TipIcon.spriteName = "900144";

		ShowItem();
	}

	public static LabaView INSTANCE = new LabaView();
	
	/// <summary>
	/// 添加广播消息
	/// </summary>
	/// <param name="recChat"></param>
	public void AddLabaMsg(Com.Game.Module.Chat.ChatVo recChat)
	{
		labaList.Add(recChat);

		// Messages added before Init stay queued, because Init itself calls ShowItem.
		if (isShowLaba == false && isInit)
		{
			ShowItem();
		}
	}

	private void ShowItem()
	{
		if (labaList.Count == 0)
		{
			Hide();
			isShowLaba = false;
			return;
		}

		isShowLaba = true;
		Show();
		Com.Game.Module.Chat.ChatVo item = labaList[0];
		labaList.RemoveAt(0);

		Singleton<Com.Game.Module.Chat.ChatMode>.Instance.setChatItem(msg, item);
		UILabel msgLabel = msg.transform.Find("content").GetComponent<UILabel>();
		// Centres the message and leaves room for the icon on its left. For example, a label width
		// of 200 and an icon width of 40 put the message at x = -100 + 40 = -60 and the icon at
		// -100.
		msg.transform.localPosition = new Vector3(-msgLabel.width / 2 + TipIcon.width, 0);
		TipIcon.transform.localPosition = new Vector3(msg.transform.localPosition.x - TipIcon.width, 2);

		// Calling itself through the timer forms the display loop, which ends only when ShowItem
		// finds the queue empty.
		vp_Timer.In(Laba_Duration, ShowItem);
	}
}
