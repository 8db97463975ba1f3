using UnityEngine;

namespace com.bases.utils
{
    class StringUtils
    {
        public StringUtils()
        {
        }

        internal static bool isEmpty(string param)
        {
            // Whitespace-only counts as empty: "  " returns true.
            return param == null || param.Trim().Length <= 0;
        }

        internal static bool isEquals(string param1, string param2)
        {
            // Null on either side gives false, so two nulls never match.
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
            // Blank strings never match each other; Equals is case sensitive.
            if (isEmpty(param1) || isEmpty(param2))
            {
                return false;
            }
            return param1.Equals(param2);
        }

        internal static void addChild(GameObject parent, GameObject child)
        {
            Transform t = child.transform;
            // Reparent first so the local values below apply to the new parent.
            t.parent = parent.transform;
            t.localPosition = new Vector3(0, 0, 0);
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            child.layer = parent.layer;
        }
    }
}
