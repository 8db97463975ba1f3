/*
 * Builds the list of function buttons shown next to an NPC dialog and runs the function whose
 * button is clicked. SetData must be called first, because it stores the NPC record and fetches
 * the NpcDialogView singleton that ShowView and the click handler both use. ShowView parses the
 * NPC's function string into ids and makes one button for each id that is open and has a
 * SysGuideLimitVo entry. Each button is named after its index in that array, and BtnChange may
 * relabel it, hide it or register it. onFunctionClick turns the button name back into an index,
 * acts on the function id and then closes the dialog view.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using System.Collections;
using com.game.module.map;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using Assets.Scripts.com.game.consts;
using com.game.utils;
using Com.Game.Module.Guild;
using com.game.module.Task;
using com.game.Public.Message;
using com.game.module.Convoy;
using Assets.Scripts.com.game.module.Convoy;
using com.game.module.StarMaze;
using com.game.vo;
using Proto;

namespace com.game.module.NpcDialog
{
	public class NpcFunctionView:SimpleView
	{
        /// <summary>
        /// Parent of all function buttons; ShowView reuses its child at index i for the function at
        /// index i.
        /// </summary>
        private GameObject _btnListGo;
        /// <summary>
        /// Hidden template that ShowView clones when the function list has more entries than
        /// btnList has children.
        /// </summary>
        private Button _btnTemplate;
        private UISprite _bg;
        private int _currentNpcId;
        private SysNpcVo _currentSysNpcVo;
        private NpcDialogView npcDialogView;
        /// <summary>
        /// Buttons for the citi function, keyed by the dialog's server NPC id, so
        /// UpdateRobberButtonInfo can refresh the label of the button for the current NPC.
        /// </summary>
        private IDictionary<uint, Button> guildRobberBtns = new Dictionary<uint, Button>();
        public NpcFunctionView()
		{
		}

        protected override void Init()
        {
            base.Init();
            _btnListGo = FindChild("btnList");
            _bg = this.FindInChild<UISprite>("bg");
            _btnTemplate = this.FindInChild<Button>("btnList/0");
            // The template is itself child 0 of btnList, so it stays hidden until ShowView reuses
            // it for index 0.
            _btnTemplate.SetActive(false);
        }

        public void SetData(SysNpcVo _currentSysNpcVo)
        {
            this._currentSysNpcVo = _currentSysNpcVo;
            _currentNpcId = _currentSysNpcVo.npcId;
            npcDialogView =Singleton <NpcDialogView>.Instance;
        }

        public void ShowView()
        {
            // A function string of two characters or fewer counts as nothing to show, and the view
            // is not opened.
            if (_currentSysNpcVo.function.Length <= 2)
            {
                return;
            }
            Show();
            // Every existing button is hidden first, so buttons left over from an NPC with more
            // functions don't stay visible.
            for (int j = 0; j < _btnListGo.transform.childCount; j++)
            {
                _btnListGo.transform.GetChild(j).gameObject.SetActive(false);
            }
            bool anyButtonShown=false;
            Button btn=null;
            int[] functionArr = StringUtils.GetStringToInt(_currentSysNpcVo.function);
            // Counts the buttons still active after BtnChange; the count sets the height of the
            // next button and the background size.
            int visible = 0;
            
            for (int i = 0; i < functionArr.Length; i++)
            {
                SysGuideLimitVo sysGuideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)functionArr[i]);
                // A closed function is skipped without taking a slot, but its index i is still
                // used to name later buttons, so each name matches the button's position in
                // functionArr.
                if (!GameConfig.isFuncOpen(functionArr[i]))
                {
                    continue;
                }
                if (sysGuideLimitVo != null)
                {
                    // Child i is reused when it exists; otherwise the template is cloned. A clone
                    // is added at the end of the list, so onFunctionClick relies on the button's
                    // name and not on its sibling order.
                    if (i < _btnListGo.transform.childCount)
                    {
                        btn = _btnListGo.transform.GetChild(i).GetComponent<Button>();
                        btn.name = i.ToString();
                    }
                    else
                    {
                        
                        btn = NGUITools.AddChild(_btnListGo, _btnTemplate.gameObject).GetComponent<Button>();
                        btn.name = i.ToString();
                    }
                    btn.SetActive(true);
                    // Buttons stack upward 65 units apart: the first visible one is at y 0, the
                    // second at 65 and the third at 130.
                    btn.transform.localPosition = new Vector3(0f, 65 * visible, 0f);
                    btn.label.text = sysGuideLimitVo.name;
                    BtnChange(btn, sysGuideLimitVo);
                    btn.onClick = onFunctionClick;
                    // If BtnChange hid the button, it does not use up a slot, and the next button
                    // is placed at the same height.
                    if (btn.gameObject.activeSelf)
                    {
                        visible++;
                    }
                    anyButtonShown= anyButtonShown||btn.gameObject.activeInHierarchy;
                }
            }
            // The background grows with the visible count: three visible buttons give 40 + 65*3 =
            // 235. The background is hidden when no button is shown.
            _bg.SetDimensions(200, 40 + 65*visible);
            NGUITools.SetActive(_bg, anyButtonShown);

            // When the NPC has exactly one function and it is finishXuanShang or trial, its button
            // is clicked automatically after one second, but only if the dialog is still open.
            if (functionArr.Length == 1)
            {
                if (functionArr[0] == (int)FunctionOpenTypeEnum.finishXuanShang ||
                    functionArr[0] == (int)FunctionOpenTypeEnum.trial)
                {
                    vp_Timer.In(1, ()=> {
                        // btn holds the last button set in the loop; it stays null if the only
                        // function was closed or had no table entry.
                        if (btn != null && npcDialogView.IsOpened && npcDialogView.gameObject != null)
                        {
                            onFunctionClick(btn.gameObject);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Adjusts a button that ShowView has just set up, based on the function id; other ids keep
        /// the name from the table.
        /// </summary>
        private void BtnChange(Button btn,SysGuideLimitVo sysGuideLimitVo)
        {
            if (sysGuideLimitVo.ID == (int)FunctionOpenTypeEnum.female)
            {
                if (MeVo.instance.IsMarry)
                {
                    btn.label.text = LanguageManager.GetWord("NpcDialogView_100");
                }
            }
            else if (sysGuideLimitVo.ID == (int)FunctionOpenTypeEnum.citi)
            {
                // Remove before Add replaces any button already stored for the same server NPC id,
                // because Add alone throws on a duplicate key.
                guildRobberBtns.Remove(npcDialogView.ServerNpcId);
                guildRobberBtns.Add(npcDialogView.ServerNpcId, btn);
                UpdateRobberButtonInfo();
            }
            else if(sysGuideLimitVo.ID == (int)FunctionOpenTypeEnum.hulixinmogueti)
            {
                // The button is hidden when MeVo reports IsSingleDog, and ShowView then leaves it
                // out of the visible count.
                btn.SetActive(!MeVo.instance.IsSingleDog);
            }
            else if(sysGuideLimitVo.ID == (int)FunctionOpenTypeEnum.starMaze
                && Singleton<StarMazeMode>.Instance.TodayPass)
            {
                btn.label.text = LanguageManager.GetWord("NpcFunctionView_100");
            }
        }

        public void UpdateRobberButtonInfo()
        {
            // Does nothing unless the NPC dialog exists and is active, so an update that arrives
            // after the dialog closes leaves the stored label unchanged.
            if (npcDialogView == null || npcDialogView.gameObject == null || !npcDialogView.gameObject.activeInHierarchy)
            {
                return;
            }
            if (guildRobberBtns.ContainsKey(npcDialogView.ServerNpcId))
            {
                Button btn = guildRobberBtns[npcDialogView.ServerNpcId];
                btn.label.text = Singleton<GuildMode>.Instance.GetRobberStr(npcDialogView.ServerNpcId);
            }
        }

        private void onFunctionClick(GameObject go)
        {
            if (_currentSysNpcVo == null || _currentSysNpcVo.function.Length <= 2)
            {
                return;
            }
            // The clicked button's name is its index in functionArr, as set in ShowView.
            int i = int.Parse(go.name);
            int[] functionArr = StringUtils.GetStringToInt(_currentSysNpcVo.function);

            if (functionArr[i] == (int)FunctionOpenTypeEnum.citi)
            {
                Singleton<MapMode>.Instance.changeScene(97100, true, 0, 0, npcDialogView.ServerNpcId);
            }
            else if (functionArr[i] == (int)FunctionOpenTypeEnum.gmqianleibaiwu)
            {
                Singleton<MapMode>.Instance.changeScene(19001, true);
            }
            else if (functionArr[i] == (int)FunctionOpenTypeEnum.toboss)
            {
                Singleton<GuildMode>.Instance.FightGuildRobberForTeam(npcDialogView.ServerNpcId);
            }
            else if (functionArr[i] == (int)FunctionOpenTypeEnum.finishXuanShang || functionArr[i] == (int)FunctionOpenTypeEnum.finishShiMen)
            {
                //优先查看是否有正在进行环任务NPCID
                List<TaskVo> tasks = Singleton<TaskModel>.Instance.GetDoingTaskTZNPC();
                // Only the first in-progress task whose npcMid resolves to this NPC is passed to
                // the guide. If none matches, nothing opens, but the dialog still closes below.
                foreach (TaskVo taskVo in tasks)
                {
                    SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                    if (npc.npcId == _currentNpcId)
                    {
                        UIGuideConst.openByUIGuideID2(functionArr[i], taskVo);
                        break;
                    }
                }
            }
            else if (functionArr[i] == (int)FunctionOpenTypeEnum.songyideng)
            {
                // The submit is sent only while a convoy is running; otherwise a message is shown.
                if (Singleton<ConvoyMode>.Instance.IsConvoying)
                {
                    Singleton<ConvoyControl>.Instance.SubMit();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("NpcFunctionView_200"));
                }
            }
            else if (functionArr[i] == (int)FunctionOpenTypeEnum.starMaze
                && Singleton<StarMazeMode>.Instance.TodayPass)
            {
                // If the maze has already been passed today, the button requests a sweep;
                // otherwise starMaze goes to the generic guide open below.
                Singleton<StarMazeControl>.Instance.RequestSaoDang();
            }
            else
            {
                // Every other id is opened through the generic guide lookup using its function id.
                UIGuideConst.openByUIGuideID2(functionArr[i]);
            }

            // Every branch ends by closing the NPC dialog, including one where no task matched or
            // the convoy submit was refused.
            npcDialogView.CloseView();
        }
	}
}
