/*
 * Lists the ways to obtain an item. OpenTheView stores the goods id and builds voList from that
 * item's guide config before opening, and HandleAfterOpenView either draws one row per source or
 * shows the "none" object. Each row's go button closes this view and passes the source to
 * CommonMode.OpenGoodsGuidePanel with OpenShowBuyItemView as callback. The OpenShowBuy methods
 * look up limited mall goods for the stored id and open the mall buy view.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsGuideToGetView : BaseView<GoodsGuideToGetView>
    {

        private UILabel msg;
        /// <summary>
        /// Rebuilt on every OpenTheView; it is empty when the item has no guide config row.
        /// </summary>
        List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();
        private GameObject mainObj;
        private GameObject showMsg;
        private GameObject[] showMsges;
        uint goodsId;
        public override string url
        {
            get
            {
                return "UI/Bag/GoodsGuideToGetView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            msg = FindInChild<UILabel>("msg");
            mainObj = FindChild("main");
            showMsg = FindChild("main/showMsg");
            showMsg.SetActive(false);
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); }; 

        }

        protected override void HandleAfterOpenView()
        {
            // An empty list shows the "none" object instead of rows.
            if (voList.Count >0)
            {
                ShowThisView();
            }
            else
            {
                FindChild("none").SetActive(true);
            }
        }






        public void OpenTheView(uint goodsId)
        {
            this.goodsId = goodsId;
            voList = GetGoodsData(goodsId);
           OpenView();
        }

        /// <summary>
        /// Each guide_to row is [source id, star, optional parm1, optional parm2], e.g. [5, 3, 7]
        /// gives id 5, star 3, parm1 7 and parm2 0.
        /// </summary>
        public List<GuideSourceItemVO> GetGoodsData(uint goodsId)
        {
            List<GuideSourceItemVO> vos = new List<GuideSourceItemVO>();
            SysGuideProduct product = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
            if (product != null)
            {
                string s = product.guide_to;
                int[][] guideDatas = s.GetArrayStringToInt2();
                for (int i = 0; i < guideDatas.Length; i++)
                {
                    GuideSourceItemVO vo = new GuideSourceItemVO(guideDatas[i][0], guideDatas[i][1]);
                    if (guideDatas[i].Length > 2)
                    {
                        vo.parm1 = guideDatas[i][2];
                    }
                    if (guideDatas[i].Length > 3)
                    {
                        vo.parm2 = guideDatas[i][3];
                    }
                    vos.Add(vo);

                }

            }
            return vos;
        }

        private void ShowThisView()
        {
            string goodsName;
            string colorStr;
            GoodsConst.GetNameColor(goodsId, out colorStr, out goodsName);
            msg.text = ColorConst.Color1Text(LanguageManager.GetWord("GoodsGuideToGetView_200")) + goodsName + colorStr + "[-]" + ColorConst.Color1Text(LanguageManager.GetWord("GoodsGuideToGetView_300"));
            // Rows are cloned from the hidden showMsg template under mainObj, starting at the
            // template's position and moving down by the name label height plus 45 each time.
            showMsges = new GameObject[voList.Count];
            Vector3 v3 = showMsg.transform.localPosition;
            int index = 0;
            foreach (GuideSourceItemVO vo in voList)
            {
                // The source id must have a SysGuideLimitVo row, because its name and level are
                // read without a null check.
                SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
                int panId = (int)vo.id;
                int uid = vo.parm1;
                int type = vo.parm2;

                // The loop index is copied per row so each go-button closure reads its own voList
                // entry, not the final index.
                int currIndex = index;
                 showMsges[index] = NGUITools.AddChild(mainObj,showMsg);
                 showMsges[index].transform.localPosition = v3;
                 showMsges[index].SetActive(true);
                NGUITools.FindInChild<UILabel>(showMsges[index],"name").text = limitVo.name;
                // Sources above the player's level show the level and have their go button
                // disabled.
                if (limitVo.lvl > MeVo.instance.Level)
                {
                    NGUITools.FindInChild<UILabel>(showMsges[index],"lvl").text = "Lv." + limitVo.lvl.ToString();
                    NGUITools.FindInChild<Button>(showMsges[index],"btn_go").isEnabled = false;
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(showMsges[index], "lvl").text = "Lv." + limitVo.lvl.ToString();
                    NGUITools.FindInChild<Button>(showMsges[index], "btn_go").onClick = (go) =>
                   {
                       CloseView();
                       GuideSourceItemVO vo1 = voList[currIndex];
                       Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(panId,OpenShowBuyItemView,goodsId,vo1);
                   };
                }
                v3.y -= NGUITools.FindInChild<UILabel>(showMsges[index], "name").height + 45;
                // Five star sprites per row, with the first vo.star of them lit.
                for (int j = 1; j <= 5; j++)
                {
                    NGUITools.FindInChild<UISprite>(showMsges[index], "stars/"+j).spriteName = (j<=vo.star)?"star04":"star03";
                }
                index++;
            }
        }

        /// <summary>
        /// Opens the buy view for mall category 2 only when VIP is strictly above vipLimit, when
        /// sale types 2 to 5 still have a positive count, and when the current time lies within any
        /// set start-end window. For example, VIP 3 with a limit of 3 opens nothing.
        /// </summary>
        public void OpenShowBuyLimitView()
        {
            PCustomDataType.PLimitGoods pal = Singleton<MallMode>.Instance.GetPLimitgoods(2, goodsId);
            if (pal != null)
            {
                if (MeVo.instance.vip > pal.vipLimit)
                {
                    if (pal.saleType == 2 || pal.saleType == 3)
                    {
                        if(pal.count<=0) return;
                    }
                    else if (pal.saleType == 4 || pal.saleType == 5)
                    {
                        if (pal.count <= 0) return;
                    }
                    {
                        if (pal.startTime > 0)
                        {
                            if ((pal.startTime > ServerTime.Instance.Timestamp) || (pal.endTime < ServerTime.Instance.Timestamp))
                            {
                                return;
                            }
                        }                    
                    }
                    Singleton<MallView>.Instance.buyView.OpenView(pal, 2);
                }
            }        
        }

        public void OpenShowBuyItemView()
        {
            // Category 1 goods open the buy view whenever a record exists, with no further checks.
            PCustomDataType.PLimitGoods pal = Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsId);
                if (pal != null)
                {
                    Singleton<MallView>.Instance.buyView.OpenView(pal, 1);
                }        
        }

	}

    /// <summary>
    /// One obtain-source entry; parm1 and parm2 stay 0 when the config row has no third or fourth
    /// number.
    /// </summary>
    public class GuideSourceItemVO
    {
        public uint id;
        public int star;
        public int parm1 = 0;
        public int parm2 = 0;
        public GuideSourceItemVO(int id, int star)
        {
            this.id = (uint)id;
            this.star = star;
        }
    }
}
