/**
 * 勋章提示框
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.u3d.bases.consts;
using UnityEngine;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Tips;

namespace com.game.module.Tips
{
    /// <summary>
    /// Medal tooltip. openViewByID loads the medal record; HandleAfterOpenView then fills the icon,
    /// name, level, slot, stars, current and next attributes, fight point and unlock text, and
    /// starts a global click watch that closes the tip on an outside click.
    /// </summary>
    public class MedalTips : BaseView<MedalTips>
    {
        #region UI

        UIGrid btnGrid;//按钮容器
        Button btn_close; //关闭
        UISprite spr_background; //背景 
        UILabel lab_parts;//部位
        UILabel lab_lv;//等级
        UILabel lab_job;//标题
        ItemContainer item;//道具
        ItemAsynCreater StarList;//星级
        Button btn_on;//按钮
        UILabel lab_fightPoint;//战斗力
        UILabel lab_name;//名称
        UILabel lab_desc;//描述

        GameObject baseAttrGO;//基础属性
        GameObject nextAttrGO;//升级属性

        #endregion

        #region params

        private uint medalID;
        private SysMedal medalVO;

        #endregion

        #region const var

        /// <summary>
        /// Placed between each property name and its value in the attribute text.
        /// </summary>
        private readonly string AttrGap = "：";

        #endregion

        #region overwrite father func

        public override string url
        {
            get
            {
                return "UI/Tips/MedalTips/MedalTipsView.assetbundle";
            }
        }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region override father func

        protected override void Init()
        {
             item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
             btn_close = FindInChild<Button>("btn_close");
             btnGrid = FindInChild<UIGrid>("btnGrid");
             spr_background = FindInChild<UISprite>("spr_background");
             lab_parts = FindInChild<UILabel>("lab_parts");
             lab_lv = FindInChild<UILabel>("lab_lv");
             lab_job = FindInChild<UILabel>("lab_job");
             StarList = FindChild("StarList").AddMissingComponent<ItemAsynCreater>();
             
             StarList.itemTemplete = StarList.gameObject.FindChild("star");
             // Exactly nine star sprites are created from the "star" template once. SetStar
             // indexes items 0 to 8 and relies on this count.
             for (int i = 0; i < 9; i++)
            {
                StarList.Add<UISprite>();
            }
             
             StarList.Reposition();
             
             btn_on = FindInChild<Button>("btnGrid/btn_on");
             lab_fightPoint = FindInChild<UILabel>("lab_fightPoint");
             lab_name = FindInChild<UILabel>("lab_name");
             lab_desc = FindInChild<UILabel>("lab_desc");
             baseAttrGO = FindChild("panel/baseAttr");
             nextAttrGO = FindChild("panel/nextAttr");
        }
        protected override void HandleAfterOpenView()
        {
            //按钮事件
            btn_close.onClick = (e) =>
            {
                CloseView();

            };

           //设置道具信息
            item.setTipsActive(false);
            item.setGoods(medalID);
            item.updateGoodsSprite();

            //设置名字
            string nameFormat = GoodsConst.ConvertColorFormat(medalVO.color);
            lab_name.text = string.Format(nameFormat,medalVO.name);

            
			//设置标题
			lab_job.text = LanguageManager.GetWord("MedalTips_100");

			//设置等级
            lab_lv.text = LanguageManager.GetWord("MedalTips_200") + medalVO.level;

			//设置部位
			lab_parts.text = LanguageManager.GetWord("MedalTips_300") + GoodsConst.GetEquipPosName(99);


            //设置星级
            SetStar(medalVO.star);


            //设置当前属性,并统计属性和数值得到战力
            Dictionary<PropertyConst, int> baseDic = SetMedalAttrByVO(baseAttrGO, medalVO);
            // The fight point is computed from the same property dictionary that filled the
            // current attribute text.
            lab_fightPoint.text = LanguageManager.GetWord("MedalTips_400") + GoodsConst.CalcFightPoint(baseDic);

            //设置下级属性
            SysMedal nextMedalVO = BaseDataMgr.instance.GetDataById<SysMedal>((uint)medalVO.next);
            SetMedalAttrByVO(nextAttrGO, nextMedalVO);
            //设置获取条件
            if (nextMedalVO != null)
            {
                SysThroughVo _vo = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)nextMedalVO.through);
                // The unlock text names the tower stage from the next medal's through id, using
                // ClimbTowerMode's full name for that stage.
                lab_desc.text = LanguageManager.GetWord("MedalTips_500") + "[279800]" + Singleton<ClimbTowerMode>.Instance.GetFullName(_vo) + LanguageManager.GetWord("MedalTips_600");
               
                Vector3 pos = baseAttrGO.transform.localPosition;
                var labValue = NGUITools.FindInChild<UILabel>(baseAttrGO, "lab_value");
                // The next attributes sit 40 units below the bottom of the base text. For example,
                // base y 100 with label height 60 gives y 0.
                pos.y -= labValue.height + 40;
                nextAttrGO.transform.localPosition = pos;
            }
            else
            {
                lab_desc.text = LanguageManager.GetWord("MedalTips_700");
            }

           
            // AddGlobalClick waits one frame before registering the handler, so the handler is not
            // set up in the same frame as the open.
            CoroutineManager.StartCoroutine(AddGlobalClick(), true);

            btn_on.onClick = OnGotoTower;

        }
        private void OnGotoTower(GameObject go) {
            ViewManager.CloseAllView();
            UIGuideConst.openByUIGuideID(19, null);
        }
        
        private void OnGlobalClickHandler(GameObject e)
        {
            if (!IsOpened || e == null)
                return;

            // A click outside the tip closes it. A click inside registers the handler again, one
            // frame later, so the next click is still watched.
            if (!CommonMode.IsChild(this.gameObject, e))
            {
                this.CloseView();
            }
            else
            {
                CoroutineManager.StartCoroutine(AddGlobalClick(), true);
            }
        }
        private IEnumerator AddGlobalClick()
        {
            yield return 1;
            UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler);
        }

        #endregion


        /// <summary>
        /// 设置勋章属性
        /// </summary>
        /// <param name="go"></param>
        /// <param name="vo"></param>
        /// <returns>基础属性列表</returns>
        private Dictionary<PropertyConst, int> SetMedalAttrByVO(GameObject go, SysMedal vo)
        {
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();

            string value = string.Empty;

            if (vo != null)
            {
                for (int i = 0, max = vo.attr.Length; i < max; i++)
                {
                    uint[] arr = vo.attr[i];
                    // Each property type may appear only once in vo.attr, because Dictionary.Add
                    // throws on a repeated key.
                    dic.Add((PropertyConst)arr[0], (int)arr[1]);
                }
                foreach (PropertyConst key in dic.Keys)
                {
                    // Each entry adds a line of the form name, colon, value and a newline.
                    // SubStringEndBr then trims the final newline.
                    value += (PlayerConst.getPropertyNameById(key) + AttrGap + dic[key] + "\n"); 
                }
            }
            // A null record leaves the value empty, which hides the whole attribute block in
            // SetAttrValue.
            SetAttrValue(go, SubStringEndBr(value));

            return dic;
        }


        #region Logic
        private void SetAttrValue(GameObject go, string value, string title = "")
        {
            UILabel lab_value = go.FindInChild<UILabel>("lab_value");//属性值
            lab_value.text = value;
            // Forcing the update keeps the label height current for HandleAfterOpenView, which
            // reads it to place nextAttrGO.
            lab_value.Update();//强制更新这个框
            if (!string.IsNullOrEmpty(title))
            {
                UILabel lab_title = go.FindInChild<UILabel>("title");
                if(lab_title != null)
                    lab_title.text = title;//属性名
            }

            // A block with no text is hidden.
            go.SetActive(!string.IsNullOrEmpty(value)); //设置显隐性
        }
        //截取数值最后的换行符
        private string SubStringEndBr(string str)
        {
            // Strings of length 0 or 1 come back unchanged, so a lone newline is not trimmed.
            if (string.IsNullOrEmpty(str) || str.Length <= 1) 
            {
                return str;
            }
            if (str[str.Length - 1].Equals('\n'))
            {
                // For example, "A：1\nB：2\n" becomes "A：1\nB：2".
                return str.Substring(0, str.Length - 1);
            }
            return str;
        }
        //设置五角星
        private void SetStar(int star)
        {
            for (int i = 0, max = 9; i < max; i++)
            {
                UISprite sprite = StarList.itemList[i].GetComponent<UISprite>();
                // Stars below the count use star02 and the rest use star01. For example, star 3
                // lights indices 0 to 2; any count of 9 or more lights all nine.
                if (i < star)
                {
                    sprite.spriteName = "star02";
                }
                else
                {
                    sprite.spriteName = "star01";
                }
            }
        }
        #endregion

        public void openViewByID(uint medalID, PopupRule rule, float clickX = 0, float clickY = 0, bool isShowGradeButton=true)
        {
            // An id of 0 is ignored and the view stays as it is.
            if (medalID == 0)
            {
                return;
            }
            if (IsOpened)
            {
                // Reopening while open first resets the stored id, then loads the new medal.
                this.ClearData();
            }
            popupRule = rule;
            this.medalID = medalID;
            medalVO = BaseDataMgr.instance.GetDataById<SysMedal>(medalID);
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }



        protected override void HandleBeforeCloseView()
        {
            // The medal id is reset to 0 on every close.
            this.ClearData();
        }

        /// <summary>
        /// clear data
        /// </summary>
        private void ClearData()
        {
            medalID = 0;
        }


        public override float GetPanelWidth()
        {
            return spr_background.width;
        }

        public override float GetPanelHeight()
        {
            // The reported height is 50 units taller than the background sprite.
            return spr_background.height+50;
        }
        protected override void AddOpenTween()
        {
             // The open tween is CommonMode's alpha tween on this view's object.
             this.showTween= Singleton<CommonMode>.Instance.GetOpenViewAlphaTween(this.gameObject);

        }

    }
}
