/*
 * Adapts Unity's PlayerPrefs to the app-settings provider interface, storing strings, ints, floats
 * and bools by key. The typed getters, and the generic GetObject and SetValue, choose the
 * PlayerPrefs call from the runtime type of T. Bools are written as text through ToString and read
 * back with bool.TryParse. SetValue and DeleteKey raise OnSave after each change, but only Save
 * flushes PlayerPrefs to disk. Load does nothing and reports success.
 */
using System;
using Talmenix.Uno.AssetBundleManager;

namespace Talmenix.Uno
{
    public class PlayerPrefsDataStorage : IAppSettingsProvider
    {
        /// <summary>
        /// 保存时发生
        /// </summary>
        public event EventHandler OnSave;


        public void DeleteKey(string key)
        {
            UnityEngine.PlayerPrefs.DeleteKey(key);

            if (null != OnSave)
                OnSave(this, EventArgs.Empty);
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            bool result;
            // Bools are stored as strings, so a missing key gives an empty string, TryParse fails
            // and defaultValue is returned; a stored "True" parses to true.
            return bool.TryParse(UnityEngine.PlayerPrefs.GetString(key), out result) ? result : defaultValue;
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
        }

        public string GetString(string key, string defaultValue = null)
        {
            return UnityEngine.PlayerPrefs.GetString(key, defaultValue);
        }

        public T GetObject<T>(string key, T defaultValue = default(T))
        {
            var type = typeof(T);

            object obj = null;
            if (type == typeof(string))
            {
                // Casting through object unboxes defaultValue to the exact type chosen; the result
                // is boxed into obj and unboxed back to T on return.
                obj = GetString(key, (string)(object)defaultValue);
            }
            else if (type == typeof(int))
            {
                obj = GetInt(key, (int)(object)defaultValue);
            }
            else if (type == typeof(float))
            {
                obj = GetFloat(key, (float)(object)defaultValue);
            }
            else if (type == typeof(bool))
            {
                obj = GetBool(key, (bool)(object)defaultValue);
            }
            else
            {
                // Any other T, such as double or long, throws instead of falling back to a
                // default.
                throw new NotSupportedException("PlayerPrefs不支持获取其它类型的数据");
            }
            return (T)obj;
        }

        public bool HasKey(string key)
        {
            return UnityEngine.PlayerPrefs.HasKey(key);
        }

        public void SetValue<T>(string key, T val)
        {
            var type = typeof(T);
            var value = (object)val;

            if (type == typeof(string))
            {
                UnityEngine.PlayerPrefs.SetString(key, (string)value);
            }
            else if (type == typeof(int))
            {
                UnityEngine.PlayerPrefs.SetInt(key, (int)value);
            }
            else if (type == typeof(float))
            {
                UnityEngine.PlayerPrefs.SetFloat(key, (float)value);
            }
            else if (type == typeof(bool))
            {
                // Writes "True" or "False" as text, the form GetBool parses back.
                UnityEngine.PlayerPrefs.SetString(key, value.ToString());
            }
            else
            {
                throw new NotSupportedException("PlayerPrefs不支持获取其它类型的数据");
            }

            // This is reached only after a successful write, because unsupported types throw first
            // and raise no event.
            if (null != OnSave)
                OnSave(this, EventArgs.Empty);
        }

        public bool Load(AppSettingsPersistantProvider provider)
        {
            //NOP
            return true;
        }

        public bool Save(AppSettingsPersistantProvider provider)
        {
            UnityEngine.PlayerPrefs.Save();
            return true;
        }
    }
}
