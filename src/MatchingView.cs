/*
 * Shows a matching-in-progress panel whose label cycles the content text through zero to three
 * trailing dots, refreshed every half second from Update. OpenView stores a cancel callback that
 * the cancel button invokes, and the view closes itself when the map module raises data code 40000
 * while the handler is registered.
 */
using com;
using com.game.module.map;
using UnityEngine;
using com.game.utils;
using Com.Game.Utils;
using com.game.module.test;
using System;

public class MatchingView : BaseView<MatchingView>
{

	private Button btnCancel;


	
	

	private UILabel matchTime;
	public string content = LanguageManager.GetWord("MatchingView_100");

	public System.Action CancelMatchCallBack;


	public override string url
	{
		get { return "UI/Public/MatchingView.assetbundle"; }
	}

	public override bool isDestroy
	{
		get { return true; }
	}


	public override ViewLayer layerType
	{
		get { return ViewLayer.TopUILabyer; }
	}
	
	
	public override void CloseView()
	{
		base.CloseView();
	}

	private string _cancelText = LanguageManager.GetWord("MatchingView_200");
	public string cancelText {
		get{ return _cancelText; }
		set { 
			_cancelText = value;
			// Before Init runs, btnCancel is null, so only the field is set; Init later copies the
			// stored text onto the label.
			if(btnCancel) btnCancel.label.text = value;
		}
	}
	
	protected override void Init () {

		btnCancel = FindInChild<Button>("btn_cel");
		btnCancel.onClick = CancelMatch;
		btnCancel.label.text = cancelText;
		matchTime = FindInChild<UILabel>("time");
	}



	private float nextTime = 0;
	private float nextShowTipsTime=0;
	public override void Update()
	{
		if(Time.time > nextTime)
		{
			nextTime = Time.time + 0.5f;
			string matchText = content;
			// The cast applies before the modulo, so whole seconds pick the dot count: at
			// Time.time 6.7, 6 % 4 gives two dots.
			int count = (int)Time.time % 4 ;

			for (int i = 0; i < count; i++)
			{
				matchText +=".";
			}
			matchTime.text = matchText;
		}
	}

	public void OpenView(System.Action callBack)
	{
		CancelMatchCallBack = callBack;
		base.OpenView();
	}
	public void CancelMatch(GameObject go)
	{
		if (CancelMatchCallBack != null)
			CancelMatchCallBack();
	}



	public override void RegisterUpdateHandler()
	{
		Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
	}
	public override void CancelUpdateHandler()
	{
		Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
	}

	public override void DataUpdated(object sender, int code)
	{
		switch (code)
		{
			case 40000:
				this.CloseView();
				break;
			
		}
	}
}
