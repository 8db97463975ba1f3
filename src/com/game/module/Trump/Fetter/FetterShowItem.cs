/*
 * Fills one row of the fetter list with the owning trump and its name, then one pooled sub-item
 * per linked trump showing that trump's name and the property type of its first bonus. Awake
 * caches the child widgets, so SetInfo only works after it has run. Clicking any sub-item opens
 * FetterView for the whole fetter record.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;


namespace com.game.module.Trump.Fetter
{
	public class FetterShowItem : MonoBehaviour 
	{
		/// <summary> 圣灵容器</summary>
		TrumpContainer trumpCon;
		UILabel lab_name;
		ItemAsynCreater subTrumpList; 
		SysTrumpFetter fetterSVO;

		void Awake()
		{
			this.trumpCon = NGUITools.FindChild(gameObject,"trump").AddMissingComponent<TrumpContainer>().initContainer(0); 
			this.lab_name = NGUITools.FindInChild<UILabel>(gameObject,"trump/lab_name");
			this.subTrumpList = NGUITools.FindChild(gameObject,"grid").AddMissingComponent<ItemAsynCreater>() as ItemAsynCreater;
			this.subTrumpList.itemTemplete = NGUITools.FindChild(gameObject,"grid/item");

		}

		/// <summary>信息 </summary>
		public void SetInfo(SysTrumpFetter vo)
		{
			fetterSVO = vo;
			SysTrumpVo svo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(vo.id);
			lab_name.text = Com.Game.Module.Trump.TrumpLogic.GetPetName(vo.id);
			trumpCon.setTrumpId(svo.id);

			for (int i = 0; i < vo.fetter_trump.Length; i++) 
			{
				SysTrumpVo inSvo =  BaseDataMgr.instance.GetDataById<SysTrumpVo>(vo.fetter_trump[i]);
				var trumpContainer = subTrumpList.GetPoolItem<TrumpContainer>(i).initContainer(0);
				trumpContainer.setTipsActive(false);
				trumpContainer.setTrumpId(inSvo.id);
				trumpContainer.onClick = OnClick;
				// This local label belongs to the sub-item and hides the field of the same name,
				// which keeps showing the owner's name.
				var lab_name = NGUITools.FindInChild<UILabel>(trumpContainer.gameObject,"lab_name");
				var lab_attr = NGUITools.FindInChild<UILabel>(trumpContainer.gameObject,"lab_prop");
				lab_name.text = Com.Game.Module.Trump.TrumpLogic.GetPetName(inSvo.id);

				// fetter_add[i][0][0] is the property type of the first bonus stage for linked
				// trump i, so fetter_add needs one entry per fetter_trump entry.
				Assets.Scripts.com.game.consts.PropertyConst typeEnum = (Assets.Scripts.com.game.consts.PropertyConst)(int)(fetterSVO.fetter_add[i][0][0]);	
				lab_attr.text = string.Format("[8f602f]{0}[-]",Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(typeEnum));
			}

			subTrumpList.Reposition();
		}

		void OnClick (GameObject go)
		{
			Singleton<FetterView>.Instance.OpenView(fetterSVO);
		}


	}
}
