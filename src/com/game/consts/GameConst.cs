using System.Collections.Generic;

namespace com.game.consts
{
    /// <summary>
    /// Build-wide switches. The publisher and regional editions are told apart by the publisher
    /// code (SDK_*) and the edition tests (Is*); this plain build is none of them, so every
    /// edition test answers false and no publisher code matches.
    /// </summary>
    public static class GameConst
    {
        public const string SDK_OFFICIAL_ENGLISH = "SDK_OFFICIAL_ENGLISH";
        public const string SDK_OFFICIAL_ENGLISH2 = "SDK_OFFICIAL_ENGLISH2";
        public const string SDK_OFFICIAL_ENGLISH3 = "SDK_OFFICIAL_ENGLISH3";
        public const string SDK_OFFICIAL_ENGLISH4 = "SDK_OFFICIAL_ENGLISH4";
        public const string SDK_OFFICIAL_ENGLISH5 = "SDK_OFFICIAL_ENGLISH5";
        public const string SDK_TCL_ENG = "SDK_TCL_ENG";
        public const string SDK_WELMERIA_ENG = "SDK_WELMERIA_ENG";
        public const string SDK_APUS_ENG = "SDK_APUS_ENG";
        public const string SDK_MIVITO_ENG = "SDK_MIVITO_ENG";
        public const string SDK_BAIDU_ENG = "SDK_BAIDU_ENG";
        public const string SDK_U8_HUASHENG = "SDK_U8_HUASHENG";

        /// <summary>Where the push settings are read and written; set from the settings file at start.</summary>
        public static string GET_PUSH_SETTING_URL;
        public static string SET_PUSH_SETTING_URL;

        public static bool IsIdPlayTw() { return false; }
        public static bool IsFantiVer() { return false; }
        public static bool IsBeimeiEn() { return false; }
        public static bool IsYingYongBao() { return false; }
        public static bool IsEnglishVer() { return false; }
        public static bool IsXinmaZh() { return false; }
        public static bool IsXinmaEn() { return false; }
        public static bool IsBrateZoTw() { return false; }
        public static bool IsEngMob() { return false; }
        public static bool IsQuickAndroid() { return false; }
        public static bool IsYueyu() { return false; }
        public static bool IsThai() { return false; }
        public static bool IsKr() { return false; }
        public static bool IsIappPay() { return false; }

        /// <summary>The object type the server is told for a display type: the same number.</summary>
        public static int GetObjType(int displayType)
        {
            return displayType;
        }

        /// <summary>The highest listed level that the level reaches; below them all, the lowest.</summary>
        public static int GetLevelFromList(int level, List<int> levels)
        {
            int found = int.MinValue, lowest = int.MaxValue;
            foreach (int l in levels)
            {
                if (l <= level && l > found) found = l;
                if (l < lowest) lowest = l;
            }
            return found != int.MinValue ? found : lowest;
        }
    }
}
