using Talmenix.Uno;
using Talmenix.Uno.Internal;
using UnityEngine;

namespace Talmenix.Product
{
  /// <summary>
  /// The labels that UmengEventStorage builds its events from.
  /// </summary>
  public static class UmengStringHelper
  {
    public static string internetStateValue
    {
      get
      {
        switch (BasicEntry.Ins.InternetReachability())
        {
          case NetworkReachability.ReachableViaLocalAreaNetwork:
            return "WIFI";
          case NetworkReachability.ReachableViaCarrierDataNetwork:
            return "数据网络";
          default:
            return "无网络";
        }
      }
    }

    public static string isiOSForKids
    {
      get { return UnoCfg.App.IsForKids() ? "儿童榜" : "非儿童榜"; }
    }

    /// <summary>
    /// The app language, e.g. "zh" or "en".
    /// </summary>
    public static string LanguageSwitch()
    {
      return BasicEntryInternalExt.GetLanguage(BasicEntry.Ins);
    }

    public static string GetLanguageGroup()
    {
      return LanguageSwitch() == "zh" ? "中文" : "外语";
    }

    /// <summary>
    /// True when the channel is listed in uno.cfg [app] turn_channels (comma-separated).
    /// </summary>
    public static bool isTurnChannel()
    {
      return BabyChannelHelper.IsListed("turn_channels", BasicEntryInternalExt.Channel(BasicEntry.Ins));
    }

    public static string TurnToString()
    {
      return isTurnChannel() ? "跳转渠道" : "非跳转渠道";
    }

    /// <summary>
    /// Carrier data wins over the kids chart; otherwise the network state.
    /// </summary>
    public static string GetDataKidsOffWifi()
    {
      if (BasicEntry.Ins.InternetReachability() == NetworkReachability.ReachableViaCarrierDataNetwork)
      {
        return "数据网络";
      }
      if (UnoCfg.App.IsForKids())
      {
        return "儿童榜";
      }
      return internetStateValue;
    }

    /// <summary>
    /// "3" gives "3岁".
    /// </summary>
    public static string GetAdAgeString(string mediaAge)
    {
      return mediaAge + "岁";
    }
  }
}
