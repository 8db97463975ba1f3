/*
 * Builds and runs the on-screen figure for a monster, or for an NPC shown as a monster. A static
 * factory fills the MonsterVo's model, texture and weapon fields and calls SetVo, which also
 * scales the root object. YieldAddScript then attaches the controllers one step per frame and
 * stops whenever GoBase has been cleared. As its last step it subscribes MyDataUpdate to the vo,
 * so HP changes refresh the health bar. Speech bubbles, placing the health bar above the body and
 * a transparent mode that sets NoBeFind are handled alongside.
 */
using UnityEngine;
using System.Collections;
using com.u3d.bases.display.controler;
using com.u3d.bases.controller;
using Com.Game.Module.Role;
using com.u3d.bases.display;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.vo;
using com.game.utils;
using IEnumerator = System.Collections.IEnumerator;
using Random = UnityEngine.Random;
using com.game.module.map;
namespace com.u3d.bases.display.character
{
	public class MonsterDisplay : ActionDisplay {
		public MonsterDisplay ()
			: base()
		{
		}
		/// <summary>
		/// Separator for the speak strings; empty entries are dropped, so "a|b||c" yields three
		/// words.
		/// </summary>
		char[] spl = new char[]{'|'};
		private bool _hasSpeakIdleWord = false;
		/// <summary>
		/// Set on the first SpeakFightWords call and never cleared in this class, so fight lines
		/// show at most once per display.
		/// </summary>
		private bool _hasSpeakAttackWord = false;
		/// <summary>
		/// Same one-shot rule as above, for the death line.
		/// </summary>
		private bool _hasSpeakDeathWord = false;
		protected override string SortingLayer {
			get {
				return "Player";
			}
		}
		/// <summary>
		/// Casts Vo with 'as'; if Vo is not a MonsterVo the cast yields null and reading MonsterVO
		/// throws.
		/// </summary>
		public  SysMonsterVo MonsterVo {
			get{
				return (Vo as MonsterVo).MonsterVO;
			}
		}
		public MonsterVo Monster{
			get{
				return Vo as MonsterVo;
			}
		}
		/// <summary>
		/// Only non-robot monsters get paths derived from the table; robots keep whatever model
		/// fields the vo already carries. With res 1001 and print 2 the cloth is
		/// "Model/Monster/1001/Model/BIP.assetbundle" and the mapping ends in
		/// "/FBX/Materials/2.assetbundle". A weapon of 0 leaves WeaponId unchanged.
		/// </summary>
		public static  MonsterDisplay CreateMonster (MonsterVo vo)
		{
			MonsterDisplay tMonsterDisplay = new MonsterDisplay ();
			if (!vo.isRobot) {
				vo.ModelID = vo.MonsterVO.res.ToString ();
				vo.ClothUrl = "Model/Monster/" + vo.MonsterVO.res + "/Model/BIP.assetbundle";
				vo.Mapping = "Model/Monster/" + vo.MonsterVO.res + "/FBX/Materials/" + vo.MonsterVO.print + ".assetbundle";
				if (vo.MonsterVO.weapon != 0) {
					vo.WeaponId = (uint)vo.MonsterVO.weapon;
				}
			}
			tMonsterDisplay.SetVo (vo);
			return tMonsterDisplay;
		}
		/// <summary>
		/// Looks up the NPC row by monsterId. For job NPCs, positive change[0..2] ids are shifted
		/// by the player's job minus 1 (change[0]=3000 with job 2 gives fashion 3001), while zero
		/// stays as is; change must then hold at least five entries. Other NPCs get cloth and
		/// mapping URLs from UrlUtils instead.
		/// </summary>
		public static MonsterDisplay CreateNpcToMonster(MonsterVo vo)
		{
			MonsterDisplay tMonsterDisplay = new MonsterDisplay ();
			SysNpcVo sysnpcvo = BaseDataMgr.instance.GetNpcVoById(vo.monsterId);
			vo.ModelID = sysnpcvo.model.ToString();
			if(sysnpcvo.is_job)
			{
				uint fashionID = (uint)((sysnpcvo.change[0] > 0)?sysnpcvo.change[0]+MeVo.instance.job-1:sysnpcvo.change[0]);
				vo.fashionId = fashionID;
				uint wingID = (uint)((sysnpcvo.change[1] > 0)?sysnpcvo.change[1]+MeVo.instance.job-1:sysnpcvo.change[1]);
				vo.WingId = wingID;
				uint weaponID = (uint)((sysnpcvo.change[2] > 0)?sysnpcvo.change[2]+MeVo.instance.job-1:sysnpcvo.change[2]);
				vo.WeaponId = weaponID;
				vo.MountId = (uint)sysnpcvo.change[3];
				vo.MountGrade = (byte)sysnpcvo.change[4];
			}else{
				vo.ClothUrl = UrlUtils.npcModeUrl(vo.ModelID,sysnpcvo.model_url);
				vo.Mapping = UrlUtils.npcMappingUrl(vo.ModelID,sysnpcvo.print,sysnpcvo.model_url);
			}
			
			tMonsterDisplay.SetVo (vo);
			return tMonsterDisplay;
		}
		/// <summary>
		/// Each "yield return 0" waits one frame, spreading component setup over several frames,
		/// and the GoBase check after each wait stops setup once the display has been torn down.
		/// The early exit on an existing ActionControler keeps the components from being added
		/// twice. Order matters: ActionControler comes first because every later controller takes
		/// it as MeController, and SkillController must exist before the event controller copies
		/// it.
		/// </summary>
		public IEnumerator YieldAddScript ( GameObject go )
		{
			yield return 0;
			if (go.GetComponent<ActionControler>() != null) {
				yield break; //Script与Data绑定了必然要有一些逻辑保证只会创建一次
			}

			Controller = go.AddComponent<ActionControler>();
			Controller.Me = this;

			
			//1
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			// speed[0] is the move speed; when speed[1] is positive the avatar animation rate is
			// speed[0]/speed[1], e.g. 6/4 = 1.5. The array needs at least two entries.
			int[] speeds = (GetVo() as MonsterVo).MonsterVO.speed;
			(Controller as ActionControler).ChangeSpeed(speeds[0]);
			if(speeds[1]>0)
				(Controller as ActionControler).SetMoveAvartarSpeed((float)speeds[0]/speeds[1]);

			//2
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			var skillController = Controller.SkillController = go.AddComponent<SkillController>();
			skillController.MeController = Controller as ActionControler;
			skillController.Init();

			yield return 0;
			if( GoBase == null){
				yield break;	
			}			
			// Reuses an ActionEventController already on the cloth instead of adding a second one.
			ActionEventController existingEventController = this.GoCloth.GetComponent<ActionEventController>();
			Controller.ActionEventController = existingEventController != null ? existingEventController : this.GoCloth.AddComponent<ActionEventController>();
			Controller.ActionEventController.SkillController = Controller.SkillController;


			yield return 0;
			if( GoBase == null){
				yield break;	
			}			
			MoveControllerBase monsterMoveController = go.AddComponent<MoveControllerBase>();
			monsterMoveController.MeController = Controller as ActionControler;
			Controller.MoveController = monsterMoveController;
			
			//3
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			MonsterAttackController attackController = go.AddComponent<MonsterAttackController>();
			attackController.MeController = Controller as ActionControler;
			Controller.AttackController = attackController;
			
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			MonsterBeAttackedController beAttackedController = go.AddComponent<MonsterBeAttackedController>();
			beAttackedController.meController = Controller as ActionControler;
			Controller.BeAttackedController = beAttackedController;
			
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			MonsterDeathController deathController = go.AddComponent<MonsterDeathController>();
			deathController.MeController = Controller as ActionControler;

			//4
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			MonsterAiController aiController = go.AddComponent<MonsterAiController>();
			aiController.MeController = Controller as ActionControler;
			Controller.AiController = aiController;
			
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			// Expects a BoxCollider on the cloth; it is disabled here, but HpUpdateHandler still
			// reads its center and size.
			BoxCollider = GoCloth.GetComponent<BoxCollider>();
			BoxCollider.enabled = false;
			
			SetStandClothGoPosition();
			
			yield return 0;
			if( GoBase == null){
				yield break;	
			}
			
			var monsterVo = Vo as MonsterVo;
			monsterVo.Controller = Controller as ActionControler;
			// Subscribed last, after the vo's Controller is set, so MyDataUpdate is not hooked up
			// until setup has finished.
			monsterVo.DataUpdatedHandler += new BaseRoleVo.MeMonsterDataUpateHandler(MyDataUpdate);
		}
		
		/// <summary>
		/// Adds nothing; the monster's components are attached by YieldAddScript instead.
		/// </summary>
		protected override void AddScript(GameObject go){
		}

		/// <summary>
		/// Reacts only to HP updates. The bar is shown unless the role is hidden or NoBeFind is
		/// set. Fill is CurHp/Hp, e.g. 250/1000 gives 0.25. At 0 HP the bar's parent is switched
		/// off and the method returns before the hide timer or the GoGTH change.
		/// </summary>
		private void MyDataUpdate(int code){
			if( code == BaseRoleVo.DATA_HP_UPDATE )
			{
				bool showHp = !(this.GetMeVoByType<BaseRoleVo>().isHide() || NoBeFind);
				if (_healthSlider != null) {
					MonsterVo mVo = Vo as MonsterVo;
					_healthSlider.value = (float)mVo.CurHp/mVo.Hp;
					if(mVo.CurHp == 0){//血条层级
						_healthSlider.transform.parent.gameObject.SetActive(false);
						return;
					}else{
						_healthSlider.transform.parent.gameObject.SetActive(showHp);
					}
					_healthSlider.gameObject.SetActive(showHp);
					if(_healthFollowTarget != null && _healthFollowTarget.gameCamera != null)
					{
						_healthFollowTarget.LateUpdate();
					}
					// Schedules HpViewHide five seconds later, keyed to this.handler.
					vp_Timer.In(5, HpViewHide, this.handler);
					if(Controller!=null && Controller.GoGTH!=null && Controller.GoGTH.activeSelf == true)
					{
						Controller.GoGTH.SetActive(false);
					}
				}
			
			}
		}

		/// <summary>
		/// Destroys both bar objects and nulls the fields, so later HP updates skip the bar.
		/// </summary>
		public void HpViewDispose()
		{
			if(_healthFollowTarget != null)
			{
				Object.Destroy(_healthFollowTarget.gameObject);
				_healthFollowTarget = null;
			}
			
			if(_healthSlider != null)
			{
				Object.Destroy(_healthSlider.gameObject);
				_healthSlider = null;
			}
		}
		
		
		/// <summary>
		/// Takes the "health" slider, sets its starting fill, and hands positioning to
		/// HpUpdateHandler through the follow target. The view starts inactive until MyDataUpdate
		/// shows it.
		/// </summary>
		public override void InitHealthView(GameObject healthView) {
			
			_healthSlider = healthView.FindInChild<UISlider> ("health");
			var monsterVo = Vo as MonsterVo;
			if (monsterVo != null) {
				_healthSlider.value = (float)monsterVo.CurHp / monsterVo.Hp;
			}
			
			var followTarget = healthView.GetComponent<UIFollowTarget> ();
			_healthFollowTarget = followTarget;
			if(followTarget != null)
			{
				followTarget.handler = HpUpdateHandler;
			}
			healthView.SetActive(false);
		}

		//初始化怪物血量条上面那个名字
		public void InitMonsterName (GameObject healthView) 
		{
			UILabel label = healthView.FindInChild<UILabel> ("label");
			if(label != null)
			{
				MonsterVo monsterVo = Vo as MonsterVo;
				label.text = monsterVo.Name;
			}
		}
		
		/// <summary>
		/// Moves the bar to the top of the collider: height = (center.y + size.y/2) * scale.y, e.g.
		/// (1 + 2/2) * 1.5 = 3. That world point is mapped through the game camera's viewport onto
		/// the UI camera. Cloth resting at local y exactly 0 leaves the bar where it is.
		/// </summary>
		private void HpUpdateHandler(UIFollowTarget target)
		{
			if(GoCloth == null){
				return;
			}
			
			if(GoCloth.transform.localPosition.y == 0)
			{//地面上的怪物血条正常显示，地表上的血条不显示
				return;
			}
			
			var bodyHeight = (BoxCollider.center.y + BoxCollider.size.y/2f)*GoCloth.transform.localScale.y;
			
			Vector3 p = GoCloth.gameObject.transform.position;
			p.y += bodyHeight;
			p = target.gameCamera.WorldToViewportPoint(p);
			target.transform.position = target.uiCamera.ViewportToWorldPoint(p);
			p = target.transform.localPosition;
			// Copies y into z so the bar's depth follows its vertical UI position.
			p.z = p.y;
			target.transform.localPosition = p;
		}
		
		//物体说话
		public void SpeakWord()
		{
			// Uses Time.deltaTime, so it expects to be called each frame. In states 0 or 1 it
			// tries an idle line; in other states it pushes the next idle time later. State 11
			// triggers the one-shot death line.
			if(_speakGameObject == null || MapMode.InStory)
			{
				return;
			}
			int state = Controller.ACTControler.State;
			if(state == 0  || state == 1){
				SpeakIdleWords();
			}
			else{
				speakIdleTime += Time.deltaTime;
			}
			
			if(state == 11)
			{
				SpeakDeathWords ();
			}
		}
		
		/// <summary>
		/// Time.time at which the next idle line may appear; 0 means no line has been scheduled
		/// yet.
		/// </summary>
		private float speakIdleTime = 0;
		private void SpeakIdleWords()
		{
			if(MonsterVo.idle_speak == "0")
			{
				return;
			}
			if(Time.time > speakIdleTime)
			{
				bool isReset = speakIdleTime == 0;
				speakIdleTime = Time.time + Random.Range(5f,30f);
				if( isReset || IsBorning) {
					return;
				}
				string[] words = MonsterVo.idle_speak.Split(spl,System.StringSplitOptions.RemoveEmptyEntries); 
				string word = words[0];
				
				if(words.Length > 1)
				{
					word = words[Random.Range(0,words.Length)];
				}
				
				if(word == "0")
				{
					return;
				}
				
				_speakGameObject.SetActive(true);
				SpeakLabel.text = word;
				// The bubble is hidden again after two seconds.
				vp_Timer.In(2f, ()=>{RemoveWord();}, null);
			}
		}
		
		private void RemoveWord()
		{
			if(_speakGameObject != null)
			{
				_speakGameObject.SetActive(false);
			}
			_hasSpeakIdleWord = false;
		}
		
		/// <summary>
		/// The one-shot flag is set before the "0" check, so a "0" word still uses up the only
		/// chance.
		/// </summary>
		public void SpeakFightWords()
		{
			if(_speakGameObject == null)
			{
				return;
			}
			if(_hasSpeakAttackWord)
			{
				return;
			}
			_hasSpeakAttackWord = true;
			
			string[] words = MonsterVo.fight_speak.Split(spl,System.StringSplitOptions.RemoveEmptyEntries); 
			string word = words[0];
			
			if(words.Length > 1)
			{
				word = words[Random.Range(0,words.Length)];
			}
			
			if(word == "0")
			{
				return;
			}
			
			_speakGameObject.SetActive(true);
			SpeakLabel.text = word;
			vp_Timer.In(2F, ()=>{RemoveWord();}, null);
		}
		
		/// <summary>
		/// Uses death_speak whole, without splitting it; the null check on the bubble is done by
		/// its caller, SpeakWord.
		/// </summary>
		private void SpeakDeathWords()
		{
			if(_hasSpeakDeathWord)
			{
				return;
			}
			_hasSpeakDeathWord = true;
			
			string word = MonsterVo.death_speak;
			
			if(word == "0")
			{
				return;
			}
			
			_speakGameObject.SetActive(true);
			SpeakLabel.text = word;
			vp_Timer.In(2f, ()=>{RemoveWord();}, null);
		}
		
		private bool _isTransparent = false;
		/// <summary>
		/// Does nothing if the value is unchanged. Otherwise it also sets NoBeFind and moves GoBase
		/// and its children to the "Transparent" layer, or back to layer 0.
		/// </summary>
		public bool isTransparent
		{
			set
			{
				if( _isTransparent == value )
				{
					return;
				}
				_isTransparent = value;
				this.NoBeFind = value;
				if( this.GoBase != null )
				{
					NGUITools.SetLayer( GoBase, _isTransparent?LayerMask.NameToLayer("Transparent"):0 );
				}
			}
			get
			{
				return _isTransparent;
			}
		}

		/// <summary>
		/// Transparent monsters are always hidden; only non-transparent ones use the base rules.
		/// </summary>
		public override void CheckHide()
		{
			if (isTransparent) {
				setVisible( false,true );
			} else {
				base.CheckHide();
			}
		}

		/// <summary>
		///  按准备开始使用Ai，由于起始点布置在空中，阻挡使用Ai时寻找自己要走到的目标位置的Ray，
		/// 使得Ai无法正常工作 导致一点儿都不动，故延迟使用Ai可使怪物走到寻路生效的位置
		/// <param name='delayTime'>Delay time.</param>
		/// </summary>
		public void ReadyToUseAi(float delayTime)
		{
			// Controller is checked when the timer fires, not when it is scheduled.
			vp_Timer.In(delayTime,()=>{
				if(Controller!=null)
				{
					Controller.AiController.SetAi(true);
				}
			}, null);
		}

		/// <summary>
		/// base.SetVo must run first, because GoBase is scaled here. model_radio is a percentage,
		/// so 150 gives a uniform scale of 1.5.
		/// </summary>
		public override void SetVo(DisplayVo vo)
		{
			base.SetVo(vo);
			SysMonsterVo monsterVo = ( vo as MonsterVo).MonsterVO;
			float face = monsterVo.model_radio*0.01f;
			this.GoBase.transform.localScale = new Vector3(face,face,face);
		}

		public override SkillSynType GetSkillSynType()
		{
			return SkillSynType.Monster;
		}
	}
}
