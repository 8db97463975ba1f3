/*
 * Shows meditation progress in a large panel and a compact panel, which mirror the same time,
 * experience and spirit values. It offers start or stop, a free reward and a gold-paid reward.
 * Opening the view asks MeditationControl for fresh info only when no meditation is running, and
 * once open it fills from the cached MeditationMode state. Later MeditationMode events update
 * either the stop label or the whole panel.
 */
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using Proto;
using UnityEngine;
namespace com.game.module.Meditation
{
	internal class MeditationView : BaseView<MeditationView>
	{
		private GameObject objBig;
		private GameObject objSmall;
		private UISlider slider;
		private UILabel time1;
		private UILabel time2;
		private UILabel exp1;
		private UILabel exp2;
		private UILabel item1;
		private UILabel item2;
		private Button btnFree;
		private Button btnGold;
		private Button btnStop;
		public override string url
		{
			get
			{
				return "UI/Meditation/MeditationView.assetbundle";
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.LowLayer;
			}
		}
		protected override void Init()
		{
			this.objBig = this.FindChild("big");
			this.objBig.SetActive(true);
			this.objSmall = this.FindChild("small");
			this.objSmall.SetActive(false);
			this.FindInChild<Button>("big/btnClose").onClick = new UIWidgetContainer.VoidDelegate(this.OnClose);
			// The small panel's OK button switches back to the large panel.
			this.FindInChild<Button>("small/btnOK").onClick = delegate(GameObject o)
			{
				this.objBig.SetActive(true);
				this.objSmall.SetActive(false);
			};
			this.slider = this.FindInChild<UISlider>("big/slider");
			this.time1 = this.FindInChild<UILabel>("big/slider/time");
			this.time2 = this.FindInChild<UILabel>("small/time");
			this.exp1 = this.FindInChild<UILabel>("big/exp");
			this.exp2 = this.FindInChild<UILabel>("small/exp");
			this.item1 = this.FindInChild<UILabel>("big/item");
			this.item2 = this.FindInChild<UILabel>("small/item");
			this.btnFree = this.FindInChild<Button>("big/btnFree");
			this.btnFree.onClick = new UIWidgetContainer.VoidDelegate(this.OnFree);
			this.btnGold = this.FindInChild<Button>("big/btnGold");
			this.btnGold.onClick = new UIWidgetContainer.VoidDelegate(this.OnGold);
			this.btnStop = this.FindInChild<Button>("big/btnStop");
			this.btnStop.onClick = new UIWidgetContainer.VoidDelegate(this.OnStop);
		}
		protected override void HandleAfterOpenView()
		{
			this.SetStopLab(Singleton<MeditationMode>.Instance.IsOnMeditation);
			this.SetInfo(Singleton<MeditationMode>.Instance.MeditationInfo);
		}
		public override void RegisterUpdateHandler()
		{
			Singleton<MeditationMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
		}
		public override void CancelUpdateHandler()
		{
			Singleton<MeditationMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
		}
		/// <summary>
		/// UPDATE_STATE carries the meditation flag as a bool. UPDATE_INFO carries the info message
		/// and re-reads the state flag from the mode. Other codes are ignored.
		/// </summary>
		private void dataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == MeditationMode.UPDATE_STATE)
			{
				this.SetStopLab((bool)param);
			}
			else
			{
				if (code != MeditationMode.UPDATE_INFO)
				{
					return;
				}
				this.SetStopLab(Singleton<MeditationMode>.Instance.IsOnMeditation);
				this.SetInfo((MeditationInfoMsg_83_1)param);
			}
		}
		private void SetInfo(MeditationInfoMsg_83_1 info)
		{
			if (info == null)
			{
				return;
			}
			// label and timeHhmm are reused for each pair of labels, so both panels get the same
			// text.
			UILabel label = this.time1;
			string timeHhmm = TimeUtil.GetTimeHhmm2(info.time);
			this.time2.text = timeHhmm;
			label.text = timeHhmm;
			// Treats time as seconds filling a 12-hour bar: 21600 seconds gives 21600 / 3600 / 12
			// = 0.5.
			this.slider.value = info.time / 3600f / 12f;
			label = this.exp1;
			timeHhmm = Singleton<RoleMode>.Instance.GetExpAdd(info.exp).ToString();
			this.exp2.text = timeHhmm;
			label.text = timeHhmm;
			label = this.item1;
			timeHhmm = info.spirit.ToString();
			this.item2.text = timeHhmm;
			label.text = timeHhmm;
			// The gold cost is the minutes rounded up to tens in integer math: 3000 s is 50 min,
			// and (50 + 9) / 10 = 5; 3060 s is 51 min, giving 6. OnGold shows this label text as
			// the price.
			this.btnGold.label.text = ((info.time / 60u + 9u) / 10u).ToString();
		}
		private void SetStopLab(bool isOnMeditation)
		{
			this.btnStop.label.text = (isOnMeditation ? LanguageManager.GetWord("MeditationView_100") : LanguageManager.GetWord("MeditationView_200"));
			// The stop button is disabled whenever MeditationMode.IsFull is set, whatever the
			// state.
			this.btnStop.isEnabled = !MeditationMode.IsFull;
		}
		private void OnClose(GameObject obj)
		{
			this.CloseView();
		}
		private void OnStop(GameObject obj)
		{
			// One button toggles: it stops a running meditation or starts a new one.
			if (Singleton<MeditationMode>.Instance.IsOnMeditation)
			{
				Singleton<MeditationControl>.Instance.CallStopMeditation();
			}
			else
			{
				Singleton<MeditationControl>.Instance.CallStartMeditation();
			}
		}
		private void OnFree(GameObject obj)
		{
			// Reward type 1 is sent straight away; type 2 only after the confirm dialog's OK.
			Singleton<MeditationControl>.Instance.GetReward(1);
		}
		private void OnGold(GameObject obj)
		{
			ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MeditationView_300"), this.btnGold.label.text, string.Format("[da08f3]{0}[-]", LanguageManager.GetWord("MeditationView_400"))), "OK", delegate
			{
				Singleton<MeditationControl>.Instance.GetReward(2);
			}, NGUIText.Alignment.Automatic);
		}
		public override void OpenView()
		{
			// Info is requested only when no meditation is running; otherwise HandleAfterOpenView
			// shows the cached MeditationInfo.
			if (!Singleton<MeditationMode>.Instance.IsOnMeditation)
			{
				Singleton<MeditationControl>.Instance.GetMeditationInfo();
			}
			base.OpenView();
		}
	}
}
