/*
 * Builds a summary tip for a list of treasure ids. It adds up their property values, splits the
 * positive totals into two label columns, and lists talent skills. Each id is looked up among
 * owned treasures first, then among rented ones. ShowView stores the ids before opening, and Init
 * calls show with them, so the field must be set before Init runs.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.vo;


namespace Com.Game.Module.Trump
{
	public class TrumpTotalAttrTips :BaseView<TrumpTotalAttrTips>    //法宝属性总计提示
	{
		//法宝属性总计
		private UILabel txt1;     
		//法宝属性总计
		private UILabel txt2;          
		//法宝属性总计
		private UILabel lbTxtAttr1;   
		//法宝属性总计
		private UILabel lbTxtAttr2;   
		private UILabel lbTxtTianfu;   
		private UILabel fbTxtSill;  
		//法宝id列表
		private List<uint> ids;    

		public override string url {
			get { return "UI/Trump/TrumpTotalAttrTips.assetbundle";}
		}
		public override ViewLayer layerType {
			get {
				return ViewLayer.TopUILabyer;
			}
		}
		public override bool isDestroy {
			get {
				return true;
			}
		}

		protected override void Init ()
		{
			lbTxtAttr1=this.FindInChild<UILabel>("content/lingbaoshuxing/txtAttr1");           // 属性
			lbTxtAttr2=this.FindInChild<UILabel>("content/lingbaoshuxing/txtAttr2");           // 属性
			lbTxtTianfu=this.FindInChild<UILabel>("content/lingbaotianfu/txtAttr1");
			fbTxtSill=this.FindInChild<UILabel>("content/fabaotianfu/txtAttr1");

			Button btn=this.FindInChild<Button>("btn_close");     // 关闭按钮
			btn.onClick=onClick;

			// Rendering happens in Init, so the tip shows the ids passed to ShowView when it is
			// opened.
			show(ids);
		}

		// 打开窗体
		public void ShowView(List<uint> ids)
		{
			this.ids = ids;
			OpenView();
		}

		// 自定义的刷新函数
		private void show(List<uint> ids)
		{
			Dictionary<PropertyConst, long> dicAttris = new  Dictionary<PropertyConst, long> ();
			
			uint refineSkill=0;
			List<uint> allTalents=new List<uint>();

			TrumpVo trumpVo;             // 一个法宝实例 Vo(属性，技能等等)
			for (int i=0;i<ids.Count;i++) {
				trumpVo =  Singleton<TrumpMode>.Instance.GetTrumpById (ids[i]);
				//如果为空那么就从临时招募法宝数据里面查找
				if (trumpVo== null)
					trumpVo = TrumpLogic.CreateTrumpVo(Singleton<TrumpChoiceMode>.
					                                   Instance.getPTrupFromRentList(ids[i]));
				// The dictionary is walked by index through ElementAt, and values with the same
				// property key are added up across all treasures.
				for(int j=0;j<trumpVo.propertyDic.Count;j++){   // 装入法宝的各个属性
					PropertyConst key=System.Linq.Enumerable.ElementAt(trumpVo.propertyDic,j).Key;
					if(dicAttris.ContainsKey(key)){
						dicAttris[key]+=trumpVo.propertyDic[key];
					}else{
						dicAttris.Add(key,trumpVo.propertyDic[key]);
					}

					// refineSkill ends up as the talentSkill of the last treasure that has at
					// least one property.
					refineSkill=trumpVo.talentSkill;           // 装入强化技能
				}
				allTalents.Add(trumpVo.talentSkill);          // 装入天赋
			}

			int count=0;
			foreach (KeyValuePair<PropertyConst,long> pair in dicAttris) {     // 统计要列出的属性总数
				if(pair.Value>0){
					count++;
				}
			}

			// Half the positive totals, rounded up, go in the first column. For example, five
			// positive totals put three on the left and two on the right.
			count=Mathf.CeilToInt(count*1.0f/2);               // 分成2列，每列的个数

			string str=string.Empty;        // 缓存换行用的属性字符串
			// Both columns start with a newline, so their first rows line up.
			string get1 = "\n", get2="\n";
			int index=0;
			foreach (KeyValuePair<PropertyConst,long> pair in dicAttris) {

				// Zero and negative totals are left out, which matches how count was computed.
				if (pair.Value > 0) {
					str = (VoUtils.GetRoleAttr((int)pair.Key)) + "： " + pair.Value+"\n";
					if(index<count){
						get1+=str;
					}else{
						get2+=str;
					}
					index++;
				}
			}
			lbTxtAttr1.text = get1;
			lbTxtAttr2.text = get2;

			// 显示法宝天赋
			str=string.Empty;
			// A refineSkill of 0 means no treasure with properties was seen, so the talent label
			// is left empty.
			if(refineSkill!=0){
				SysSkillBaseVo skillVo=BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(refineSkill);
				str=string.Format("[279800]{0}[-]","【"+skillVo.name+"】")+skillVo.desc+"\n";
			}
			lbTxtTianfu.text=str;

			// 显示所有激活的法宝的天赋
			str = string.Empty;
			for (int i=0;i<allTalents.Count;i++) {
				// Every talent equal to refineSkill is skipped, including repeats from other
				// treasures, because it is already shown in lbTxtTianfu.
				if(refineSkill!=0 && allTalents[i]==refineSkill){       // 已显示的天赋就不显示
					continue;
				}
				SysSkillBaseVo skillVo=BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(allTalents[i]);
				str+=string.Format("[279800]{0}[-]","【"+skillVo.name+"】")+skillVo.desc+"\n";
			}
			fbTxtSill.text = str;
		}

		// 关闭按钮点击
		private void onClick (GameObject go)
		{
			CloseView();
		}
	}
}
