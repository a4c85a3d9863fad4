/*
 * Key-value settings contract. Load and Save each take an AppSettingsPersistantProvider and report
 * success as a bool. The typed getters accept an optional default value, SetValue is generic over
 * the value type, and OnSave is an event that subscribers can watch.
 */
using System;
using UnityEngine;

namespace Talmenix.Uno
{
    public interface IAppSettingsProvider
    {
        event EventHandler OnSave;

        bool Load(AppSettingsPersistantProvider provider);
        bool HasKey(string key);
        string GetString(string key, string defaultValue = null);
        bool GetBool(string key, bool defaultValue = false);
        int GetInt(string key, int defaultValue = 0);
        float GetFloat(string key, float defaultValue = 0F);
        T GetObject<T>(string key, T defaultValue = default(T));
        void SetValue<T>(string key, T val);
        void DeleteKey(string key);
        bool Save(AppSettingsPersistantProvider provider);
    }
}
