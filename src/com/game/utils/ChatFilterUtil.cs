/*
 * Flags chat text as advertising by comparing its characters with a localized sample string of
 * advertising characters. isAdvertisement drops short text, then short text with no Chinese
 * character found in the sample, and then counts how many of the remaining normal characters also
 * appear in the sample. The text counts as an advertisement when the matching share is above 0.75
 * or at least 15 characters match. Static fields are set when the class is first used, with the
 * samples read from LanguageManager.
 */
namespace com.game.utils
{
    using Debug = UnityEngine.Debug;
    using System.Collections.Generic;
    using System;


    public class ChatFilterUtil
    {
        /// <summary>
        /// Assigning i runs init once, which sets the history fields before any method runs.
        /// </summary>
        private static int i = init();
        static private string wordsHistory;
        static private List<int> wordsLenVec;
        static int SAMPLE_LEN = 10;
        static int MIN_WORD_LEN_1 = 3;
        static int MIN_WORD_LEN_2 = 12;
        static int MIN_REPEAT_LEN_1 = 5;
        static float MAX_SIMILARITY = 0.75f;
        static string  ADVERTISEMENT_SAMPLE = LanguageManager.GetWord("ChatFilterUtil_100");
        static string NAME_ADVERTISEMENT_SAMPLE = LanguageManager.GetWord("ChatFilterUtil_200");
        static int MAX_CHAT_LIMIT_TIMES = 60 * 60 * 24 * 4;

        static private int init()
        {
            wordsHistory = string.Empty;
            wordsLenVec = new List<int>();

            return 0;
        }

        static public bool isAdvertisement(string words)
        {
            if (words.Length < MIN_WORD_LEN_1)
            {
                return false;
            }

            // Text of 3 to 12 characters passes unless it has a Chinese character that is also in
            // the sample.
            if(words.Length >= MIN_WORD_LEN_1 && words.Length <= MIN_WORD_LEN_2 && !isContainChineseAdvertisementWords(words))
            {
                return false;
            }

            int countSim = 0;
            // Characters outside isNormalWord are removed before counting, so spaces and symbols
            // used to split words don't lower the share.
            string wordsFiltered = filterUnNormalWords(words);
            for (int p = 0; p < wordsFiltered.Length; p++)
            {
                if (ADVERTISEMENT_SAMPLE.IndexOf(wordsFiltered[p]) != -1)
                {
                    countSim++;
                }
            }

            // Checked after the loop but before dividing, so text that filters down to nothing is
            // never flagged.
            if (wordsFiltered.Length == 0)
            {
                return false;
            }

            // E.g. 7 matches in 8 filtered characters gives 0.875, above 0.75, so it is flagged;
            // 15 matches flag text of any length.
            if ((float)countSim / wordsFiltered.Length > MAX_SIMILARITY || countSim >= 15)
            {
                return true;
            }

            return false;
        }

        static private bool isContainChineseAdvertisementWords(string words)
        {
            for (int p = 0; p < words.Length; p++)
            {
                if (isChinese(words[p]) && ADVERTISEMENT_SAMPLE.IndexOf(words[p]) != -1 )
                {
                    return true;
                }
            }

            return false;
        }

        static private string updateHistory(string words)
        {
            return string.Empty;
        }

                /// <summary>
                /// Keeps CJK ideographs from U+4E00 to U+9FCB, ASCII letters and digits, square
                /// brackets and the further codes listed by value; filterUnNormalWords drops
                /// everything else.
                /// </summary>
                static private bool isNormalWord(char charCode)
                {
                    if (charCode >= 0x4E00 && charCode <= 0x9FCB) return true;//大汉字
                    if (charCode >= 65 && charCode <= 90 || charCode >= 97 && charCode <= 122) return true;//大小字母
                    if (charCode >= 48 && charCode <= 57) return true;//数字
                    if (charCode >= 9352 && charCode <= 9360) return true;//圆圈数字
                    if (charCode >= 65296 && charCode <= 65305) return true;//全角数字
                    if (
                            charCode == 65337//全角字母[
                            || charCode == 65369//全角字母]
                            || charCode == 65329//全角字母A
                            || charCode == 65361//全角字母a

                            || charCode == 12304//【
                            || charCode == 12305//】
                            || charCode == 91//[
                            || charCode == 93//]
                        ) return true;//全角标点【】
                    return false;
                }

                /// <summary>
                /// Uses the same ideograph range as isNormalWord and containChinese.
                /// </summary>
                static public bool isChinese(char charCode)
                {
                    if (charCode >= 0x4E00 && charCode <= 0x9FCB) return true;//大汉字
                    return false;
                }

                static string filterUnNormalWords(string words)
                {
                    string result = string.Empty;
                    for (int p = 0; p < words.Length; p++)
                    {
                        if (isNormalWord(words[p]))
                        {
                            result = result + words[p];
                        }
                    }

                    return result;
                }

        static public bool containChinese(string words)
        {
            for (int p = 0; p < words.Length; p++)
            {
                if (words[p] >= 0x4E00 && words[p] <= 0x9FCB) return true;//大汉字
            }

            return false;
        }
    }
}
