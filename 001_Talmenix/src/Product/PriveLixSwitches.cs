/*
 * Feature switches for the MV and YouTube entry buttons, each computed fresh on every call from
 * platform, channel, stored Android state and app config. Constructing the instance logs the
 * current value of every switch.
 */
using System.Reflection;
using Talmenix.Uno;
using UnityEngine;

namespace Talmenix.Product
{
  public class PriveLixSwitches : LazyEasyAccess<PriveLixSwitches>
  {
    public PriveLixSwitches()
    {
      string report = "PriveLixSwitch:";
      var t = GetType();
      // DeclaredOnly limits this to methods written in this class, so inherited public members are
      // not invoked. Any new public parameterless bool method added here is called during
      // construction and must tolerate that.
      var methods = t.GetMethods(BindingFlags.DeclaredOnly
                                 | BindingFlags.Instance
                                 | BindingFlags.Public);
      foreach (var method in methods)
      {
        if (method.ReturnType == typeof(bool) && method.GetParameters().Length == 0)
        {
          report += "\n\t" + method.Name + ": " + method.Invoke(this, null);
        }
      }

      Debug.Log(report);
    }

    public bool MVButtonEnabled()
    {
      if (BasicEntry.Ins.IsAndroidPlatform())
      {
        // Android gates run first: a HUAWEI or ALL_IN_ONE channel, or a stored MV state other than
        // "1", disables the button before the config is consulted.
        if (BasicEntryInternalExt.Channel(BasicEntry.Ins) == Talmenix.Uno.Internal.BabyChannel.HUAWEI
            || BasicEntryInternalExt.Channel(BasicEntry.Ins) == Talmenix.Uno.Internal.BabyChannel.ALL_IN_ONE)
        {
          return false;
        }

        if (SharedPreferences.GetMVState() != "1")
        {
          return false;
        }
      }

      if (!UnoCfg.App.GetBool("enable_mv_button"))
      {
        return false;
      }

      if (Uno.Internal.BabyChannelHelper.IsPurePackeageChannel(BasicEntryInternalExt.Channel(BasicEntry.Ins)))
      {
        return false;
      }

      // In this case the MV button also requires every YouTube condition.
      if (BasicEntry.Ins.IsAndroidPlatform() && BasicEntryInternalExt.IsChineseInternational(BasicEntry.Ins))
      {
        return YoutubeEntryEnabled();
      }
      return true;
    }


    public bool YoutubeEntryEnabled()
    {
      if (BasicEntry.Ins.IsAndroidPlatform())
      {
        if (SharedPreferences.GetYoutubeState() != "1")
        {
          return false;
        }
      }

      if (!UnoCfg.App.GetBool("enable_youtube_button"))
      {
        return false;
      }

      if (!BasicEntryInternalExt.IsChannelInternational(BasicEntry.Ins))
      {
        return false;
      }

      if (Uno.Internal.BabyChannelHelper.IsPurePackeageChannel(BasicEntryInternalExt.Channel(BasicEntry.Ins)))
      {
        return false;
      }

      return true;
    }
  }
}
