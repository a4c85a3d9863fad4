using System.Collections.Generic;
using Talmenix.Uno;

namespace Talmenix.Product
{
  /// <summary>
  /// Sends events to the natives: iOS through BabyIOS.Eventid, Android through BabyAndroid;
  /// other platforms send nothing.
  /// </summary>
  public static class Analytics
  {
    /// <summary>
    /// One event per pair, the key as the first label and the value as the second.
    /// </summary>
    public static void Event(string eventId, Dictionary<string, string> dic)
    {
      foreach (KeyValuePair<string, string> pair in dic)
      {
        Event(eventId, pair.Key, pair.Value);
      }
    }

    public static void Event(string eventId, string label)
    {
      if (BasicEntry.Ins.IsIOSPlatform())
      {
        BabyIOS.Eventid(eventId, label, false);
      }
      else if (BasicEntry.Ins.IsAndroidPlatform())
      {
        BabyAndroid.CallStatic("onEvent", eventId, label);
      }
    }

    public static void Event(string eventId, string label, string label1)
    {
      if (BasicEntry.Ins.IsIOSPlatform())
      {
        BabyIOS.Eventid(eventId, label, label1, false);
      }
      else if (BasicEntry.Ins.IsAndroidPlatform())
      {
        BabyAndroid.CallStatic("onEvent", eventId, label, label1);
      }
    }

    public static void onEvent4Aiolos(string eventId)
    {
      if (BasicEntry.Ins.IsIOSPlatform())
      {
        BabyIOS.Eventid(eventId, true);
      }
      else if (BasicEntry.Ins.IsAndroidPlatform())
      {
        BabyAndroid.CallStatic("onEvent4Aiolos", eventId);
      }
    }
  }
}
