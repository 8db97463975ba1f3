/*
 * Shows the reward breakdown for one magic loop. OpenView stores the loop id before the base open,
 * and update then fills two kinds of text. The first is a list of every configured attribute tier,
 * each coloured by whether the loop's highest point-level count has reached that tier's threshold.
 * The second is the loop's accumulated property totals, split alternately across two labels.
 */
namespace Assets.Scripts.com.game.module.MagicLoop
{
    using com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
	using global::com.game.module.test;
	using global::com.game.utils;
    using Com.Game.Module.Manager;
	using System.Collections.Generic;
	using UnityEngine;

    internal class MagicLoopRewardView : BaseView<MagicLoopRewardView>
    {
		private UILabel labelTotal;
		private UILabel labelAttrTotal;
		private UILabel labelAttrTotal2;
		private UILabel labelAttr;
		private UIGrid grid;
        /// <summary>
        /// Loop whose rewards are shown. OpenView sets it before opening, so update reads the
        /// requested id.
        /// </summary>
        private ushort selectLoopId;

        public override string url
        {
            get
            {
                return "UI/MagicLoop/MagicLoopRewardView.assetbundle";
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
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            base.Init();
			this.labelAttrTotal = base.FindInChild<UILabel>("attrTotal");
			this.labelAttrTotal2 = base.FindInChild<UILabel>("attrTotal2");
			this.grid = base.FindInChild<UIGrid>("attr/grid");
			// This single label receives the whole tier list as one multi-line string, not one
			// label per tier.
			this.labelAttr = base.FindInChild<UILabel>("attr/grid/0"); 
			
            base.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                this.CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
			this.update();
        }

        private void update()
        {
			string strAttr= string.Empty;
			Dictionary<PropertyConst, int> prop = Singleton<MagicLoopMode>.Instance.GetLoopTotalProperty(selectLoopId);
			
			SysMagicLoopListVo loopVo = BaseDataMgr.instance.GetDataById<SysMagicLoopListVo>((uint)selectLoopId);
			int maxLevelPointNum = Singleton<MagicLoopMode>.Instance.GetMaxLevelPointNum(selectLoopId);
			
			  // By how each row is used below, index 0 is the point threshold, 1 is the attribute
			  // id, 2 is a percent flag and 3 is the value.
			  for (int i = 0; i < loopVo.attr.Length; i++)
            {
				 string attrName = VoUtils.GetRoleAttr((int)loopVo.attr[i][1]);
				
				string attrValue = loopVo.attr[i][3]  + string.Empty;
				// The value is printed as a percentage either when the row's flag is 1 or when the
				// attribute type itself is a percent attribute.
				if (loopVo.attr[i][2] == 1 || VoUtils.isPercentAttr((PropertyConst)loopVo.attr[i][1]))
				{
					attrValue = VoUtils.GetAttrPercent(loopVo.attr[i][3]);
				}
				
                string propTxt = string.Format(LanguageManager.GetWord("MagicLoopRewardView_100"), loopVo.attr[i][0],attrName, attrValue);
                
				// A tier counts as reached when its threshold is at most maxLevelPointNum. For
				// example, with a max of 7, a threshold of 5 gets the first colour and a threshold
				// of 8 gets the second.
				var state = loopVo.attr[i][0] <= maxLevelPointNum ? "[279800]" : "[4e321e]";
					strAttr += ColorUtils.GetColorText(state,propTxt) + "\n";
            }
			 
				 labelAttr.text = strAttr;	
				
			int count = 0;
			string propStr = string.Empty;
			string propStr2 = string.Empty;
			// Entries alternate between the two labels to form two columns: the 1st, 3rd and 5th
			// go to labelAttrTotal, and the 2nd and 4th go to labelAttrTotal2, in dictionary
			// enumeration order.
			foreach (KeyValuePair<PropertyConst, int> _p in prop)
			{
				string attrLine = VoUtils.RoleAttrFormat(_p.Key, (ulong)(uint)_p.Value, false, true, false, "：") + "\n";
				if (count % 2 == 0)
				{
					propStr += attrLine;
				}
				else
				{
					propStr2 += attrLine;
				}
				count++;
			}
			
			labelAttrTotal.text = propStr;
			labelAttrTotal2.text = propStr2;
			
        }

        public void OpenView(ushort id)
        {
			// The id must be stored before base.OpenView, because HandleAfterOpenView calls
			// update, which reads selectLoopId.
			selectLoopId = id;
            base.OpenView();
        }

    

    }
}
