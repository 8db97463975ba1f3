/*
 * Builds coloured text markup and Color values by item quality or rank. Strings are wrapped
 * between a colour tag and the closing [-] tag; ColorStrings and colors list the seven quality
 * colours in the same order, and most helpers clamp or check the quality before indexing them.
 */
using System;
using com.game.consts;
using com.game.data;
using UnityEngine;

namespace com.game.utils
{
    public static class ColorUtils
    {
        //装备和文字变化颜色 1,白 2,绿 3,蓝 4,紫 5,橙 6,红,7.粉色

        /// <summary>Text colours: red (short of something) and the brown of plain text.</summary>
        public const string RED = "[ff0000]", BLOWN = "[8f602f]";
        /// <summary>
        /// Entry n-1 is the tag for quality n, 1 to 7.
        /// </summary>
        public static string[] ColorStrings = new string[] { "[FFFFFF]", "[279800]", "[1094e9]", "[da08f3]", "[ff7000]", "[ff0000]" ,"[ff6799]"};
        public static Color[] colors = new Color[] { ColorConst.WHITE_COLOR, ColorConst.GREEN_COLOR, ColorConst.BLUE_COLOR, ColorConst.PURPLE_COLOR, ColorConst.ORANGE_COLOR, ColorConst.RED_COLOR,ColorConst.PINK_COLOR };

        public static string GetGoodsColorName(SysItemVo vo)
        {
            return GetEquipColor(vo.color, vo.name);
        }

        public static string GetEquipColor(int type, string text)
        {
            // The quality is clamped to 1..7 before indexing, e.g. 0 becomes 1 (first tag) and 9
            // becomes 7 (last tag).
            type = Mathf.Min(ColorStrings.Length, type); //最大值
            type = Mathf.Max(1, type); //最小值
            return GetColorText(ColorStrings[type - 1], text); 
        }

        public static string GetColorText(string color, string text)
        {
            return color + text + "[-]";
        }

        public static string GetRoleRebornColorText(byte reborn)
        {
            // The reborn count picks entry (reborn + 1) / 2 with integer division, e.g. reborn 3
            // picks index 2, the third tag; the number itself is written before a localized word.
            return GetColorText(ColorStrings[(reborn + 1)/2],reborn + LanguageManager.GetWord("ColorUtils_800"));
        }

        public static Color GetColor(int r, int g, int b)
        {
            return new Color(r / 255f, g / 255f, b / 255f);
        }

        public static void SetEqNameColor(UILabel eqname, int rank)
        {
            // Only ranks 1 to 6 pick colors[rank - 1]; any other rank gets the first colour.
            if (rank < 1 || rank >= colors.Length)
            {
                eqname.color = colors[0];
            }
            else
            {
                eqname.color = colors[rank - 1];
            }
        }

        public static string GetColorLanguage(int color)
        {
            // 0 and 1 share the same word, and GetEquipColor clamps 0 to quality 1; any value
            // above 7 gets the quality 6 word with the last colour.
            switch (color)
            {
                case 0:
                case 1:
                    return GetEquipColor(color,LanguageManager.GetWord("ColorUtils_100"));
                case 2:
                    return GetEquipColor(color,LanguageManager.GetWord("ColorUtils_200"));
                case 3:
                    return GetEquipColor(color,LanguageManager.GetWord("ColorUtils_300"));
                case 4:
                    return GetEquipColor(color,LanguageManager.GetWord("ColorUtils_400"));
                case 5:
                    return GetEquipColor(color,LanguageManager.GetWord("ColorUtils_500"));
                case 6:
                    return GetEquipColor(color,LanguageManager.GetWord("ColorUtils_600"));
                case 7:
                    return GetEquipColor(color, LanguageManager.GetWord("ColorUtils_700"));
                default:
                    return GetEquipColor(color,LanguageManager.GetWord("ColorUtils_600"));
            }
        }

        public static string BuildRankColorContent(string content, int rank)
        {
            // Ranks 1 to 3 use the tags of ColorStrings entries 5, 4 and 3; any other rank is left
            // to ColorConst.Color2Text.
            switch (rank)
            {
                case 1:
                    content = String.Format("[ff7000]{0}[-]", content);
                    break;
                case 2:
                    content = String.Format("[da08f3]{0}[-]", content);
                    break;
                case 3:
                    content = String.Format("[1094e9]{0}[-]", content);
                    break;
                default:
                    content = ColorConst.Color2Text(content);
                    break;
            }

            return content;
        }

        /// <summary>
        /// An extension method: the title gets the same tag as BLOWN and the subtitle a second tag,
        /// each closed with [-].
        /// </summary>
        public static String SetTextColor(this String title, String subtitle) //第二个是副标题 
        {
            return String.Format("[8f602f]{0}[-]", title) + String.Format("[4e321e]{0}[-]", subtitle);
        }
    }
}
