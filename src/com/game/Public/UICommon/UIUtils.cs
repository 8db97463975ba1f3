/*
 * Static helpers for NGUI screens. They page item groups with matching page markers by cloning the
 * template children named "1", and format second counts as clock text on labels. They also turn
 * world positions into UI coordinates and map levels, qualities and ranks to sprite names or NGUI
 * color-markup format strings. No state is shared between calls. UpdateItemAndPoint depends on
 * CloneObj and on children named "N" with items at "N/Items/M".
 */
using System;
using com.game.consts;
using com.game.manager;
using UnityEngine;

namespace com.game.Public.UICommon
{
	/// <summary>
	/// 常用UI类.
	/// </summary>
	public class UIUtils
	{
		/// <summary>
		/// Sprite names, in background and highlight pairs for each button style.
		/// </summary>
		public const string SmallBlueButtonBackground = "anniul";
		public const string SmallBlueButtonHighlight = "anniul1";

		public const string SmallYellowButtonBackground = "anniuh1";
		public const string SmallYellowButtonHighlight = "anniuh";

		public const string SmallGreenButtonBackground = "ann1";
		public const string SmallGreenButtonHighlight = "ann11";

		public const string SmallGrayButtonBackground = "anniuhui1";
		public const string SmallGrayButtonHighlight = "anniuhui2";

		public const string BigBlueButtonBackground = "";
		public const string BigBlueButtonHighlight = "";

		public const string BigYellowButtonBackground = "danh1";
		public const string BigYellowButtonHighlight = "danh";

		public const string BigGreenButtonBackground = "anniulv";
		public const string BigGrennButtonHighlight = "anniulv1";
	    
        /// <summary>
        /// 按钮，item和分页刷新使用
        /// </summary>
        /// <param name="itemNum">item数量</param>
        /// <param name="itemGroups">item游戏对象</param>
        /// <param name="fanye">分页游戏对象</param>
        /// <param name="itemNumPerGroup">每组item数量</param>
        public static void UpdateItemAndPoint(int itemNum, Transform itemGroups, Transform fanye, int itemNumPerGroup)
        {
            // Ceiling division, so a partial last group still counts. With 10 items and 4 per
            // group this gives 2 + 1 = 3 groups.
            int totalGroups = (itemNum / itemNumPerGroup) + ((itemNum % itemNumPerGroup > 0) ? 1 : 0);//总分组数

            // Groups are named "1", "2", … in order, so the child count is also the highest group
            // number.
            int currentGroups = itemGroups.childCount;//已有分组数量

            // Group "1" and page marker "1" are the templates every extra group and marker is
            // cloned from.
            Transform prefab = itemGroups.Find("1");
            Transform page = fanye.Find("1");

            //根据需求创建需要的分组
            while (currentGroups < totalGroups)
            {
                // Incrementing first makes the new clone's name the next unused number, which the
                // Find calls below rely on.
                currentGroups++;
                GameObject go = CloneObj(prefab);
                go.name = currentGroups.ToString();
                // A page marker is cloned alongside each group so both lists stay the same length.
                GameObject p = CloneObj(page);
                p.name = currentGroups.ToString();
            }

            //修改非需求分组显示隐藏属性
            for (int i = 1; i <= currentGroups; i++)
            {
                // Groups beyond the needed count are hidden, not destroyed, so later calls with
                // more items can reuse them.
                if (i <= totalGroups)
                {
                    itemGroups.Find(i.ToString()).gameObject.SetActive(true);
                    // Every item of a shown group is turned on here first. The loop below then
                    // hides only the unused slots of the last group.
                    for (int j = 1; j <= itemNumPerGroup; j++)
                    {
                        itemGroups.Find(i + "/Items/" + j).gameObject.SetActive(true);
                    }
                    fanye.Find(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    itemGroups.Find(i.ToString()).gameObject.SetActive(false);
                    fanye.Find(i.ToString()).gameObject.SetActive(false);
                }
            }

            Transform group = itemGroups.Find(totalGroups.ToString());
            // A remainder of 0 means the last group is full. With 10 items and 4 per group, items
            // 3 and 4 of group "3" are hidden; with 8 items none are.
            int remainItemNum = ((itemNum % itemNumPerGroup) > 0) ? itemNum % itemNumPerGroup : itemNumPerGroup;
            //修改item显示隐藏属性
            for (int i = remainItemNum + 1; i <= itemNumPerGroup; i++)
            {
                // This only hides items. Items of shown groups are made visible again above.
                group.Find("Items/" + i).gameObject.SetActive(false);
            }

            // Reposition lays out the shown groups again after their active states change, and
            // then the view is snapped back to the first page.
            itemGroups.GetComponent<UIGrid>().Reposition();
            itemGroups.GetComponent<UICenterOnChild>().CenterOn(itemGroups.Find("1"));

            // The markers are shifted left by half their total spread: with 3 groups and cellWidth
            // 40 the shift is 40. The current localPosition is the base, so each call shifts from
            // wherever the markers already are.
            fanye.localPosition = new Vector3(fanye.localPosition.x - (currentGroups - 1) * fanye.GetComponent<UIGrid>().cellWidth / 2, fanye.localPosition.y, 0);
            fanye.GetComponent<UIGrid>().Reposition();
            // Turning on the first marker's toggle matches the view, which was just centered on
            // group "1".
            fanye.Find("1").GetComponent<UIToggle>().value = true;

        }
        
        /// <summary>
        /// Copies source as a sibling under the same parent with the same local position, rotation and
        /// scale. The clone keeps Unity's "(Clone)" name until the caller renames it.
        /// </summary>
        public static GameObject CloneObj(Transform source)
        {
            GameObject clone = GameObject.Instantiate(source.gameObject, source.localPosition, source.localRotation) as GameObject;
            // Setting transform.parent keeps the world position, which changes the local values.
            // That is why position, rotation and scale are applied again afterwards.
            clone.transform.parent = source.parent;
            clone.transform.localPosition = source.localPosition;
            clone.transform.localRotation = source.localRotation;
            clone.transform.localScale = source.localScale;
            return clone;
        }

        /// <summary>
        /// Returns the index of child among go's direct children only, or -1 when either is null or
        /// child is not directly under go.
        /// </summary>
        public static int GetChildIndex(GameObject go, GameObject child)
        {
            if (child == null || go == null) return -1;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).Equals(child.transform))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 改变指定Label的Time显示xx:xx:xx
        /// </summary>
        public static void ShowTimeToHMS(int time, UILabel cd)
        {
            // Hours are not capped: 3725 gives h=1, then 125 gives m=2 and s=5, so the text is
            // "01:02:05".
            int h = time / 3600; time -= h * 3600;
            int m = time / 60; time -= m * 60;
            int s = time;

            cd.text = (h < 10 ? "0" : "") + h + ":"
                   + (m < 10 ? "0" : "") + m + ":"
                   + (s < 10 ? "0" : "") + s;
        }

        /// <summary>
        /// 改变指定Label的Time显示00:00
        /// </summary>
        public static void ShowTimeToMS(int time, UILabel cd)
        {
            // Minutes are not capped at 59: 3725 seconds shows "62:05".
            int m = time / 60; time -= m * 60;
            int s = time;

            cd.text = (m < 10 ? "0" : "") + m + ":" + (s < 10 ? "0" : "") + s;
        }

        /// <summary>
        /// 添加highlight tween 
        /// </summary>
        /// <param name="go">目标</param>
        public static void TogglePress(GameObject go, bool isPress)
        {
            // Does nothing when go has no UISprite child named "highlight".
            UISprite highlight = NGUITools.FindInChild<UISprite>(go, "highlight");

            if (highlight != null)
            {
                // Fades the highlight to fully opaque over 0.15s on press, and back to transparent
                // on release.
                TweenAlpha.Begin(highlight.gameObject, 0.15f, isPress ? 1 : 0);
            }
        }

        public static Vector3 ChangeScenePosToUIPos(Transform sceneTarget)
        {
            // The camera is chosen by the target's layer, not by the main camera.
            Camera cam = NGUITools.FindCameraForLayer(sceneTarget.gameObject.layer);
            Vector3 screenPos = cam.WorldToViewportPoint(sceneTarget.position);
            // The viewport runs 0..1, so subtracting 0.5 moves the origin to the screen center.
            // With a viewport x of 0.75 on an 800-pixel-wide screen, x becomes 200. z keeps the
            // depth from the camera.
            return new Vector3((screenPos.x  - 0.5f) * Screen.width, (screenPos.y  - 0.5f) * Screen.height, screenPos.z);
        }

        public static string GetVipString(int vip, bool isGray = false)
        {
            // The gray form takes priority over the level bands.
            if (isGray)
            {
                return string.Format("[7c7c7c]{0}[-]", "VIP" + vip);
            }

            // The bands are up to 4, 5–8, 9–12, 13–16 and exactly 17. Zero and negative levels
            // fall in the first band, and levels above 17 return an empty string.
            if (vip <= 4)
            {
                return string.Format("[279800]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 8)
            {
                return string.Format("[1094e9]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 12)
            {
                return string.Format("[da08f3]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 16)
            {
                return string.Format("[ff7000]{0}[-]", "VIP" + vip);
            }
            else if (vip <= 17)
            {
                return string.Format("[FED600]{0}[-]", "VIP" + vip);
            }

            return string.Empty;
        }

        public static string LableTextBold(string text)
        {
            return "[b]" + text + "[/b]";
        }

        public static string ElementName(int elem)
        {
            // Only 1 and 2 have a localized name; any other value returns an empty string.
            if (elem == 1)
            {
                return LanguageManager.GetWord("Common.AttPhy");
            }
            else if (elem == 2)
            {
                return LanguageManager.GetWord("Common.AttMag");
            }

            return string.Empty;
        }

        public static string GetAttTypeImageName(int id)
        {
            switch (id)
            {
                case 1:
                    return "chongwu_wg";
                case 2:
                    return "chongwu_fg";
            }

            // Any id other than 1 gets the same image as id 2.
            return "chongwu_fg";
        }

        /// <summary>
        /// 通过物品颜色得到框的图片名
        /// </summary>
        public static string getItemFrameNameByColor(int color)
        {
            switch (color)
            {
                case 1:
                    return "frame_item_W";
                case 2:
                    return "frame_item_G";
                case 3:
                    return "frame_item_B";
                case 4:
                    return "frame_item_P";
                case 5:
                    return "frame_item_O";
                case 6:
                    return "frame_item_R";
                case 7:
                    return "frame_item_Pink";
                default:
                    // Case 7 is already handled above, so this only catches 8 and higher. Zero and
                    // negative values fall through to the first frame name.
                    if (color >= 7)
                    {
                        return "frame_item_Pink";
                    }
                    break;
            }
            return "frame_item_W";
        }

        public static Color polishAttrColor(int star)
        {
            // The bands are 0–2, 3–5, 6–8 and 9–11, and 12 or more goes to the last color.
            // polishAttrColorFormat uses the same bands, so any change must be made to both.
            if (star <= 2)
            {
                return ColorConst.WHITE_COLOR;
            }
            else if (star <= 5)
            {
                return ColorConst.GREEN_COLOR;
            }
            else if (star <= 8)
            {
                return ColorConst.BLUE_COLOR;
            }
            else if (star <= 11)
            {
                return ColorConst.PURPLE_COLOR;
            }
            else
            {
                return ColorConst.ORANGE_COLOR;
            }
        }

        /// <summary>
        /// 返回极品颜色的格式化字符串
        /// </summary>
        public static string polishAttrColorFormat(int star)
        {
            string colorFormat = string.Empty;
            if (star <= 2)
            {
                // Each result is a format string: the caller fills {0} with the text, and [-]
                // closes the NGUI color tag.
                colorFormat = "[FFFFFF]{0}[-]";
            }
            else if (star <= 5)
            {
                colorFormat = "[279800]{0}[-]";
            }
            else if (star <= 8)
            {
                colorFormat = "[1094e9]{0}[-]";
            }
            else if (star <= 11)
            {
                colorFormat = "[da08f3]{0}[-]";
            }
            else
            {
                colorFormat = "[ff7000]{0}[-]";
            }

            return colorFormat;
        }

        /// <summary>
        /// 翅膀觉醒属性颜色
        /// </summary>
        public static string wingAwakenColorFormat(byte star)
        {
            string colorFormat = string.Empty;
            // star is a byte, so this branch catches exactly 0.
            if (star <= 0)
            {
                colorFormat = "[FFFFFF]{0}[-]";
            }
            else if (star <= 3)
            {
                colorFormat = "[279800]{0}[-]";
            }
            else if (star <= 6)
            {
                colorFormat = "[1094e9]{0}[-]";
            }
            else if (star <= 9)
            {
                colorFormat = "[da08f3]{0}[-]";
            }
            else
            {
                colorFormat = "[ff7000]{0}[-]";
            }

            return colorFormat;
        }

        /// <summary>
        /// 妖灵幻化属性颜色
        /// </summary>
        public static string ziZhiColorFormat(float num)
        {
            string colorFormat = string.Empty;
            // The bands are below 60, 60 up to and including 100, and above 100.
            if (num < 60)
            {
                colorFormat = "[1094e9]{0}[-]";
            }
            else if (num <= 100)
            {
                colorFormat = "[da08f3]{0}[-]";
            }
            else
            {
                colorFormat = "[ff7000]{0}[-]";
            }

            return colorFormat;
        }

        /// <summary>
        /// 获取段位的图片名
        /// </summary>
        public static string GetRankSpriteName(byte rank = 1)
        {
            // Ranks outside 1–3 return an empty string.
            switch (rank)
            {
                case 1:
                    return "icon_LVone";
                case 2:
                    return "icon_LVtwo";
                case 3:
                    return "icon_LVthree";
            }
            return string.Empty;
        }

        public static string GetVipSpriteName(int vip)
        {
            return "Vip_ch_" + vip;
        }

        public static void SetVipSprite(UISprite sprite, int vipLevel)
        {
            if (sprite == null)
            {
                return;
            }
            // Levels of 0 or below clear the sprite name instead of building a name such as
            // "Vip_ch_0".
            if (vipLevel > 0)
            {
                sprite.spriteName = GetVipSpriteName(vipLevel);
            }
            else
            {
                sprite.spriteName = string.Empty;
            }
        }
    }
}
