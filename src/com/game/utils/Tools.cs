using UnityEngine;

namespace com.game.utils
{
    /// <summary>Small transform helpers of the views.</summary>
    public class Tools
    {
        /// <summary>The child of go at path ("a/b"), or null.</summary>
        public static Transform find(GameObject go, string path)
        {
            return go.transform.Find(path);
        }

        /// <summary>Sets the local position; an axis given as float.MaxValue keeps its value.</summary>
        public static void SetLocalPos(Transform t, float x, float y = float.MaxValue, float z = float.MaxValue)
        {
            Vector3 pos = t.localPosition;
            if (x != float.MaxValue) pos.x = x;
            if (y != float.MaxValue) pos.y = y;
            if (z != float.MaxValue) pos.z = z;
            t.localPosition = pos;
        }

        /// <summary>How many direct children of go are active.</summary>
        public static int getActiveChildCount(GameObject go)
        {
            int count = 0;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).gameObject.activeSelf)
                    count++;
            }
            return count;
        }
    }
}
