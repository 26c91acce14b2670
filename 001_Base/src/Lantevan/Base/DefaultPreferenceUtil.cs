/*
 * Thin static wrappers over Unity PlayerPrefs that read and write booleans, ints, floats and
 * strings by key. Each getter returns the given default when the key is absent, and booleans are
 * stored as ints, 1 for true and 0 for false.
 */
using UnityEngine;

namespace Lantevan.Base
{
    public static class DefaultPreferenceUtil
    {
        public static void SetBoolean(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        /// <summary>
        /// Only a stored 1 reads as true, so any other int under the key, say 2, reads as false.
        /// </summary>
        public static bool GetBoolean(string key, bool defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1 ? true : false;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }
        
        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
