/*
 * Lets the player fill the three trumpFight group slots on the left panel from a scrolling list of
 * owned trumps on the right, which two tabs filter. A list icon can be clicked to fill the first
 * empty slot, or dragged onto a slot to replace the pet in it. Clicking a filled slot empties it.
 * After each change, setGroupdata copies the slot contents into curGroupVO.group[0], and closing
 * through either button calls save so the edited group is sent through LingBaoGroupControl. Grid
 * cells are named after the trump's system id, which is how the marking, highlight and drag code
 * finds a cell or reads the id back from it.
 */
using System.Collections.Generic;
using Com.Game.Module.Trump;
using UnityEngine;
using com.game;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.module.Bag;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.module.Trump;
using com.game.utils;
using com.u3d.bases.loader;
using Proto;
using com.game.manager;
using com.u3d.bases.display.controler;
using Com.Game.Module.TrumpFight;

namespace Com.Game.Module.TrumpFight
{
	class TrumpEmbattle : BaseView<TrumpEmbattle>
	{
	    /// <summary>
	    /// Selects which trumps showTrumpList keeps. Normal keeps titles below 4 and ShenShou keeps
	    /// titles of 4 and above (see PetFilterShenShouFunc).
	    /// </summary>
	    enum PetShowType
        {
            Normal,
            ShenShou
        }

		#region override

		public override string url => "UI/TrumpFight/TrumpEmbattle.assetbundle";

		public override ViewLayer layerType => ViewLayer.MiddleLayer;

		public override bool isDestroy => true;

		#endregion

		#region UI

		private Button btn;
		private GameObject gridItemBase;
		private GameObject leftPanel;
		private UIScrollView scrollView;
		/// <summary>
		/// Group being edited. It is fetched in HandleAfterOpenView and changed in place by
		/// setGroupdata, so the list marks and the empty-slot search both read the same unsaved
		/// edits.
		/// </summary>
		private LingBaoGroupVO curGroupVO;

		private UIToggle tab_shenShou;
		private UIToggle tab_normalPet;

		private PetShowType petShowType;

		private GameObject none;
		private UILabel noneLabel;

	    /// <summary>
	    /// 设置每行的宠物数量
	    /// </summary>
	    private byte petGirdMaxPerLine = 2;

	    /// <summary>
	    /// 布置格子的宽度
	    /// </summary>
	    private int cellWidth = 214;
        /// <summary>
        /// 布置格子的高度
        /// </summary>
	    private int cellHeght = 85;
		#endregion

		/// <summary>
		/// The three left-panel slots in head1, head2, head3 order. Index i matches group[0][i] in
		/// updateMyEmbattle.
		/// </summary>
		List<TrumpContainer> trumps = new List<TrumpContainer>();
		protected override void Init()
		{
		    btn = FindInChild<Button>("btn");
		    btn.onClick = OnClick;

		    scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "panel/right/container");
		    
		    none = NGUITools.FindChild(gameObject, "panel/right/lab_noneDesc");
		    noneLabel = NGUITools.FindInChild<UILabel>(gameObject, "panel/right/lab_noneDesc");

		    // Template cell for the list. It is hidden so it never shows as an empty cell, and
		    // SetTrumpInfo clones it when the container has too few children.
		    gridItemBase = NGUITools.FindChild(scrollView.gameObject, "1");
		    gridItemBase.SetActive(false);

		    leftPanel = FindChild("panel/left/panel");

		    tab_shenShou = FindInChild<UIToggle>("panel/tab/btn_godPet");
		    tab_normalPet = FindInChild<UIToggle>("panel/tab/btn_pet");
		    // Both toggles share one handler, which tells them apart through UIToggle.current.
		    tab_shenShou.onStateChange = tab_normalPet.onStateChange = OnChangeTab;

            FindInChild<Button>("panel/btn_close").onClick = OnCloseClick;
		    trumps.Clear();
		    for (int i = 1; i <= 3; i++)
		    {
		        GameObject container = FindChild("panel/left/panel/head" + i);

		        // Each slot gets a TrumpContainer initialised with 0.5. Its onClick removes the
		        // pet from that slot.
		        TrumpContainer trumpContainer = NGUITools.AddMissingComponent<TrumpContainer>(container).initContainer(.5f);

		        trumps.Add(trumpContainer);
		        trumpContainer.onClick = onRemoveBattle;
		    }
		}

	    /// <summary>
	    /// Empties the clicked slot, clears the list mark for the pet that was in it and rewrites
	    /// the group data. A click on an already empty slot does nothing.
	    /// </summary>
	    private void onRemoveBattle(GameObject go)
	    {
	        TrumpContainer tc = go.GetComponent<TrumpContainer>();
	        TrumpVo oldVo = tc.trumpVo;
	        if (oldVo != null)
	        {
	            tc.setTrumpVO(null);
                setPetItemChuZhanUI(oldVo.trumpId, false);
	            setGroupdata();
	        }
	    }

        //设置聚伴高亮
        private void setPetHeadHighlight(uint trumpId, bool active)
        {
		    // Cells are named by trump system id, so the path id/head/highlight reaches that
		    // cell's highlight. If no cell matches, nothing changes.
		    GameObject highlight = NGUITools.FindChild(scrollView.gameObject, trumpId + "/head/highlight");
		    if (highlight != null)
		        highlight.SetActive(active);
        }

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Must be set before the list is built, since SetTrumpInfo marks the cells whose pet
			// is in this group.
			curGroupVO = Singleton<LingBaoGroupMode>.Instance.getGroupVOByType(TRUMP_GROUP_TYPE.trumpFight);
		    updateMyEmbattle();
		}

	    /// <summary>
	    /// Loads the saved group into the slots. Slot i shows the trump of group[0][i] and its
	    /// collider stays enabled. Slots past the end of the list are reset to id 0 and their
	    /// collider is disabled. With no group, or a group with no entries, every slot is reset.
	    /// </summary>
	    private void updateMyEmbattle()
	    {
            LingBaoGroupVO groupVo = Singleton<LingBaoGroupMode>.Instance.getGroupVOByType(TRUMP_GROUP_TYPE.trumpFight);
            List<LingBaoGroupItemVO> listVo = null;
            int preTrumSize = 0;
            if (groupVo != null && groupVo.group != null && groupVo.group.Count > 0)
            {
                listVo = groupVo.group[0];
                preTrumSize = listVo.Count;
            }

            for (int tIndex = 0; tIndex < trumps.Count; tIndex++)
            {
                if (tIndex < preTrumSize)
                {
                    trumps[tIndex].setTrumpVO(Singleton<TrumpMode>.Instance.GetTrumpById(listVo[tIndex].lingbaoID));
                    trumps[tIndex].GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    trumps[tIndex].setTrumpId(0);
                    trumps[tIndex].GetComponent<BoxCollider>().enabled = false;
                }
            }
	    }

        /// <summary>
        /// Toggles report both on and off changes. Only the one turning on sets petShowType and
        /// rebuilds the list, so one tab switch builds it once.
        /// </summary>
        private void OnChangeTab(bool state)
	    {
	        if (!state)
	            return;

	        if (UIToggle.current == tab_shenShou)
	        {
                petShowType = PetShowType.ShenShou;   
	        }
	        else
	        {
                petShowType = PetShowType.Normal;   
	        }

            showTrumpList();  
	    }

	    /// <summary>
	    /// Cells are reused by index: all are hidden first, then the first shownCount are refilled, so
	    /// leftovers from a longer list stay hidden.
	    /// </summary>
	    private void showTrumpList()
	    {
		    var shownCount = 0;

            for (var i = 0; i < scrollView.transform.childCount; i++)
            {
                scrollView.transform.GetChild(i).gameObject.SetActive(false);
            }

            foreach (var trumpVo in Singleton<TrumpMode>.Instance.AllTrumps)
		    {
                // PetFilterShenShouFunc returns true for trumps outside the current tab, so those
                // are skipped and use no cell index.
                if (PetFilterShenShouFunc(trumpVo.SysTrump, petShowType))
		            continue;

                int posX, posY;
		        calcPos(shownCount, petGirdMaxPerLine, out posX, out posY);

		        SetTrumpInfo(trumpVo.SysTrump, shownCount, scrollView.transform, posX, posY,
		            trumpVo.Name
                    );
		        shownCount++;
            }
            // When nothing matches, the scroll view is hidden and the label shows a tab-specific
            // empty message instead.
            none.SetActive(shownCount == 0);
            if (shownCount == 0)
            {
                scrollView.gameObject.SetActive(false);
                noneLabel.text = petShowType == PetShowType.ShenShou ? LanguageManager.GetWord("TrumpEmbattle_100") : LanguageManager.GetWord("TrumpEmbattle_200"); 
            }
            else
            {
                scrollView.gameObject.SetActive(true);
            }
            scrollView.ResetPosition();
	    }

	    /// <summary>
	    /// Returns false, meaning keep, when the title falls in the current tab's range: below 4
	    /// for Normal, 4 or more for ShenShou. For example, title 4 is kept only on the ShenShou
	    /// tab.
	    /// </summary>
	    private bool PetFilterShenShouFunc(SysTrumpVo vo, PetShowType type)
	    {
	        //普通宠物
            if (type == PetShowType.Normal && vo.title < 4)
            {
                return false;
            }
            //仙兽
            if (type == PetShowType.ShenShou && vo.title >= 4)
            {
                return false;
            }
            return true;
        }

	    /// <summary>
	    /// Shows or hides the cell's tag with the chuzhan sprite. While the tag is shown, the
	    /// icon's collider is off, so a pet already in a slot can be neither clicked nor dragged
	    /// again.
	    /// </summary>
	    private void setGridItemChuZhan(GameObject petObj,bool boo)
	    {
		    var tagObj = NGUITools.FindChild(petObj, "head/tag");
		    tagObj.SetActive(boo);
	        if (boo)
	        {
	            NGUITools.FindInChild<UISprite>(petObj, "head/tag").spriteName = "chuzhan";
	        }
	        NGUITools.FindInChild<BoxCollider>(petObj, "head/icon").enabled = !boo;
		}

		/// <summary>
		/// Same tag and collider switch as setGridItemChuZhan, but with the zhuzhenzhong sprite,
		/// used for trumps whose isAssist is true.
		/// </summary>
		private void setGridItemAssist(GameObject petObj, bool boo)
		{
			var tagObj = NGUITools.FindChild(petObj, "head/tag");
		    tagObj.SetActive(boo);

		    NGUITools.FindInChild<BoxCollider>(petObj, "head/icon").enabled = !boo;
	        if (boo)
	        {
                NGUITools.FindInChild<UISprite>(petObj, "head/tag").spriteName = "zhuzhenzhong";
            }
		}

        /// <summary>
        /// Lays cells out in rows of maxPerLine. With cellWidth 214 and cellHeght 85, pos 3 at 2
        /// per line gives x = 1*214 - 107 = 107 and y = 1 * -85 = -85, while pos 0 gives (-107, 0).
        /// </summary>
        void calcPos(int pos, int maxPerLine, out int x, out int y)
        {
            x = (pos % maxPerLine) * cellWidth - cellWidth / 2;
            y = (pos / maxPerLine) * -cellHeght;
        }

        /// <summary>
        /// Fills one list cell for a trump and returns its system id. The child at cellIndex is
        /// reused if it exists; otherwise the template is cloned. Marks are reset first, so a
        /// reused cell keeps nothing from its last trump. They are then set from the group and
        /// assist state.
        /// </summary>
        uint SetTrumpInfo(SysTrumpVo sysTrump,int cellIndex,Transform paret,int posX,int posY,string name)
        {
            GameObject curTrumpObj;
            if (cellIndex >= paret.transform.childCount)
            {
                curTrumpObj = GameObject.Instantiate(gridItemBase) as GameObject;
                curTrumpObj.transform.parent = paret.transform;
                curTrumpObj.transform.localScale = Vector3.one;
            }
            else
            {
                curTrumpObj = paret.transform.GetChild(cellIndex).gameObject;
            }

            var elseTag = NGUITools.FindInChild<UILabel>(curTrumpObj, "desc");
            var name_lab = NGUITools.FindInChild<UILabel>(curTrumpObj, "name");
            var icon_btn = NGUITools.FindInChild<Button>(curTrumpObj, "head");
            var icon_sp = NGUITools.FindInChild<UISprite>(curTrumpObj, "head/icon");
            var star_lab = NGUITools.FindInChild<UILabel>(curTrumpObj, "stone/num");
            var level_icon = NGUITools.FindChild(curTrumpObj, "level");
            var level = NGUITools.FindInChild<UILabel>(curTrumpObj, "level/label");

            curTrumpObj.SetActive(true);
            curTrumpObj.transform.localPosition = new Vector3(posX, posY);
            // The name carries the system id that setPetItemChuZhanUI, setPetHeadHighlight,
            // OnDragPetStart and trumpIconOnClick rely on.
            curTrumpObj.name = sysTrump.id.ToString();

            setPetHeadHighlight(sysTrump.id, false);

		    elseTag.text = string.Empty;

            setGridItemChuZhan(curTrumpObj, false);

		    TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(sysTrump.id);
            PCustomDataType.PTrump pet = trump.pTrump;

            Singleton<ItemManager>.Instance.InitItemByUId(icon_btn.gameObject, pet.id, ItemType.Trump);

            name_lab.text =  TrumpLogic.GetPetName((int)pet.quality, name, true);

            level_icon.SetActive(true);
            level.text = pet.level.ToString();
		    // Being in the group takes priority: a trump that is assisting and also in the group
		    // shows only the chuzhan tag.
		    if (curGroupVO != null && curGroupVO.CheckContainPetById(pet.id))
		    {
		        setGridItemChuZhan(curTrumpObj, true);
            }
            else if (trump.isAssist())
            {
                setGridItemAssist(curTrumpObj,true);
            }
            

		    // AddMissingComponent stops a reused cell from gaining a second drag or button
		    // component; only the handlers are reassigned.
		    MyUIDragDropItem drag = NGUITools.AddMissingComponent<MyUIDragDropItem>(icon_sp.gameObject);
		    drag.cloneOnDrag = true;
		    drag.onDragCloneStart = OnDragPetStart;
		    drag.onDragCloneEnd = OnDragPetEnd;

		    Button btn = NGUITools.AddMissingComponent<Button>(icon_sp.gameObject);
		    btn.onClick = trumpIconOnClick;

		    // Runs after the marks, so a pet whose trumpFight hp is zero or less is grayed and
		    // stays unclickable even when it is not in the group.
		    if (Singleton<LingBaoGroupMode>.Instance.getPetHp(TRUMP_GROUP_TYPE.trumpFight, pet.id) <= 0)
		    {
		        elseTag.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("TrumpListView_1200"));
		        icon_sp.IsGray = true;
		        icon_sp.GetComponent<BoxCollider>().enabled = false;
		    }
		    else
		    {
		        icon_sp.IsGray = false;
		    }
            return sysTrump.id;
        }

		//聚伴容器中的聚伴开始拖动并马上放下
		void OnDragPetStart(GameObject go,GameObject cloneGo)
        {
			// The clone is named after the icon's grandparent, which is the cell, so it carries
			// the system id that OnDragPetEnd parses.
			cloneGo.name = (go.transform.parent.transform.parent).name;
		}

        //聚伴容器中的聚伴拖动结束后放下
		void OnDragPetEnd(GameObject go, GameObject dropContainer)
        {
            // go is the renamed clone and dropContainer is a slot. Any pet already in that slot
            // has its list mark cleared before the dragged trump replaces it. The group data is
            // then rewritten.
            uint petId = uint.Parse(go.name);

            //先卸下旧棋子，隐藏"出战"标志
            TrumpContainer oldTC = dropContainer.GetComponent<TrumpContainer>();
            if (oldTC.trumpVo != null)
            {
                setPetItemChuZhanUI(oldTC.trumpVo.trumpId, false);
            }

            //出战新的棋子
            oldTC.setTrumpVO(Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(petId));
            //并显示"出战"标志
            setPetItemChuZhanUI(petId, true);
            setGroupdata();
		}

        //聚伴容器中的聚伴点击后  变化为出战聚伴
		void trumpIconOnClick(GameObject go)
        {
			// The icon sits under head inside the cell, so parent.parent is the cell and its name
			// is the system id. When every slot is filled, the click does nothing.
			uint petId = uint.Parse(go.transform.parent.parent.name);

	        TrumpContainer curNoContainer = getCurentNoCZdata();
	        if (curNoContainer != null)
	        {
		        curNoContainer.setTrumpVO(Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(petId));
		        setPetItemChuZhanUI(petId, true);
		        setGroupdata();
            }
        }

        //寻找当前未出战的聚伴
        TrumpContainer getCurentNoCZdata()
        {
            // Returns the first slot, in head1 to head3 order, whose group entry is missing or has
            // id 0. The check reads curGroupVO rather than the container; setGroupdata keeps the
            // two matching. Returns null when all three entries are set.
            LingBaoGroupVO groupVo = curGroupVO;
            TrumpContainer trumpCon = null;
            for (int i = 0; i < 3; i++)
            {
                GameObject hide_go = NGUITools.FindChild(leftPanel, "head" + (i + 1));
                trumpCon = hide_go.GetComponent<TrumpContainer>();
                if (groupVo.group[0].Count <= i || groupVo.group[0][i].lingbaoID == 0)
                    return trumpCon;
            }
            return null;
        }

        /// <summary>
        /// 根据聚伴id设置聚伴聚伴数据
        /// </summary>
        void setGroupdata()
        {
            // Copies the three slots into curGroupVO.group[0] in place. Slot i overwrites entry i,
            // writing 0 for an empty slot. A filled slot past the end of the list is appended as a
            // new trumpFight item, and an empty slot past the end adds nothing. The pet id comes
            // from the slot's TrumpVo.Id through TrumpVo.long2int. Nothing is sent until save
            // runs.
            LingBaoGroupVO groupVo = curGroupVO;
            for (int i = 0; i < 3; i++)
            {
                GameObject hide_go = NGUITools.FindChild(leftPanel, "head" + (i + 1));
                TrumpContainer trumpCon = NGUITools.AddMissingComponent<TrumpContainer>(hide_go).initContainer(.5f);
                uint petId = 0;
                if (trumpCon != null && trumpCon.trumpVo != null)
                {
                    petId = TrumpVo.long2int(trumpCon.trumpVo.Id);
                }

                if (groupVo.group[0].Count <= i)
                {
                    if (petId != 0)
                    {
                        LingBaoGroupItemVO vo = new LingBaoGroupItemVO(TRUMP_GROUP_TYPE.trumpFight);
                        vo.lingbaoID = petId;
                        groupVo.group[0].Add(vo);
                    }
                }
                else
                {
                    groupVo.group[0][i].lingbaoID = petId;
                }
            }
        }

        //改变出战 替补标识
		private void setPetItemChuZhanUI(uint trumpId,bool boo)
        {
            // Looks the cell up by its system-id name. A trump with no cell is skipped.
            GameObject item = NGUITools.FindChild(scrollView.gameObject, trumpId + "");
            if (item != null) setGridItemChuZhan(item, boo);
        }

		#region Callback

		void OnClick(GameObject obj)
		{
            // Both the confirm button and the close button save before closing, so leaving through
            // either keeps the edits.
            save();
            CloseView();
		}

	    void save()
		{
			Singleton<LingBaoGroupControl>.Instance.SaveGroup(TRUMP_GROUP_TYPE.trumpFight);
            // SaveGroup sends the trumpFight group, then DataUpdate(9) notifies listeners of
            // LingBaoGroupMode.
            Singleton<LingBaoGroupMode>.Instance.DataUpdate(9);
		}

		void OnCloseClick(GameObject obj)
		{
			save();
		    base.CloseView();
		}
		#endregion
	}
}
