/*
 * Builds floating head text (hits, healing, misses, elements, drops) for actors and hands it to
 * pooled HeadInfoItem objects. The Show methods compute a start point above the target's collider.
 * They choose a color prefix from the item type, the sign of the value and whether the target is a
 * player or the local one. That prefix is put before every non-space character of the value. The
 * resulting HeadInfoItemVO is put in the static itemQueue, and Update drains it a few at a time.
 * Crit text bypasses the queue, and Clear empties it.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using System.Linq;
using UnityEngine;
using com.game.manager;
using Holoville.HOTween;
using System;
using com.u3d.bases.display;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game.module.map;
using com.game.module.effect;

namespace com.game.Public.Hud
{
    public class HeadInfoItemManager
    {
        public enum NumColor
        {
            Color_gray,
            Color_Green,
            Color_Red,
            Color_purple,
            Color_blue,
            Color_yellow
        }
        public static HeadInfoItemManager Instance = new HeadInfoItemManager();
        /// <summary>
        /// Upper limit of items shown per Update call; 5 queued items appear as 2, 2 and 1 over
        /// three calls.
        /// </summary>
        public const int frameShowNum = 2;


		public string GetColor(NumColor color)
		{
			// Indexes by the enum's ordinal, so ColorPrefix must stay in NumColor's declaration
			// order: Color_gray gives "1_" and Color_yellow gives "6_".
			return ColorPrefix[(int)color];
		}


        /// <summary>
        /// Static, so every caller shares one queue.
        /// </summary>
        public static Queue<HeadInfoItemVO> itemQueue = new Queue<HeadInfoItemVO>();

        public string[] ColorPrefix = { "1_", "2_", "3_", "4_", "5_", "6_" };

        public void ShowHeadInfo(string value, Color color, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime = 1.4f, int labelSize = 32)
        {

        }

        public void ShowHeadInfoByTarget(ActionDisplay target, HeadInfoItemType type, string val, int signBit=1,
                                            int dir=4, float totalShowTime=2f, float yRatio = 1, int labelSize = 32,bool isMe=false,bool split=false,long cutHp= 0,bool isCrit=false)
        {
            Vector3 startPosition = target.Controller.transform.position;
            // Adds a random offset of -0.2 to 0.2 collider heights; with yRatio 1 the text starts
            // 0.8 to 1.2 collider heights above the target, which scatters repeated numbers
            // vertically.
            startPosition.y += target.BoxCollider.size.y * (yRatio + UnityEngine.Random.Range(-0.2f, 0.2f));
            string prefix = GetColorPrefix(target, type, signBit, isMe);
            StringPlus colorText = ConvertToColorStr(val, prefix);
            // Crit text is given to a pooled item at once instead of waiting in itemQueue.
            if (isCrit)
            {
                //暴击立马显示无排队
                HeadInfoItem headInfo = HeadInfoItemPool.Instance.GetInfoItem();

                headInfo.SetValue(new HeadInfoItemVO(colorText, startPosition, dir, type, totalShowTime, labelSize,isCrit));
                return;
            }
            itemQueue.Enqueue(new HeadInfoItemVO(colorText, startPosition, dir, type, totalShowTime, labelSize,isCrit));
        }
        public void ShowElemHeadInfoByTarget(ActionDisplay target, PropertyConst elemType, string val, float totalShowTime = 2f, float yRatio = 1, bool isMe = false)
        {
            // The type prefix is "e_" followed by the element's integer value.
            ShowTextByTarget(target,HeadInfoItemType.Elem,"e_"+(int)elemType,val, totalShowTime,yRatio,isMe);
        }
        private void ShowTextByTarget(ActionDisplay target, HeadInfoItemType type,string prefix, string val, float totalShowTime = 2f, float yRatio = 1, bool isMe = false)
        {
            Vector3 startPosition = target.Controller.transform.position;
            // Unlike ShowHeadInfoByTarget, no random vertical offset is applied here.
            startPosition.y += target.BoxCollider.size.y * (yRatio);
            // signBit is fixed at -1, which only matters for Attr and HP; the other types ignore
            // it.
            string colorPrefix = GetColorPrefix(target, type, -1, isMe);
            StringPlus colorText = ConvertToColorStr(val, colorPrefix);
            // The type prefix goes before the colored digits with a fixed dir of 101 and label
            // size 32. For example, a Gold drop of "10" becomes "t_1" + "6_16_0".
            itemQueue.Enqueue(new HeadInfoItemVO(prefix + colorText, startPosition, 101, type, totalShowTime, 32));
        }

        /// <summary>
        /// 更新所有屏幕飘字状态
        /// </summary>
        public void Update()
        {
            if (itemQueue.Count == 0)
                return;
            int showNum = Math.Min(frameShowNum, itemQueue.Count);
            while (--showNum > -1)
            {
                HeadInfoItem headInfo = HeadInfoItemPool.Instance.GetInfoItem();
                headInfo.SetValue(itemQueue.Dequeue());
            }
        }

        public void ShowDropTextByTarget(ActionDisplay target, HeadInfoItemType type, string val, bool isMe = true)
        {
            string colorPrefix = string.Empty;
            // Types other than Gold and Exp get an empty type prefix.
            switch (type)
            {
                case HeadInfoItemType.Gold:
                    colorPrefix = "t_1";
                    break;
                case HeadInfoItemType.Exp:
                    colorPrefix = "t_2";
                    break;
            }
            ShowTextByTarget(target, type, colorPrefix, val, 1.5f, 1, isMe);
        }
            /// <summary>
            /// 拼接对应前缀的数值
            /// </summary>
            /// <param name="val"></param>
            /// <param name="colorPrefix"></param>
            /// <returns></returns>
            public StringPlus ConvertToColorStr(string val, string colorPrefix)
        {
            StringPlus colorText = (string.Empty);
            // Example: val "12 3" with prefix "3_" yields "3_13_23_3"; the space is dropped and an
            // empty val yields an empty result.
            for (int j = 0; j < val.Length; j++)
            {
                char c = val[j];
                if (c.Equals(' '))
                {
                    continue;
                }
                colorText += colorPrefix;
                colorText += c;
            }
            return colorText;
        }

        /// <summary>
        /// Unlisted types get an empty prefix, as does Attr with signBit 0. HP treats a signBit of
        /// 0 like a negative value.
        /// </summary>
        private string GetColorPrefix(ActionDisplay target, HeadInfoItemType type,int signBit, bool isMe=false)
        {
            bool isPlayer = target is PlayerDisplay;
            string colorPrefix = string.Empty;
            switch (type)
            {
                case HeadInfoItemType.Miss:
                    colorPrefix = GetColor(NumColor.Color_gray);
                    break;
                case HeadInfoItemType.Attr:
                    if (isPlayer)
                    {
                        if (signBit > 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_Green);
                        }
                        else if(signBit< 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_Red);
                        }
                    }
                    else
                    {
                        if (signBit > 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_purple);
                        }
                        else if (signBit < 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_gray);
                        }
                    }
                    break;
                case HeadInfoItemType.Crit:
                    // isMe is checked before isPlayer, so text for the local actor takes its own
                    // color even when it is also a player.
                    if (isMe)
                    {
                        colorPrefix = GetColor(NumColor.Color_yellow);
                    }
                    else if (isPlayer)
                    {
                        colorPrefix = GetColor(NumColor.Color_Red);
                    }
                    else
                    {
                        colorPrefix = GetColor(NumColor.Color_gray);
                    }
                    break;
                case HeadInfoItemType.HP:
                    if (isMe)
                    {
                        colorPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_gray);
                    }
                    else if (isPlayer)
                    {
                        colorPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_Red);
                    }
                    else
                    {
                        colorPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_gray);
                    }
                    break;
                case HeadInfoItemType.Elem:
                    if (isMe)
                    {
                        colorPrefix = GetColor(NumColor.Color_gray);
                    }
                    else if (isPlayer)
                    {
                        colorPrefix = GetColor(NumColor.Color_Red);
                    }
                    else
                    {
                        colorPrefix = GetColor(NumColor.Color_gray);
                    }
                    break;
                case HeadInfoItemType.Shield:
                    if (isPlayer)
                    {
                        colorPrefix = GetColor(NumColor.Color_Green);
                    }
                    else
                    {
                        colorPrefix = GetColor(NumColor.Color_purple);
                    }
                    break;
                case HeadInfoItemType.MP:
                    colorPrefix = GetColor(NumColor.Color_blue);
                    break;
                case HeadInfoItemType.Gold:
                    colorPrefix = GetColor(NumColor.Color_yellow);
                    break;
                case HeadInfoItemType.Exp:
                    colorPrefix = GetColor(NumColor.Color_Green);
                    break;
                case HeadInfoItemType.Thorns:
                    colorPrefix = GetColor(NumColor.Color_Green);
                    break;
            }
            return colorPrefix;
        }

        public void Clear()
        {
            itemQueue.Clear();
        }
    }
}
