/*
 * Builds the visual and behaviour for a trap display from its TrapVo and the trap config
 * (SysTrapVo). AddScript attaches a BaseControler to the game object. When the trap needs a
 * control script, it also attaches a TrapController tied to that controller. Unless the config
 * type is 3, it spawns the trap effect, and the effect's creation callback hands the spawned
 * object to the TrapController. SetVo scales GoBase by the config's model ratio. Dispose releases
 * the TrapController before the base display.
 */
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using com.game.module.effect;
using com.game.vo;
using UnityEngine;
using com.game.data;

namespace com.u3d.bases.display.character
{
	public class TrapDisplay : ActionDisplay
	{
		private TrapController _trapController = null;
		
		public TrapDisplay () : base()
		{
		}

		protected override string SortingLayer { get { return "Player"; } }
		
		public TrapVo GetTrapVo()
		{
			return Vo as TrapVo;
		}
		
		public TrapController trapController { get { return _trapController; } }

		protected override void AddScript (GameObject go)
		{
			// A BaseControler already on the object means this setup already ran, so it is skipped
			// entirely.
			if (go.GetComponent<BaseControler>() != null)
			{
				return;
			}
			
			Controller = go.AddComponent<BaseControler>();
			Controller.Me = this;
			
			TrapVo trap=GetTrapVo();
			if (trap.NeedControlScript)
            {
                // AddMissingComponent reuses a TrapController already on the object instead of
                // adding a second one.
                _trapController = NGUITools.AddMissingComponent<TrapController>(go);
                _trapController.trapVo = GetTrapVo();
                _trapController.SetCenterController(Controller);
            }
			
			// Config type 3 gets no effect, so EffectCreateCallback never runs for it.
			if (GetTrapVo().SysTrapVo.type != 3)
			{
				AddDisplay(go);
			}
			
			BoxCollider =  GoCloth.GetComponent<BoxCollider>();
			
			if(GetTrapVo().SysTrapVo.show_name){
				Controller.StartCoroutine(showName());	
			}
			
			GoCloth.transform.localScale = Vector3.one;
		}
		
		System.Collections.IEnumerator showName(){
			// The HUD name appears one second after setup, under a new child of the controller's
			// object.
			yield return new WaitForSeconds(1f);
			GameObject name = NGUITools.AddChild(Controller.gameObject);
			GameObject goName = com.game.module.hud.HudView.Instance.AddItem(GetTrapVo().SysTrapVo.name, name.transform, com.game.module.hud.HudView.Type.Npc, 18, Vector3.zero);
		}
		
		private void AddDisplay(GameObject go)
		{
			TrapVo tvo = GetTrapVo();
			Effect effect=new Effect();
            effect.URL = com.game.utils.UrlUtils.GetMainEffectUrl(tvo.SysTrapVo.res.ToString());
            effect.Target = go;
            effect.NeedCache = true;
			effect.AutoDestroy=true;
            effect.CreatedCallback = EffectCreateCallback;
			// The config delay is in milliseconds, e.g. 500 becomes 0.5 seconds.
			effect.DelayTime = tvo.SysTrapVo.delay/1000f;
            EffectMgr.Instance.CreateSkillEffect(effect, false);
		}
		
		private void EffectCreateCallback(GameObject effectObj)
		{
			// The effect may be created after a delay, so the controller receives it late, or
			// never when none was added.
			if (_trapController != null)
            {
                _trapController.SetEffectGameObject(effectObj);
            }
		}
		
		public override void Dispose()
		{
			if (_trapController != null)
			{
				_trapController.Dispose();
			}
			_trapController = null;
			base.Dispose();
		}
		
		public override void SetVo(DisplayVo vo)
		{
			base.SetVo(vo);
			SysTrapVo t=(vo as TrapVo).SysTrapVo;
			// model_radio is a percentage: 150 gives a uniform scale of 1.5.
			float to= (float) t.model_radio * 0.01f;
			GoBase.transform.localScale = new Vector3(to,to,to);
		}
	}
}
