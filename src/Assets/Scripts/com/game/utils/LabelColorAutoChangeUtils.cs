/*
 * Cycles a set of registered UILabels through six preset colors on a repeating vp_Timer callback.
 * Each label's color is saved when it is added, so Remove and clear can put it back. Player name
 * labels are also kept by role id, which lets Update start or stop the cycling for that player
 * later. The first Add subscribes to MapMode's dataUpdated event, and clear resets the counter,
 * cancels the timer and unsubscribes, so the next Add sets everything up again.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.utils
{
    /// <summary>
    /// 颜色处理类[我为队长]
    /// 同时注册多个label颜色改变
    /// 由于颜色改变可能被其他颜色覆盖,因此需要观察这个类的改变,维护label列表
    /// </summary>
    internal class LabelColorAutoChangeUtils : Singleton<LabelColorAutoChangeUtils>
    {
        /// <summary>
        /// 颜色预设
        /// </summary>
        private readonly Color[] colors =
        {
            new Color(0f, 209/255f, 36/255f),
            new Color(16/255f, 148/255f, 233/255f),
            new Color(218/255f, 8/255f, 243/255f),
            new Color(1, 112/255f, 0),
            new Color(1, 0, 0),
            new Color(251/255f, 1, 80/255f),
        };
        
        /// <summary>
        /// 颜色改变计数器
        /// </summary>
        private uint index = 0;

        /// <summary>
        /// 改变原有label的值,记录初识值
        /// </summary>
        private Dictionary<UILabel, Color> dicRevert = new Dictionary<UILabel, Color>();

        /// <summary>
        /// 存储需要改变颜色的label
        /// </summary>
        private List<UILabel> list = new List<UILabel>();

        /// <summary>
        /// 玩家名字label的容器
        /// </summary>
        private Dictionary<ulong, UILabel> dicPlayerLabel = new Dictionary<ulong, UILabel>();

        /// <summary>
        /// Set by the first Add and reset by clear, so the dataUpdated handler is subscribed once
        /// per active period.
        /// </summary>
        private bool inited = false;

        public void Add(UILabel label)
        {
            if (label == null)
                return;

            if (!inited)
            {
                inited = true;
                init();
            }

            // A label already in the list is not added twice, but its saved color is still taken
            // again below.
            if (!list.Contains(label))
            {
                list.Add(label);
            }
            
            dicRevert[label] = label.color;

            // The callback is started only when vp_Timer reports no timer named colorChange, so
            // later Adds join the running cycle instead of starting another one.
            if (!vp_Timer.Contains("colorChange"))
            {
                vp_Timer.In(1, colorChange, 10000000);
            }
        }

        /// <summary>
        /// 统计玩家的名字颜色
        /// </summary>
        /// <param name="label">玩家名字label</param>
        /// <param name="roleId">玩家id</param>
        /// <param name="nameColorChange">是否改变</param>
        public void Add(UILabel label, ulong roleId,bool nameColorChange)
        {
            if (label == null)
                return;

            // The label is stored by role id even when nameColorChange is false, so Update can
            // switch cycling on for it later. A second label for the same id replaces the first.
            dicPlayerLabel[roleId] = label;
            
            //改变名字颜色
            if (nameColorChange)
            {
                Add(label);
            }
        }
        

        /// <summary>
        /// 清空
        /// </summary>
        public void clear()
        {
            // Colors are restored before the list is emptied, because revertColorAll finds the
            // labels to restore by walking that list.
            revertColorAll();
            list.Clear();
            vp_Timer.CancelAll("colorChange");
            index = 0;
            // Unsubscribing and resetting inited lets the next Add subscribe once again without a
            // doubled handler. dicPlayerLabel is left as it is.
            MapMode.Instance.dataUpdated -= DataUpdated;
            inited = false;
        }

        /// <summary>
        /// 重置标签颜色
        /// </summary>
        private void revertColorAll()
        {
            // Only labels that have a saved color are restored, and their saved entries are
            // dropped.
            for (int i = list.Count-1; i >= 0; i--)
            {
                UILabel label = list[i];
                if (dicRevert.ContainsKey(label))
                {
                    label.color = dicRevert[label];
                    dicRevert.Remove(label);
                }
            }
        }

        /// <summary>
        /// 删除label
        /// </summary>
        /// <param name="label"></param>
        public void Remove(UILabel label)
        {
            if (label == null)
                return;

            // One match is enough to remove, because Add never puts the same label in the list
            // twice.
            for (int i = list.Count-1; i >= 0; i--)
            {
                UILabel l = list[i];
                if (l == label)
                {
                    list.Remove(label);
                    break;
                }
            }
            if (dicRevert.ContainsKey(label))
            {
                label.color = dicRevert[label];
                dicRevert.Remove(label);
            }

            // Removing the last label stops the timer and unsubscribes through clear.
            if(list.Count == 0)
                clear();
        }

        /// <summary>
        /// 初始化,监听数据改变事件
        /// </summary>
        private void init()
        {
            MapMode.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 数据改变时触发事件处理
        /// </summary>
        /// <param name="sender">类型</param>
        /// <param name="code">操作码</param>
        private void DataUpdated(object sender, int code)
        {
            // Any other sender or code is ignored.
            if (sender == MapMode.Instance && code == 40000)
            {
                // Only the label whose text equals the local player's name keeps cycling. The
                // other labels leave the list without having their colors restored here.
                UILabel nameLabel = list.Find(o => o.text == MeVo.instance.Name);
                if (nameLabel != null)
                {
                    list.Clear();
                    list.Add(nameLabel);
                }
                else
                {
                    // If no label matches the player's name, every label is restored and the
                    // cycling stops.
                    clear();
                }
            }
        }
        

        /// <summary>
        /// 改变颜色
        /// </summary>
        private void colorChange()
        {
            foreach (var label in list)
            {
                // All labels get the same color on each tick. For example, index 7 gives 7 % 6 =
                // 1, the second preset.
                label.color = colors[index % colors.Length];
            }
            index++;
        }

        /// <summary>
        /// Turns cycling on or off for a player's stored name label. Role ids that were never added
        /// through Add(label, roleId, …) are ignored.
        /// </summary>
        internal void Update(ulong roleId,bool nameColorChange)
        {
            if (!dicPlayerLabel.ContainsKey(roleId))
                return;

            if (nameColorChange)
            {
                Add(dicPlayerLabel[roleId]);
            }
            else
            {
                Remove(dicPlayerLabel[roleId]);
            }
        }
    }
}
