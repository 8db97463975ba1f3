/*
 * Shows a battle countdown as mm:ss on two label copies, one on each of two bar objects that are
 * always shown or hidden together. Each update call with the seconds left reshows the bars if
 * enabled, rewrites both labels and, at most once per two seconds of game time, reports elapsed
 * time and current HP to the copy clear statistics.
 */
using UnityEngine;
using com.game.utils;
using com.game;
using com.game.sound;
using com.game.module.map;
using com.game.data;
using com.game.vo;
using com.game.module.battle;
using com.game.module.copy;
namespace com.game.module.battle
{
		//战斗倒计时条
		public class BattleTimeBarView 
		{
				private const float BARWIDTH =225f;
				private GameObject gameObject;
				private GameObject secondBarObject;
				private GameObject star1;
				private GameObject star2;
				private GameObject star3;
				private UIScrollBar bar;
				private UILabel _leftTimeLabel;
				private UILabel _secondLeftTimeLabel;
				/// <summary>
				/// While false, every update call hides both bars and returns.
				/// </summary>
				private bool enble = true;
				private int timeTotal= 0;
				private int timeStar3 = 0;
				private int timeStar2 = 0;
			
				/// <summary>
				/// Game time of the last statistics report; starting at 0, the first report waits
				/// until Time.time reaches 2.
				/// </summary>
				private float _updateCopyClearDataTime;

				public BattleTimeBarView (GameObject go,GameObject secondGo)
	    {
						this.gameObject = go;
						this.secondBarObject = secondGo;
						this.initUI ();
				}

				//初始化UI
				private void initUI ()
				{
						this._leftTimeLabel = Tools.find (this.gameObject, "dik/time").GetComponent<UILabel> ();
						this._secondLeftTimeLabel = Tools.find (this.secondBarObject, "dik/time").GetComponent<UILabel> ();
						this._leftTimeLabel.text =string.Empty;
						this._secondLeftTimeLabel.text =string.Empty;
				}

				public void initData ()
				{		
						SetActive (false);
				}

				public void setEnble (bool enable)
				{
						this.enble = enable;
						if (!this.enble) {
								this.SetActive (false);
						}
				}

				public void update (int leftTime)
				{
						if (!this.enble) {
								this.SetActive (false);
								return;
						} else if (!this.gameObject.activeSelf) {
								this.SetActive (true);	
						}

						this.updateLabal (leftTime);
						//副本数据统计
						if(timeTotal<=0) return;
						if (Time.time - _updateCopyClearDataTime >= 2) {
								
								_updateCopyClearDataTime = Time.time;
								//副本扫荡统计
								CopyClearManager.Instance.addCopyClearData (CopyClearDataType.TYPE_LIVE_TIME, (uint)(timeTotal - leftTime), MeVo.instance.CurHp);
						}
				}
				
				private void updateLabal (int _leftSecond)
				{
						// Negative input is clamped, so -3 shows 00:00.
						if (_leftSecond < 0) {
								_leftSecond = 0;
						}
						// For example 125 gives 2 and 5, shown as 02:05; minutes are not capped,
						// so 6000 shows 100:00.
						int _fenzhong = _leftSecond / 60;
						string fenzhong = _fenzhong < 10 ? "0" + _fenzhong : _fenzhong + "";
						int _miao = _leftSecond % 60;
						string miao = _miao < 10 ? "0" + _miao : _miao + "";
						this._secondLeftTimeLabel.text = this._leftTimeLabel.text = fenzhong + ":" + miao;
						// Under ten seconds both labels turn red, otherwise white.
						if (_leftSecond < 10) {
								this._leftTimeLabel.color = Color.red;
								this._secondLeftTimeLabel.color = Color.red;
						} else {
								this._leftTimeLabel.color = Color.white;
								this._secondLeftTimeLabel.color = Color.white;
						}
				}
				
				/// <summary>
				/// isLit true shows child star2 and hides star1; false does the reverse.
				/// </summary>
				private void setStarLight (GameObject star, bool isLit)
				{
						NGUITools.FindChild (star, "star1").SetActive (!isLit);
						NGUITools.FindChild (star, "star2").SetActive (isLit);
				}

				public void SetActive (bool active)
				{
						gameObject.SetActive (active);
						secondBarObject.SetActive (active);
				}
		}
}
