/*
 * Holds the game's colours as Color values built by ColorUtils.GetColor, and text helpers that
 * wrap a string in the matching NGUI hex code through ColorUtils.GetColorText. Each helper's code
 * is the hex of one of the fields. For example, GREEN_COLOR is (0x27, 0x98, 0) and GreenText uses
 * [279800].
 */
using UnityEngine;
using com.game.utils;

namespace com.game.consts
{
    /// <summary>
    /// The game's colours: quality colours (the order of ColorUtils.ColorStrings), the two text
    /// browns of ColorUtils.SetTextColor (Color2 titles, Color1 values), and the NGUI colour codes
    /// that wrap a text in them.
    /// </summary>
    public static class ColorConst
    {
        /// <summary>
        /// The arguments are red, green and blue as values from 0 to 255, matching the order of the
        /// hex codes below.
        /// </summary>
        public static readonly Color WHITE_COLOR = ColorUtils.GetColor(255, 255, 255);
        public static readonly Color GREEN_COLOR = ColorUtils.GetColor(0x27, 0x98, 0);
        public static readonly Color BLUE_COLOR = ColorUtils.GetColor(0x10, 0x94, 0xe9);
        public static readonly Color PURPLE_COLOR = ColorUtils.GetColor(0xda, 0x08, 0xf3);
        public static readonly Color ORANGE_COLOR = ColorUtils.GetColor(0xff, 0x70, 0);
        public static readonly Color RED_COLOR = ColorUtils.GetColor(0xff, 0, 0);
        public static readonly Color PINK_COLOR = ColorUtils.GetColor(0xff, 0x67, 0x99);
        public static readonly Color GREEN_HIGH_COLOR = ColorUtils.GetColor(0, 0xff, 0);
        public static readonly Color BLUE_COLOR2 = ColorUtils.GetColor(0, 0xc0, 0xff);
        public static readonly Color YELLOW_COLOR = ColorUtils.GetColor(0xff, 0xea, 0);
        public static readonly Color GRAY_COLOR = ColorUtils.GetColor(0x80, 0x80, 0x80);
        public static readonly Color BLACK_COLOR = ColorUtils.GetColor(0, 0, 0);
        /// <summary>
        /// These aliases copy the value of the colour they name; being readonly, they always stay
        /// equal to it.
        /// </summary>
        public static readonly Color red = RED_COLOR;
        public static readonly Color Color1_color = ColorUtils.GetColor(0x4e, 0x32, 0x1e);
        public static readonly Color Color2_color = ColorUtils.GetColor(0x8f, 0x60, 0x2f);
        public static readonly Color Color3_color = GRAY_COLOR;
        public static readonly Color OtherJobEquipmentMask = ColorUtils.GetColor(0xff, 0x50, 0x50);
        public static readonly Color Blood = RED_COLOR;
        public static readonly Color FIGHT_SHENGMING = GREEN_HIGH_COLOR;
        public static readonly Color FIGHT_FALI = BLUE_COLOR2;
        public static readonly Color FIGHT_BAOJI = ORANGE_COLOR;
        public static readonly Color FIGHT_JINGBI = YELLOW_COLOR;
        /// <summary>
        /// {0} is drawn in the Color2 brown, {1} in the Color1 brown, and [-] ends each colour.
        /// string.Format(Attr_Format, "Atk ", 50) gives "[8f602f]Atk [-][4e321e]50[-]".
        /// </summary>
        public const string Attr_Format = "[8f602f]{0}[-][4e321e]{1}[-]";

        /// <summary>
        /// Only Color1Text and Color2Text are extension methods, so "x".Color1Text() works while
        /// the other helpers need a plain call.
        /// </summary>
        public static string Color1Text(this string text) { return ColorUtils.GetColorText("[4e321e]", text); }
        public static string Color2Text(this string text) { return ColorUtils.GetColorText("[8f602f]", text); }
        public static string GreenText(string text) { return ColorUtils.GetColorText("[279800]", text); }
        public static string GreenHighText(string text) { return ColorUtils.GetColorText("[00ff00]", text); }
        public static string RedText(string text) { return ColorUtils.GetColorText("[ff0000]", text); }
        public static string PurpleText(string text) { return ColorUtils.GetColorText("[da08f3]", text); }
        public static string OrangeText(string text) { return ColorUtils.GetColorText("[ff7000]", text); }
        /// <summary>
        /// GoldText uses ffea00, the same code as YELLOW_COLOR.
        /// </summary>
        public static string GoldText(string text) { return ColorUtils.GetColorText("[ffea00]", text); }
    }
}
