/*
 * Shows one linked trump of a fetter record: its icon, a description comparing the player's
 * evolution with the highest required one, a progress slider, and pageable bonus stages. SetInfo
 * finds the stage the player has reached and starts paging there. The arrow buttons move showStep,
 * and UpdateStep redraws the bonus text and arrows. The evolve button opens the trump operation
 * view for this trump and closes FetterView.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Trump;


namespace com.game.module.Trump
{
	public class FetterItemView : MonoBehaviour 
	{
		/// <summary> 显示中的圣灵</summary>
		TrumpContainer trump;
		
		/// <summary> 显示文本信息</summary>
		UILabel lab_desc;

		/// <summary> 进化按钮</summary>
		Button btn_jinhua;

		/// <summary> 右按钮</summary>
		Button btn_right;
		
		/// <summary> 左按钮</summary>
		Button btn_left;
		
		/// <summary> 属性文本</summary>
		UILabel lab_attr;
		
		UISlider slider;

		/// <summary>用于显示中的页码 </summary>
		int showStep;

		/// <summary>能够加属性的页码 </summary>
		int currStep;
		/// <summary>
		/// Player's evolution level of the displayed trump, 0 when the player does not own it.
		/// </summary>
		int currEvolve;

		Dictionary<uint,uint[]> evolutionDic = new Dictionary<uint, uint[]>();


		SysTrumpFetter fetterVo;
		SysTrumpVo trumpSvo;
		int index;

		void Awake()
		{
			this.trump = NGUITools.FindChild(gameObject,"trump").AddMissingComponent<TrumpContainer>().initContainer(0); 

			this.lab_desc = NGUITools.FindInChild<UILabel>(gameObject,"lab_desc");
			this.slider = NGUITools.FindInChild<UISlider>(gameObject,"slider");
			this.lab_attr = NGUITools.FindInChild<UILabel>(gameObject,"lab_attr");
			this.btn_jinhua = NGUITools.FindInChild<Button>(gameObject,"btn_jinhua");
			this.btn_right = NGUITools.FindInChild<Button>(gameObject,"btn_right");
			this.btn_left = NGUITools.FindInChild<Button>(gameObject,"btn_left");

			btn_right.onClick = go =>  { showStep++; UpdateStep(); };
			btn_left.onClick = go =>  { showStep--; UpdateStep();};
			btn_jinhua.onClick = OnJinHuaClick;
		}

		void OnJinHuaClick (GameObject go)
		{
			Singleton<TrumpOperationView>.Instance.OpenView(trumpSvo.id);
			Singleton<FetterView>.Instance.CloseView();
		}



		public void SetInfo(SysTrumpFetter fetterVO,int index)
		{
			currStep = 0;
			fetterVo = fetterVO;
			this.index = index;
			SysTrumpVo ownerTrumpVo = BaseDataMgr.instance.GetSysTrump(fetterVO.id);
			trumpSvo = BaseDataMgr.instance.GetSysTrump(fetterVO.fetter_trump[index]);

			var trumpVo = Singleton<Com.Game.Module.Trump.TrumpMode>.Instance.GetTrumpByTrumpId(trumpSvo.id);
			trump.setTrumpId(trumpSvo.id);
			currEvolve = trumpVo == null?0:(int)trumpVo.pTrump.evolution;

			// evolution[index] lists the evolution required per bonus stage and must hold at least
			// one entry; its last entry serves as the maximum.
			uint[] evolutions = fetterVO.evolution[index];
			uint maxEvolution = evolutions[evolutions.Length - 1];

			var name = Com.Game.Module.Trump.TrumpLogic.GetPetName(trumpSvo.id);
			var ownerName = Com.Game.Module.Trump.TrumpLogic.GetPetName(ownerTrumpVo.id);
			PropertyConst typeEnum = (PropertyConst)(int)(fetterVO.fetter_add[index][0][0]);
		
			string desc = string.Format("[4e321e]{0}[-]",PlayerConst.getPropertyNameById(typeEnum));

			lab_desc.text = string.Format("[8f602f]{0}[-]",string.Format(LanguageManager.GetWord("FetterItemView_100"),name,ownerName,desc,name,currEvolve,maxEvolution));

			// Keeps the last stage whose requirement is met: with evolutions {1,3,5} and
			// currEvolve 4, currStep ends at 1; if none is met it stays 0.
			for (int i = 0; i < evolutions.Length; i++) 
			{

				if(currEvolve >= evolutions[i])
					currStep = i;
			}

			showStep = currStep; 
			UpdateStep();

			// With currEvolve 4 and maxEvolution 5 the slider reads 0.8.
			slider.value = currEvolve / (float)maxEvolution; 

		}

		private void UpdateStep()
		{

			btn_left.SetActive(showStep != 0);
			// Arrows hide at the first and last stage of fetter_add[index], which keeps showStep
			// within those stages.
			btn_right.SetActive(showStep != fetterVo.fetter_add[index].Length - 1);
			uint[] evolutions = fetterVo.evolution[index];
			
			uint[] fetter_adds = fetterVo.fetter_add[index][showStep];

			PropertyConst typeEnum = (PropertyConst)(int)(fetter_adds[0]);

			var pName = PlayerConst.getPropertyNameById(typeEnum);
			
			string pValue = string.Empty;

			// fetter_adds holds type, mode and value: mode 0 shows the raw value, otherwise
			// value/100 as a whole-number percent, so 250 shows 2%.
			if(fetter_adds[1] == 0)
				pValue = fetter_adds[2].ToString();
			else
				pValue = (fetter_adds[2] / 100) + "%";

			string tail = string.Empty;


			uint maxEvolution = evolutions[showStep];

			// The reached tag appears only on the player's current stage, once its requirement is
			// met.
			if(showStep == currStep && currEvolve >= maxEvolution)
			{
				tail = LanguageManager.GetWord("FetterItemView_400");
			}


			lab_attr.text = string.Format(LanguageManager.GetWord("FetterItemView_300"),maxEvolution,pName,pValue,tail);
		}      
	}
}
