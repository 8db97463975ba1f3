/*
 * Persists small values in PlayerPrefs, by default under keys prefixed with the current role's Id
 * so each role keeps its own values, and mirrors every read or write as a string in a static
 * cache. Getters answer from the cache first and read PlayerPrefs only on a miss, while setters
 * update both. Only SetInt and GetInt accept isWorld to skip the prefix.
 */
using com.game;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.LocalVar
{
    public class LocalVarManager
    {
        /// <summary>
        /// Values are kept as text and parsed again by each getter, so booleans sit here as 1 or 0.
        /// </summary>
        public static Dictionary<string , string> cache = new Dictionary<string , string>();
		/* 存储角色ID，再存储数据 */
        /// <summary>
        /// 存储整数
        /// </summary>
		public static void SetInt(string key, int value, bool isWorld = false)
		{
			// With isWorld false, role Id 1001 and key "A" give the stored key "1001A".
			if(!isWorld) key = MeVo.instance.Id + key;
			
			if(cache.ContainsKey(key)) cache[key] = value.ToString();
			else cache.Add(key, value.ToString());
			
			PlayerPrefs.SetInt(key,value);
		}

        /// <summary>
        /// 取出保存的整数
        /// </summary>
		public static int GetInt(string key, int defaultValue = 0, bool isWorld = false)
		{
			if(!isWorld) key = MeVo.instance.Id + key;
			
			if(cache.ContainsKey(key)) return int.Parse(cache[key]);
			
			int r = PlayerPrefs.GetInt(key,defaultValue);
			// A miss is cached even when it is only defaultValue, so GetInt("x", 5) with nothing
			// saved caches 5 and a later GetInt("x", 7) still returns 5.
			cache.Add(key, r.ToString());
			return r ;
		}

        /// <summary>
        /// 存储布尔变量
        /// </summary>
		public static void SetBool(string key, bool value)
		{
			key = MeVo.instance.Id + key;
			
			if (cache.ContainsKey(key)) cache[key] = value ? "1" : "0";
			else cache.Add(key, value ? "1" : "0");
			
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

        /// <summary>
        /// 取出存储的布尔变量
        /// </summary>
		public static bool GetBool(string key)
		{
			key = MeVo.instance.Id + key;
			
			if(cache.ContainsKey(key)) return (int.Parse(cache[key]) == 0 ? false : true);
			
			int r = PlayerPrefs.GetInt(key, 0);
			cache.Add(key, r.ToString());
			return (r == 0 ? false : true);
		}

        /// <summary>
        /// 存储字符串
        /// </summary>
		public static void SetString(string key, string value)
		{
			key = MeVo.instance.Id + key;
			
			if (cache.ContainsKey(key)) cache[key] = value;
			else cache.Add(key, value);
			
			PlayerPrefs.SetString(key, value);
		}

        /// <summary>
        /// 取出保存的字符串
        /// </summary>
		public static string GetString(string key, string defaultValue)
		{
			key = MeVo.instance.Id + key;
			
			if (cache.ContainsKey(key)) return cache[key];
			
			string r = PlayerPrefs.GetString(key, defaultValue);
			cache.Add(key, r);
			return r;
		}

        /// <summary>
        /// 存储浮点数
        /// </summary>
		public static void SetFloat(string key, float value)
		{
			key = MeVo.instance.Id + key;
			
			if (cache.ContainsKey(key)) cache[key] = value.ToString();
			else cache.Add(key, value.ToString());
			
			PlayerPrefs.SetFloat(key, value);
		}

        /// <summary>
        /// 取出存储的浮点数
        /// </summary>
		public static float GetFloat(string key, float defaultValue = 0)
		{
			key = MeVo.instance.Id + key;
			
			if (cache.ContainsKey(key)) return float.Parse(cache[key]);
			
			float r = PlayerPrefs.GetFloat(key, defaultValue);
			cache.Add(key, r.ToString());
			return r;
		}


        /// <summary>
        /// 退出时要重置的数据
        /// </summary>
		public static void ResetData() 
		{
            int tempCount = com.net.debug.StatisLog.StepAll.Length;
			// Walks StepAll from the last index down to 0, resetting each Newbie_Step_Send flag
			// for the current role.
			while((--tempCount) > -1){
                SetBool("Newbie_Step_Send" + com.net.debug.StatisLog.StepAll[tempCount], false);
            }
		}


        /// <summary>
        /// 清除某个key保存的数据
        /// </summary>
        public static void Clear(string key)
        {
            // Removes the prefixed key from both the cache and PlayerPrefs, so the next get falls
            // back to its default.
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key)) cache.Remove(key);
            if (PlayerPrefs.HasKey(key)) PlayerPrefs.DeleteKey(key);
        }
    }
}
