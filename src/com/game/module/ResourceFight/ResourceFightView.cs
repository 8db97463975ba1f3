/*
 * Drives a resource draw panel: it fills the reward slots and up to four trap models from
 * ResourceFightMode.InfoVo, and the draw button asks ResourceFightControl for a draw. When the
 * mode raises code 1 with the server's rewards, draw finds the slot that matches the first reward
 * and starts a 0.05 s vp_Timer that moves a highlight frame round the slots. The frame runs at
 * full speed for more than 50 ticks, unless the button is pressed again, then slows from a point
 * eight slots before the target and stops on it. endEffect runs at the end of the spin or when the
 * view closes; it reports DrawOver and shows the rewards in the new-items alert. Code 0 from the
 * mode rebuilds the slots, models and hint.
 */
using Assets.Scripts.com.game.module.Tips;
using com.game.consts;
using Com.Game.Module.Tips;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using com.game.data;
using com.game.Public.Rules;
using com.game.manager;
using com.game.module.Experience;
using com.game.utils;
using com.game.autoroad;

using com.u3d.bases.display.character;
using PCustomDataType;

namespace com.game.module.ResourceFight
{
   class ResourceFightView : BaseView<ResourceFightView>
    {

        private Transform tfFrame;
        private Transform tfItems;
        private Button btnDraw;
        private List<ItemContainer> listItems = new List<ItemContainer>();
        private bool isDrawing;
        private UILabel labelItemCount;
        /// <summary>
        /// times is compared with &gt;, so the slowdown point is checked from tick 51 at the
        /// earliest.
        /// </summary>
        private const byte COUNT = 50;//最少移动次数
        /// <summary>
        /// This value is used three ways: it is the number of slowed moves needed before the spin
        /// may end, the distance of the slowdown slot before the target, and the numerator of
        /// intervalSlow.
        /// </summary>
        private const byte COUNT_SLOW = 8; //最后转的圈数
        private const float DEFAULT_SLOW_PARAM = 8;
        /// <summary>
        /// Amount added to slow after each slowed move. drawSlow sets it to COUNT_SLOW / len, for
        /// example 8 / 16 = 0.5 with 12 slots.
        /// </summary>
        private float intervalSlow;
        /// <summary>
        /// Ticks to hold the frame before each slowed move. A move happens once timeSlowSkip is no
        /// longer below it, so 0.5 waits one tick and 1.5 waits two.
        /// </summary>
        private float slow;
        private List<PKeyValue> list;//掉落物品信息列表
        private byte indexTarget;//最终落点
        /// <summary>
        /// Slot at which the timer switches to slowing. draw sets it COUNT_SLOW slots before
        /// indexTarget, wrapping round the slot count.
        /// </summary>
        private byte indexSlow;
        /// <summary>
        /// Counts every timer tick, held ticks included.
        /// </summary>
        private byte times; //框框移动次数
        /// <summary>
        /// Current slot of the frame. draw does not reset it, so each spin starts where the
        /// previous one stopped.
        /// </summary>
        private byte index;
        private bool isBeginSlow;
        /// <summary>
        /// Ticks held so far before the next slowed move.
        /// </summary>
        private byte timeSlowSkip;//是否跳过
        /// <summary>
        /// Slowed moves made so far.
        /// </summary>
        private byte timeSlow;
        private bool isEnd;//结束标志

        /// <summary>
        /// Map id lists per trap slot, in needResource order. The Go button routes to
        /// listMapIds[0][0].
        /// </summary>
        private List<List<uint>> listMapIds = new List<List<uint>>();
        /// <summary>
        /// These arrays have four fixed slots, so updateResource expects at most four needResource
        /// entries.
        /// </summary>
        private uint[] trapIds = new uint[4];
        private Transform[] models = new Transform[4];
        private UILabel[] names = new UILabel[4];

        private List<TrapDisplay> listTrap=new List<TrapDisplay>();
        /// <summary>
        /// Materials and original shaders per trap id, cached by trapLoadCallBack. Greying a model
        /// swaps its material's shader.
        /// </summary>
        private Dictionary<uint, Shader> dicShader = new Dictionary<uint, Shader>();
        private Dictionary<uint, Material> dicMaterial = new Dictionary<uint, Material>(); 

        public override string url
        {
            get { return "UI/ResourceFight/ResourceFightView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true;}
        }

        public override int panelID
        {
            get { return 171; }
        }
        protected override void Init()
        {
           
            // Slot children under items are named 0 to n-1. Each gets an ItemContainer, so the
            // order of listItems follows the child names.
            tfItems = FindInChild<Transform>("items");
            int count = FindChild("items").transform.childCount;
            for (int i = 0; i < count; i++)
            {
                ItemContainer item = FindChild("items/" + i).AddMissingComponent<ItemContainer>();
                item.initContainer();
                listItems.Add(item);
            }
            // When the rob is open, auto-routes to the first map of the first needed resource and
            // closes every view. This needs listMapIds already filled by updateResource.
            FindInChild<Button>("btnGo").onClick = (GameObject o) =>
            {
                if (!Singleton<ResourceFightMode>.Instance.IsResoureRobOpen)
                {
                    MessageManager.Show(LanguageManager.GetWord("ResourceFightView_100"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    AutoRoad.intance.moveTo(new RunPathVo(listMapIds[0][0]), null,false,false);
                    ViewManager.CloseAllView(false);
                }
            };

            for (int i = 0; i < trapIds.Length; i++)
            {
                // Model slots are found as model0 to model3, each with a name label child.
                models[i] = FindInChild<Transform>("model"+i);
                names[i] = models[i].Find("name").GetComponent<UILabel>();
            }

            tfFrame = FindInChild<Transform>("frame");
            // The frame stays hidden until draw finds a target slot.
            tfFrame.gameObject.SetActive(false);      
            btnDraw = FindInChild<Button>("btnDraw");
            btnDraw.onClick = onDraw;
            labelItemCount = FindInChild<UILabel>("itemCount");
            FindInChild<Button>("btnClose").onClick = (GameObject o) =>
            {
                CloseView();
            };
            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(this.panelID);
            };
        }

        public override void RegisterUpdateHandler()
        {
            // The same delegates are removed in CancelUpdateHandler.
            Singleton<ResourceFightMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceFightMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<ResourceFightMode>.Instance)
            {
                // Code 1 carries the drawn rewards. It starts the spin, then for a resource draw
                // refreshes the model labels and greys spent resources, then refreshes the count
                // hint.
                if (code == 1)
                {
                    draw(param as List<PKeyValue>);
                    if (Singleton<ResourceFightMode>.Instance.drawType == ResourceFightMode.DrawType.Resource)
                    {
                        setCollectModelShaderGrey();
                    }
                    setItemCountTip();
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ResourceFightMode>.Instance)
            {
                if (code == 0)
                {
                    updateInfo();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo();
        }

        private void showTextTips(UIWidgetContainer wc,int index)
        {
            // The tip text is the trap name, a fixed phrase, each map name followed by a space,
            // and a closing phrase. It is attached to the model's widget container.
            uint trapId=trapIds[index];
            List<uint> listMapId =listMapIds[index];

            SysTrapVo trapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(trapId);
            string mapNames="";
            foreach (uint mapId in listMapId)
            {
                SysMapVo mapVo=BaseDataMgr.instance.GetMapVo(mapId);
                mapNames += mapVo.name+" ";
            }
            string tipText = trapVo.name + LanguageManager.GetWord("ResourceFightView_200") + mapNames + LanguageManager.GetWord("ResourceFightView_300");
            Singleton<TipsManager>.Instance.registTextTips(wc,tipText, Com.Game.Module.Tips.PopupRule.A_AutoRule);
        }

        private void onShowTips(GameObject go, bool state)
        {
            // Both states only close the text tip view.
            if (state == true)
            {
                Singleton<TextTipsView>.Instance.CloseView();
            }
            else
            {
                Singleton<TextTipsView>.Instance.CloseView();
            }
        }

        private void onDraw(GameObject go)
        {
            // A second press while spinning starts the slowdown instead of drawing again.
            if (isDrawing)
            {
                drawSlow();
            }
            else if (MeVo.instance.vip >= 6)
            {
                if(Singleton<ResourceFightMode>.Instance.HasAllItem())
                {
                    Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id,ResourceFightMode.DrawType.Resource);
                }
                else
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("ResourceFightView_400"), "RESOURCE_FIGHT", delegate()
                        {
                            Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id,ResourceFightMode.DrawType.Money);
                        });
                }
            }
            else if (Singleton<ResourceFightMode>.Instance.HasCount())
            {
                if (Singleton<ResourceFightMode>.Instance.HasAllItem())
                {
                    Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id, ResourceFightMode.DrawType.Resource);
                }
                else
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ResourceFightView_500"));
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ResourceFightView_600"), MessageManager.ShowType.NORMAL);
            }
        }

        private void updateInfo()
        {
            PResourceRob info = Singleton<ResourceFightMode>.Instance.InfoVo;
            updateReward(info.reward);
            updateResource(info.needResource);
            setItemCountTip();
        }

        private void setItemCountTip()
        {
            if (Singleton<ResourceFightMode>.Instance.HasCount())
            {
                labelItemCount.text = LanguageManager.GetWord("ResourceFightView_700");
            }
            else
            {
                labelItemCount.text = LanguageManager.GetWord("ResourceFightView_800");
            }
        }

        private void updateResource(List<PResourceRobItem> resourceNeed)
        {
            // Old displays and any obj child under each model slot are removed first, so repeated
            // updates do not stack models.
            foreach (TrapDisplay oldDisplay in listTrap)
            {
                oldDisplay.Dispose();
            }
            listTrap.Clear();
            listMapIds.Clear();
            for (int i = 0; i < models.Length; i++)
            {
                Transform oldObj = models[i].Find("obj");
                if (oldObj != null)
                {
                    GameObject.Destroy(oldObj.gameObject);
                }
            }
            for (int i = 0; i < resourceNeed.Count; i++)
            {
                PResourceRobItem item = resourceNeed[i];
                listMapIds.Add(item.list);

                trapIds[i]= item.id;
                // The trap is built without a control script. The load callback later places it,
                // greys it and caches its material.
                TrapVo trap = new TrapVo();
                trap.TrapId = item.id;
                trap.NeedControlScript = false;
                trap.Type = 501;
                trap.ClothUrl = "Model/Monster/" + trap.SysTrapVo.res + "/Model/BIP.assetbundle";
                trap.Mapping = "Model/Monster/" + trap.SysTrapVo.res + "/FBX/Materials/" + trap.SysTrapVo.print + ".assetbundle";
                trap.ModelLoadCallBack = trapLoadCallBack;
                TrapDisplay display = new TrapDisplay();
                // The holder is named obj so the next updateResource finds and destroys it. The
                // offset and scale size the model for the UI.
                GameObject modelHolder = NGUITools.AddChild(models[i].gameObject);
                modelHolder.transform.localPosition = new Vector3(0, -50, 0);
                modelHolder.transform.localScale=new Vector3(80,80,80);
                modelHolder.name = "obj";
                display.GoBase.transform.parent = modelHolder.transform;
                display.SetVo(trap);
                listTrap.Add(display);

                showTextTips(models[i].GetComponent<UIWidgetContainer>(), i);
                names[i].text = trap.SysTrapVo.name+":"+item.num;
            }
        }

        private void trapLoadCallBack(BaseDisplay trapDisplay)
        {
            // Runs when a trap model has loaded. It resets the position, sets the Mode layer and
            // disables the cloth's BoxCollider. It caches the skinned mesh material and its shader
            // under the trap id, and greys the model when the needed num is zero or less.
            trapDisplay.GoBase.transform.localPosition = Vector3.zero;
            NGUITools.SetLayer(trapDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            trapDisplay.GoCloth.GetComponent<BoxCollider>().enabled = false;
            uint trapId = (trapDisplay.GetVo() as TrapVo).TrapId;
            dicMaterial[trapId] = trapDisplay.GoCloth.transform.GetComponentInChildren<SkinnedMeshRenderer>().material;
            dicShader[trapId] = dicMaterial[trapId].shader;
            // The Find result is dereferenced, so the trap id must be present in
            // InfoVo.needResource.
            PResourceRobItem resourceRobItem =
                Singleton<ResourceFightMode>.Instance.InfoVo.needResource.Find(e => e.id == trapId);
            if (resourceRobItem.num <= 0)
            {
                dicMaterial[trapId].shader = NGUITools.grayShader;
            }
        }

        private void setCollectModelShaderGrey()
        {
            // Entries are matched to name labels by index, so their order must match the slots
            // built by updateResource. dicMaterial is indexed directly, so each trap's model must
            // already have loaded.
            List<PResourceRobItem> listRes = Singleton<ResourceFightMode>.Instance.InfoVo.needResource;
            for (int i = 0; i < listRes.Count; i++)
            {
                PResourceRobItem item = listRes[i];
                names[i].text = BaseDataMgr.instance.GetDataById<SysTrapVo>(item.id).name+":"+item.num;
                if (item.num <= 0)
                {
                    dicMaterial[item.id].shader = NGUITools.grayShader;
                }
            }
        }

        private void updateReward(List<PKeyValue> rewards)
        {
            // rewards needs at least as many entries as listItems; entry i goes to slot i.
            for (int i = listItems.Count - 1; i >= 0; i--)
            {
                listItems[i].setGoods(rewards[i].key);
                listItems[i].setItemCount(rewards[i].val);
                listItems[i].updateGoodsSprite();
            }
        }

        public override void Clear()
        {
            // listItems is only filled in Init.
            listItems.Clear();
            foreach (TrapDisplay display in listTrap)
            {
                display.Dispose();
            }
            listTrap.Clear();
            dicMaterial.Clear();
            dicShader.Clear();
            listMapIds.Clear();
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing mid-spin ends it at once, so DrawOver is still sent and pending rewards are
            // still shown.
            endEffect();
        }

        private void draw(List<PKeyValue> drawRewards)
        {
            // list is kept even when empty or when no slot matches; endEffect uses it and then
            // clears it.
            this.list = drawRewards;
            if (drawRewards.Count <= 0)
                return;
            setDrawing(true);
            // Only the first reward chooses the target: the slot whose goods id and count both
            // match it.
            PKeyValue targetReward = drawRewards[0];
            bool result = false;//true：抽到服务器给的这个
            for (int i = 0; i < listItems.Count; i++)
            {
                ItemContainer item = listItems[i];
                if (item.GoodsId == targetReward.key && item.itemCount() == targetReward.val)
                {
                    indexTarget = (byte) i;
                    times = 0;
                    timeSlowSkip = 0;
                    timeSlow = 0;
                    isBeginSlow = false;
                    isEnd = false;

                    if (indexTarget > COUNT_SLOW)
                    {
                            indexSlow = (byte)(indexTarget - COUNT_SLOW);
                    }
                    else
                    {
                        // Adds whole laps before subtracting so the result does not go below zero.
                        // With 12 slots and target 3, ceil(8/12) = 1 and (12 * 1 + 3 - 8) % 12 =
                        // 7.
                        double count = System.Math.Ceiling(COUNT_SLOW/(double)listItems.Count);
                        indexSlow = (byte)(((uint)(listItems.Count * count) + indexTarget - COUNT_SLOW) % listItems.Count);
                    }

                    result = true;
                    break;
                }
            }
            // If no slot matches, no frame or timer starts, and isDrawing stays true until
            // endEffect runs.
            if (result)
            {
                tfFrame.gameObject.SetActive(true);
                // Ticks every 0.05 s with a huge repeat count; endEffect cancels the timer by
                // name.
                vp_Timer.In(0.05f, resourceFightDrawEffect, 1000000000);
            }
        }

        private void resourceFightDrawEffect()
        {
            // The tick after the frame reaches the target ends the spin, so the frame rests one
            // tick on the target.
            if (isEnd)
            {
                endEffect();
                return;
            }
            //框框移动步数
            times++;
            // While slowing, the frame holds until timeSlowSkip reaches slow. Because slow grows
            // after every move, each hold is longer than the last.
            if (isBeginSlow)
            {
                if (timeSlowSkip < slow)
                {
                    timeSlowSkip++;
                    return;
                }
                else
                {
                    timeSlow++;
                }
            }
            index++;
            index = (byte)(index % (listItems.Count));

            // Landing on indexSlow after more than COUNT ticks starts the slowdown. The spin ends
            // on indexTarget only after at least COUNT_SLOW slowed moves. From indexSlow that is
            // exactly the eighth move; after a manual slowdown it may take extra laps.
            if (times > COUNT || isBeginSlow)
            {
                if (index == indexSlow && !isBeginSlow)
                {
                    drawSlow();
                }
                if (isBeginSlow)//减速阶段
                {
                    if (index == indexTarget && timeSlow >= COUNT_SLOW)//达到结束条件,COUNT_SLOW 为结束圈数
                    {
                        isEnd = true;
                    }
                    else
                    {
                        timeSlowSkip = 0;
                        slow += intervalSlow;
                    }
                }
            }
            // Slot positions are local to items, so the items offset is added to place the frame.
            tfFrame.localPosition = listItems[index].transform.localPosition + tfItems.localPosition;
        }

        private void endEffect()
        {
            // DrawOver is sent even when there is no pending list. list is set to null so the
            // rewards are shown only once.
            Singleton<ResourceFightControl>.Instance.DrawOver();
            setDrawing(false);
            vp_Timer.CancelAll("resourceFightDrawEffect");
            if (list != null)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(list);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                list = null;
            }
        }

        private void setDrawing(bool value)
        {
            isDrawing = value;
            btnDraw.label.text = value ? LanguageManager.GetWord("ResourceFightView_900") : LanguageManager.GetWord("ResourceFightView_1000");
        }

        private void drawSlow()
        {
            if (isBeginSlow)
            {
                return;
            }
            isBeginSlow = true;

            // This local indexSlow does not change the field of the same name that the timer
            // checks. len works out to (COUNT_SLOW mod slot count) + COUNT_SLOW, which is 16 for 9
            // or more slots and gives intervalSlow 0.5.
            int indexSlow = index + COUNT_SLOW;
            indexSlow %= listItems.Count;
            int len = (indexSlow + listItems.Count - index) % listItems.Count + COUNT_SLOW;
            intervalSlow = COUNT_SLOW / (float)len;
            slow = intervalSlow;
        }

    }
}
