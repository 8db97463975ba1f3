/*
 * Locks the UI camera, player input and AI, plays a countdown UI effect, and after the timer ends
 * removes the effect, restores control and runs the optional callback.
 */
using com;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

class PkStartCountdownControl
{
	private static EffectControler TimeEffect;	//倒计时特效控制器	

	/// <summary>
	/// 设置游戏操作权限
	/// </summary>
	/// <param name="isEnable"></param>
	public static void SetGameControl(bool isEnable)
	{
		//开启关闭UICamera
		Singleton<MapControl>.Instance.doUICamera(isEnable);

		//开启关闭角色操作按钮
		MapMode.DisableInput = !isEnable;
		
		//开启关闭AI
		MapMode.AIPause = !isEnable;
	}

    /// <summary>
	/// 倒计时
	/// </summary>
	public static void StartCountdown(uint time, System.Action callback = null)
	{
		// Longer countdowns are capped, so control always returns within three seconds.
		if(time > 3)
		{
			time = 3;
		}
		SetGameControl(false);
		EffectMgr.Instance.CreateUIEffect("30021", Vector3.zero, delegate()
        {
			TimeEffect = null;
        }, false, delegate(GameObject obj) {
			TimeEffect = obj.GetComponent<EffectControler>();
		},false,false,false, true);

        // The timer, not the effect's own end, decides when control returns; the effect's finish
        // callback only drops the reference.
        vp_Timer.In(time, delegate()
        {
			ClearTimeEffect();
			//开始战斗
			if(callback != null)
				callback();
        }, null);
	}

	public static void ClearTimeEffect()
	{
		//删除倒计时特效
		if (TimeEffect){
			TimeEffect.Clear(true);
			TimeEffect = null;
		}
		//重置游戏操作权限
		SetGameControl(true);
	}
}
