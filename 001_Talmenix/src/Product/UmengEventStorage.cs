/*
 * Static helpers that turn app state into analytics events. Each picks an event ID and a key or
 * label from channel (international or domestic), platform, isTurnChannel, network state and ad
 * data, then calls Analytics.Event. Several composite helpers delegate to narrower ones: the
 * bus-car events end in the kids-version helpers, and Console_LeftExposureUmeng calls both
 * left-logo exposure methods. Each dictionary built here gets at most one Add, so duplicate keys
 * cannot arise within one call.
 */
using System;
using System.Collections.Generic;
using Talmenix.Uno;
using Talmenix.Uno.Internal;
using UnityEngine;

namespace Talmenix.Product
{
  public class UmengEventStorage
  {
    public UmengEventStorage()
    {
    }

    public static void CopyRightEvent(string state)
    {
      Dictionary<string, string> dic = new Dictionary<string, string>();
      string netState = UmengStringHelper.internetStateValue;
      string mediaState = string.Empty;
      // When GetStartupState is false a fixed label replaces the network state; otherwise
      // mediaState simply equals netState. The reason methods rely on that label to tell the cases
      // apart.
      if (!SharedPreferences.GetStartupState())
      {
        mediaState = "关闭自媒体";
      }
      else
      {
        mediaState = netState;
      }

      // The international branch keys the dictionary by network state. The domestic branch keys it
      // by mediaState but never sends dic.
      if (BasicEntryInternalExt.IsChannelInternational(BasicEntry.Ins))
      {
        dic.Add(netState, UmengStringHelper.LanguageSwitch());
        Analytics.Event("a82e387f2bc044278ae68a3550d7d01a", dic);  
        // This runs after the dictionary event, so one call produces two events on international
        // channels.
        CopyRightAppearReason_International(netState, mediaState);
      }
      else
      {
        if (BasicEntry.Ins.IsAndroidPlatform())
        {
          dic.Add(mediaState, "安卓");
        }

        else
        {
          dic.Add(mediaState, UmengStringHelper.isiOSForKids);
        }

        CopyRightAppearReason_Domestic(netState, mediaState, state);
      }
    }


    public static void CopyRightAppearReason_International(string net, string mediaState)
    {
      string reason = string.Empty;

      // Checks run in priority order and stop at the first hit. A non-WIFI network wins even when
      // the startup switch is also off, and if nothing matches an empty reason is still sent.
      if (!net.Equals("WIFI"))
      {
        reason = "无wifi";
      }
      else if (mediaState.Equals("关闭自媒体"))
      {
        reason = "关闭自媒体开关";
      }
      else if (BasicEntry.Ins.IsPortrait())
      {
        reason = "竖屏";
      }

      Analytics.Event("EE221054D67B28E4E81F29FAD8256927", reason);    
    }

    public static void CopyRightAppearReason_Domestic(string net, string mediaState, string handwriteState)
    {
      string reason = string.Empty;
      if (!net.Equals("WIFI"))
      {
        reason = "无wifi";
      }
      else if (mediaState.Equals("关闭自媒体"))
      {
        reason = "关闭自媒体开关";
      }
      else if (!string.IsNullOrEmpty(handwriteState))
      {
        reason = handwriteState;
      }
      else if (BasicEntry.Ins.IsPortrait())
      {
        reason = "竖屏";
      }

      string key = string.Empty;
      if (UmengStringHelper.isTurnChannel())
      {
        key += "跳转渠道";
      }
      else
      {
        key += "非跳转渠道";
      }

      // The key uses the current UmengStringHelper.internetStateValue, not the net parameter, e.g.
      // the turn or non-turn label + "_" + that value.
      key += "_" + UmengStringHelper.internetStateValue;
      Analytics.Event("1EA67A5C5EF170FCD61A836A33586831", key, reason);  
    }

    /// <summary>
    /// 巴士车验证登录后跳转儿童版。
    /// </summary>
    public static void BusCarVerifyPassEvent()
    {
      string state = string.Empty;
      // Cellular data takes precedence over the IsForKids config; on any other network in a
      // non-kids build an empty state is sent.
      if (BasicEntry.Ins.InternetReachability() == NetworkReachability.ReachableViaCarrierDataNetwork)
      {
        state = "数据网络";
      }
      else if (UnoCfg.App.IsForKids())
      {
        state = "儿童榜";
      }

      Analytics.Event("27e9d8ec9cf5439c99ccfcef51bac872", state);  
    }
    
    public static void BusCarClickTimesEvent()
    {
      // Sent unconditionally, before the channel-specific events.
      Analytics.onEvent4Aiolos("01C1F9B0-04AE-CD0F-417B-60312BE46E44");
      string state = UmengStringHelper.GetDataKidsOffWifi();
      if (BasicEntryInternalExt.IsChannelInternational(BasicEntry.Ins))
      {
        Analytics.Event("88F8231411FE59877250434F6C0481F4", state, UmengStringHelper.LanguageSwitch());  
      }
      else
      {
        Analytics.Event("29dac04dc1d045e3b9ef0d138a315225", state);  
      }

      // This extra event goes only to turn channels on non-iOS platforms.
      if (UmengStringHelper.isTurnChannel() && !BasicEntry.Ins.IsIOSPlatform())
      {
        Analytics.Event("5F6B598083B675E2ACC80CE96D034A6C", UmengStringHelper.internetStateValue);  
      }

      // The kids-version helper drops this on Android and in non-kids builds, so it only reaches
      // analytics on other platforms when IsForKids is true.
      SelfChannel_KidsVersion_Click("巴士车按钮", null, null);
    }

    public static void BusCarButtonExposureEvent()
    {
      string state = UmengStringHelper.GetDataKidsOffWifi();
      if (BasicEntryInternalExt.IsChannelInternational(BasicEntry.Ins))
      {
        Analytics.Event("4BDCE4D75920F81BEFAF3A923AEF98BF", state, UmengStringHelper.LanguageSwitch());  
      }
      else
      {
        Analytics.Event("e0abaadd964d439b92ddafe4c4094c66", state);  
      }

      if (UmengStringHelper.isTurnChannel() && !BasicEntry.Ins.IsIOSPlatform())
      {
        Analytics.Event("3EC1FFBBDB75628D520A4A1CD533BE88",
          UmengStringHelper.internetStateValue);  
      }

      // Empty ID and package name are passed because the bus label branch ignores them.
      SelfChannel_KidsVersion_Exposure("巴士车按钮", string.Empty, string.Empty);
    }

    public static void LeftLogoClickEventUmeng(BabyAdvertismentData data)
    {
      bool isChinese = BasicEntryInternalExt.GetLanguage(BasicEntry.Ins) == "zh";
      if (!isChinese)
      {
        return;
      }

      Dictionary<string, string> dic = new Dictionary<string, string>();
      string ageKey = string.Empty;
      // Only a null MediaAge falls to the default-image key here, whereas LeftLogoExposureDomestic
      // treats an empty MediaAge the same as null.
      if (data.MediaAge != null)
      {
        // MediaType ALL_AGE is keyed as all-age, so age lookup is skipped.
        if (!data.MediaType.Equals(BabyAdMediaType.ALL_AGE))
        {
          ageKey = UmengStringHelper.GetAdAgeString(data.MediaAge);
        }
        else
        {
          ageKey = "通龄";
        }

        dic.Add(ageKey, data.AdID);
      }
      else
      {
        dic.Add("默认图", data.AppKey);
      }

      // On non-iOS turn channels the dictionary is sent twice, once to each event ID; everywhere
      // else it is sent once.
      if (UmengStringHelper.isTurnChannel() && !BasicEntry.Ins.IsIOSPlatform())
      {
        Analytics.Event("FE7F915E43C14DA25E7ACCE567BFAF71", dic);  
      }

      Analytics.Event("FC59E2F6B9E124734C06347ECA32F87E", dic);  
    }

    //国际-点击图片
    public static void LeftLogoClickEventUmeng_International(BabyAdvertismentData data)
    {
      bool isIOS = BasicEntry.Ins.IsIOSPlatform();
      // Runs for international channels and for every iOS build; on other builds nothing is sent.
      // Default ads are keyed by AppKey and go to a separate event, e.g. a language value L and
      // AdID 12 give "L_12".
      if (BasicEntryInternalExt.IsChannelInternational(BasicEntry.Ins) || isIOS)
      {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string adidOrDefaultKey = UmengStringHelper.LanguageSwitch() + "_";
        if (data.AdType != AdKind.DEFAULTAD)
        {
          adidOrDefaultKey += data.AdID;
          dic.Add(UmengStringHelper.GetLanguageGroup(), adidOrDefaultKey);
          Analytics.Event("9ED2CFEF2AED6B6D61E34A6DF0CF08BF", dic);    
        }
        else
        {
          adidOrDefaultKey += data.AppKey;
          dic.Add(UmengStringHelper.GetLanguageGroup(), adidOrDefaultKey);
          Analytics.Event("C6D823F34BCB4FE716708286DE33BF71", dic);    
        }
      }
    }

    //国际-曝光 
    public static void LeftLogoExposureInternational(BabyAdvertismentData data)
    {
      bool isIOS = BasicEntry.Ins.IsIOSPlatform();
      // Same keying and gating as the click version, with its own pair of event IDs.
      if (BasicEntryInternalExt.IsChannelInternational(BasicEntry.Ins) || isIOS)
      {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string adidOrDefaultKey = UmengStringHelper.LanguageSwitch() + "_";
        if (data.AdType != AdKind.DEFAULTAD)
        {
          adidOrDefaultKey += data.AdID;
          dic.Add(UmengStringHelper.GetLanguageGroup(), adidOrDefaultKey);
          Analytics.Event("7595403C3E63A62837EE1B814DF3FB87", dic);    
        }
        else
        {
          adidOrDefaultKey += data.AppKey;
          dic.Add(UmengStringHelper.GetLanguageGroup(), adidOrDefaultKey);
          Analytics.Event("4918CE277CC059B392A1A03458AF180F", dic);    
        }
      }
    }

    public static void LeftLogoExposureDomestic(BabyAdvertismentData data)
    {
      // Entries with a local APK path are reported by Console_Left_UninstallApk_Exposure instead,
      // which returns early in exactly the opposite case.
      bool isUninstallApk = !string.IsNullOrEmpty(data.LocalApkPath); //处理卸载apk时不发送友盟事件
      if (isUninstallApk) return;
      bool isChinese = BasicEntryInternalExt.GetLanguage(BasicEntry.Ins) == "zh";
      if (!isChinese)
      {
        return;
      }

      Dictionary<string, string> dic = new Dictionary<string, string>();
      string ageKey = string.Empty;
      string id = string.Empty;
      // An empty or null MediaAge marks a default image, keyed by AppKey. Otherwise ALL_AGE ads
      // use the all-age label and the rest use an age string from MediaAge, both paired with AdID.
      if (string.IsNullOrEmpty(data.MediaAge))
      {
        id = data.AppKey;
        ageKey = "默认图";
      }
      else
      {
        if (data.MediaType != BabyAdMediaType.ALL_AGE)
        {
          ageKey = UmengStringHelper.GetAdAgeString(data.MediaAge);
        }
        else
        {
          ageKey = "通龄";
        }

        id = data.AdID;
      }

      dic.Add(ageKey, id);
      Analytics.Event("17F77EC9B8EDFFAD3BE7D799720434F8", dic);  
    }

    public static void DoctorHatExposure(string nextAppId)
    {
      // Branches are exclusive and checked in order: iOS sends UmengStringHelper.isiOSForKids
      // instead of nextAppId, then turn channels, then every other channel.
      if (BasicEntry.Ins.IsIOSPlatform())
      {
        Analytics.Event("4ede4d6222ac43a19f206bdd228603be", UmengStringHelper.isiOSForKids);         
      }
      else if (UmengStringHelper.isTurnChannel())
      {
        Analytics.Event("BBBF8B7580EC9B4C847C7E472AE31AEE", nextAppId);         
      }
      else
      {
        Analytics.Event("50862297798EFD69BAD235C707AF06E2", nextAppId);         
      }
    }

    public static void DoctorHatClick(string nextAppId)
    {
      if (BasicEntry.Ins.IsIOSPlatform())
      {
        Analytics.Event("5414b4434eec4014909d6b0dbc268e31", UmengStringHelper.isiOSForKids);             
      }
      else if (UmengStringHelper.isTurnChannel())
      {
        Analytics.Event("6CE894F5115625166F1931FD1C7E061C", nextAppId);            
      }
      else
      {
        Analytics.Event("36D1B8ED670E991CE7DD744391323889", nextAppId);            
      }
    }

    //小博士帽子-弹窗曝光
    public static void DoctorHat_TixiPageExposure(string nextAppId)
    {
      // The iOS branch reports TurnToString instead of the app ID.
      if (BasicEntry.Ins.IsIOSPlatform())
      {
        Analytics.Event("19d36e5604ff4cbb91f93ff618e48417", UmengStringHelper.TurnToString());
      }
      else if (UmengStringHelper.isTurnChannel()) //跳转渠道直接发送nextAppId
      {
        Analytics.Event("2331DD33968A1BF48220D6E7F5FB0AC0", nextAppId);   
      }
      else //非跳转渠道直接发送nextAppId
      {
        Analytics.Event("C7017CDAD5778FC371F31EA1D7B6DF3E", nextAppId);   
      }
    }

    /// <summary>
    /// Nexts the learn target click.
    /// 下一个app点击
    /// </summary>
    public static void NextLearnTarget_Click(string nextAppId)
    {
      string key = string.Empty;
      Dictionary<string, string> dic = new Dictionary<string, string>();
      // On a platform that is neither Android nor iOS the dictionary stays empty and is still
      // sent.
      if (BasicEntry.Ins.IsAndroidPlatform())
      {
        if (UmengStringHelper.isTurnChannel())
        {
          key = "跳转渠道";
        }
        else
        {
          key = UmengStringHelper.internetStateValue;
        }

        dic.Add(key, nextAppId);
      }
      //iOS判断站内是否为儿童榜
      else if (BasicEntry.Ins.IsIOSPlatform())
      {
        // On iOS the IsForKids config replaces the isTurnChannel test used on Android.
        if (UnoCfg.App.IsForKids())
        {
          key = "儿童榜";
        }
        else
        {
          key = UmengStringHelper.internetStateValue;
        }

        dic.Add(key, nextAppId);
      }

      Analytics.Event("9967f9794aed42a58dd669f9d0f5b84b", dic);  
    }

    /// <summary>
    /// Nexts the learn target install button click.
    /// 下一个app按钮-下载按钮点击
    /// </summary>
    public static void NextLearnTarget_Install_Btn_Click(string nextAppId)
    {
      //下载按钮点击
      Analytics.Event("d074a74982354711ba80b70c7b1e1487", nextAppId);  
    }

    public static void NextLearnTarget_Open_Btn_Click(string nextAppId)
    {
      Analytics.Event("758341554e3248ebb0fb6d27cc3757a7", nextAppId);  
    }

    /// <summary>
    /// Starts up picture exposure.
    /// 默认启动图曝光
    /// </summary>
    public static void StartUpPic_Exposure(string defaultPicADkey)
    {
      Dictionary<string, string> dic = new Dictionary<string, string>();
      // Uses the same gate as the left-logo international events: international channels and all
      // iOS builds get a language-group key, e.g. language value L and key K give "L_K". Other
      // builds use the default-image label.
      if (BasicEntryInternalExt.IsChannelInternational(BasicEntry.Ins) || BasicEntry.Ins.IsIOSPlatform())
      {
        string adidOrDefaultKey = UmengStringHelper.LanguageSwitch() + "_" + defaultPicADkey;
        dic.Add(UmengStringHelper.GetLanguageGroup(), adidOrDefaultKey);
        Analytics.Event("D041FBF295C4A4453B782039B67B63E7", dic);  
      }
      else
      {
        dic.Add("默认图", defaultPicADkey);
        Analytics.Event("488cada247f640ce814cf72f51e115ff", dic);  
      }
    }

    /// <summary>
    /// 自主渠道儿童版本的巴士、左下角曝光
    /// </summary>
    /// <param name="state">State.</param>
    public static void SelfChannel_KidsVersion_Exposure(string state, string ID, string packetName)
    {
      // Only non-Android builds with IsForKids reach the events. The bus label sends the label
      // itself; any other state becomes the key of a one-entry dictionary whose value is ID, or
      // packetName when ID is null or empty.
      if (BasicEntry.Ins.IsAndroidPlatform())
      {
        return;
      }
      if (!UnoCfg.App.IsForKids())
        return;
      if (state == "巴士车按钮")
      {
        Analytics.Event("20AB4D0B3C519AB9284947CE492A29D0", "巴士车按钮");  
      }
      else
      {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string key = string.Empty;
        if (!string.IsNullOrEmpty(ID))
        {
          key = ID;
        }
        else
        {
          key = packetName;
        }

        dic.Add(state, key);
        Analytics.Event("20AB4D0B3C519AB9284947CE492A29D0", dic);  
      }
    }

    /// <summary>
    /// 自主渠道儿童版本的上方巴士、左下角点击
    /// </summary>
    public static void SelfChannel_KidsVersion_Click(string state, string ID, string packetName)
    {
      // Mirrors the exposure helper, with a separate event ID.
      if (BasicEntry.Ins.IsAndroidPlatform())
      {
        return;
      }
      if (!UnoCfg.App.IsForKids())
        return;
      if (state == "巴士车按钮")
      {
        Analytics.Event("63E096AE4B23BAF5F45454D6AB5651DB", "巴士车按钮");  
      }
      else
      {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string key = string.Empty;
        if (!string.IsNullOrEmpty(ID))
        {
          key = ID;
        }
        else
        {
          key = packetName;
        }

        dic.Add(state, key);
        Analytics.Event("63E096AE4B23BAF5F45454D6AB5651DB", dic);  
      }
    }

    public static void Console_LeftExposureUmeng(BabyAdvertismentData data)
    {
      // Both exposure helpers gate themselves, so on an iOS build in Chinese without a local APK
      // path both fire for one call.
      LeftLogoExposureInternational(data);
      LeftLogoExposureDomestic(data);
      if (UmengStringHelper.isTurnChannel() && !BasicEntry.Ins.IsIOSPlatform())
      {
        string ageKey;
        string id;
        // This branch tests AdType instead of MediaAge, so its default-image decision can differ
        // from LeftLogoExposureDomestic for the same entry.
        if (data.AdType == AdKind.DEFAULTAD)
        {
          ageKey = "默认图";
          id = data.AppKey;
        }
        else
        {
          if (BabyAdMediaType.ALL_AGE.Equals(data.MediaType))
          {
            ageKey = "通龄";
          }
          else
          {
            ageKey = UmengStringHelper.GetAdAgeString(data.MediaAge);
          }

          id = data.AdID;
        }

        Analytics.Event("86CC48DC7E10C39C01A5630FD417A9D5", ageKey, id);  
      }

      // Passes AdID with AppKey as the fallback, so the kids event is keyed by the left-corner
      // label.
      SelfChannel_KidsVersion_Exposure("左下角", data.AdID, data.AppKey);
    }

    public static void Console_Left_UninstallApk_Exposure(BabyAdvertismentData data, string state)
    {
      // Only entries carrying a local APK path are reported, the complement of
      // LeftLogoExposureDomestic.
      if (string.IsNullOrEmpty(data.LocalApkPath))
      {
        return;
      }

      //处理卸载
      Analytics.Event("9ED61DECED8CF15E3DFFA4B876E0A2F9", state, data.AppKey);  

    }

    /// <summary>
    /// 获取系统推荐角色点击, '首页点击系统推荐按钮'
    /// </summary>
    /// <param name="state">State.</param>
    public static void SendUM4LearnSystemRecomend(string state)
    {
      string websiteKey;
      if (UmengStringHelper.isTurnChannel())
      {
        websiteKey = "跳转渠道";
      }
      else
      {
        websiteKey = "非跳转渠道";
      }

      websiteKey = websiteKey + "_" + UmengStringHelper.internetStateValue;
      Analytics.Event("5512C49E64752F0BC98DB17C014EB623", websiteKey, state);  
    }
  }
}
