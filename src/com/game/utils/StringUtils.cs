using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace com.game.utils
{
    public static class StringUtils
    {

        internal static bool isEmpty(string param)
        {
            return param == null || param.Trim().Length <= 0;
        }

        internal static bool isEquals(string param1, string param2)
        {
            // Either side null gives false, so two nulls are not equal; otherwise the comparison
            // is ordinal and case-sensitive.
            if (param1 == null || param2 == null)
            {
                return false;
            }
            return param1.Equals(param2);
        }

        /// <summary>
        /// 忽略空字符串
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <returns></returns>
        internal static bool isEqualsExcFree(string param1, string param2)
        {
            // Null or whitespace-only on either side gives false; other values compare untrimmed,
            // so " a" and "a" differ.
            if (isEmpty(param1) || isEmpty(param2))
            {
                return false;
            }
            return param1.Equals(param2);
        }

        internal static void addChild(GameObject parent, GameObject child)
        {
            Transform t = child.transform;
            // The local values are reset right after, so the child sits at the parent's origin,
            // unrotated and unit-scaled; only the child's own layer changes, not its descendants'
            // layers.
            t.parent = parent.transform;
            t.localPosition = new Vector3(0, 0, 0);
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            child.layer = parent.layer;
        }

        // Config lists are written with brackets: "[1,2]", "[[1001,5],[1002,3]]", and per job
        // "[[[..]],[[..]],[[..]]]". Numbers are read in order, whatever the nesting.
        public static int[] GetStringToInt(this string s)
        {
            List<int> numbers = new List<int>();
            // Null reads as no text; "1.5" yields 1 and 5; a number beyond int range makes
            // int.Parse throw.
            foreach (Match m in Regex.Matches(s ?? "", @"-?\d+")) numbers.Add(int.Parse(m.Value));
            return numbers.ToArray();
        }

        /// <summary>"[[1001,5],[1002,3]]" gives 1001,5,1002,3.</summary>
        public static int[] GetArrayStringToInt(this string s)
        {
            return GetStringToInt(s);
        }

        /// <summary>"[[1001,5],[1002,3]]" gives {1001,5},{1002,3}; "[]" gives no group.</summary>
        public static int[][] GetArrayStringToInt2(this string s)
        {
            List<int[]> groups = new List<int[]>();
            foreach (string group in GetValueListFromString1(s))
            {
                int[] values = GetStringToInt(group);
                // Groups with no number are dropped; text with no bracket becomes a single group,
                // so "1,2" gives {1,2}.
                if (values.Length > 0) groups.Add(values);
            }
            return groups.ToArray();
        }

        /// <summary>The text with its brackets taken out: "[1001,2]" gives "1001,2".</summary>
        public static string GetValueString(string s)
        {
            // Every bracket goes, so nesting is flattened: "[[1,2],[3]]" gives "1,2,3".
            return s.Replace("[", "").Replace("]", "");
        }

        public static string[] GetValueListFromString(string s, char separator = ',')
        {
            return GetValueString(s).Split(separator);
        }

        /// <summary>The innermost lists: "[[1,2],[3]]" gives "1,2" and "3"; text with no bracket is one entry.</summary>
        public static string[] GetValueListFromString1(string s)
        {
            // The pattern matches only bracket pairs with no bracket inside, so outer brackets are
            // passed over; null input makes Regex.Matches throw.
            MatchCollection ms = Regex.Matches(s, @"\[([^\[\]]*)\]");
            if (ms.Count == 0) return new string[] { s };
            string[] entries = new string[ms.Count];
            for (int i = 0; i < ms.Count; i++) entries[i] = ms[i].Groups[1].Value;
            return entries;
        }

        public static string[] GetValueListFromString2(string s)
        {
            return GetValueListFromString3(s);
        }

        /// <summary>The entries of the outer list, kept whole: "[[[1,2]],[[3,4]]]" gives "[[1,2]]" and "[[3,4]]".</summary>
        public static string[] GetValueListFromString3(string s)
        {
            List<string> entries = new List<string>();
            // start is 1 because the first character is taken to be the outer '['; text with no
            // bracket at all yields no entries.
            int depth = 0, start = 1;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // In the next test, --depth runs only when c is ']', so depth drops on every
                // closing bracket. An entry ends at a ',' at depth 1 or at the ']' that returns to
                // depth 0; in "[[1,2],[3]]" the ',' at index 6 gives "[1,2]" and the final ']'
                // gives "[3]".
                if (c == '[') depth++;
                else if (c == ']' && --depth == 0 || c == ',' && depth == 1)
                {
                    // i > start skips empty entries, so "[1,,2]" gives "1" and "2", and "[]" gives
                    // none.
                    if (i > start) entries.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            return entries.ToArray();
        }

        public class SingleKeyAndKeyPairArrayData
        {
            public string key;
            public List<KeyValuePair<string, string>> kvList = new List<KeyValuePair<string, string>>();
        }

        /// <summary>"[[2,[[1,1250],[3,500]]],[4,[[5,100]]]]": a key, then its id/value pairs.</summary>
        public static List<SingleKeyAndKeyPairArrayData> GetGetSingleKeyAndKeyPairArrayList(string s)
        {
            List<SingleKeyAndKeyPairArrayData> keyGroups = new List<SingleKeyAndKeyPairArrayData>();
            foreach (string entry in GetValueListFromString3(s))
            {
                // For "[2,[[1,1250],[3,500]]]" the parts are "2" and "[[1,1250],[3,500]]", which
                // give key "2" and pairs (1,1250) and (3,500). An entry with no parts, or a pair
                // with no comma, throws IndexOutOfRangeException. Only the first two values of a
                // pair are read, and both stay untrimmed strings.
                string[] parts = GetValueListFromString3(entry);
                SingleKeyAndKeyPairArrayData data = new SingleKeyAndKeyPairArrayData { key = parts[0] };
                for (int i = 1; i < parts.Length; i++)
                {
                    foreach (string pair in GetValueListFromString1(parts[i]))
                    {
                        string[] kv = pair.Split(',');
                        data.kvList.Add(new KeyValuePair<string, string>(kv[0], kv[1]));
                    }
                }
                keyGroups.Add(data);
            }
            return keyGroups;
        }

        /// <summary>Takes out the part from start to end, both included: "A[b]C" gives "AC".</summary>
        public static string removeMiddleString(string s, char start = '[', char end = ']')
        {
            int startIndex = s.IndexOf(start);
            // Only the first start character and the first end after it count: "A[b]C[d]" gives
            // "AC[d]", and with either one missing the text comes back unchanged.
            int endIndex = startIndex < 0 ? -1 : s.IndexOf(end, startIndex + 1);
            return endIndex < 0 ? s : s.Remove(startIndex, endIndex - startIndex + 1);
        }

        public static string formatFight(decimal fight)
        {
            return fight.ToString();
        }

        public static string GetUlongToString(decimal value)
        {
            return value.ToString();
        }

        public static string showRMB(decimal money)
        {
            // The ￥ sign is prefixed with no rounding or grouping: 30m gives "￥30".
            return "￥" + money;
        }

        public static string ShowMoney(decimal money)
        {
            return showRMB(money);
        }
    }
}
