/*
 * Picks ads out of an ad list by fixed priority: an AD entry beats everything, then media type
 * codes in the order independent, all-age, one-age. StartUpData keeps one winner for the start-up
 * image. SortBBData returns either a lone AD entry, or every SELFAD all-age entry followed by
 * every SELFAD one-age entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Talmenix.Product
{
  public class BabyAdDataHelper
  {
    public BabyAdDataHelper()
    {
    }

    //启动图处理广告数据
    public static BabyAdvertismentData[] StartUpData(BabyAdvertismentData[] tempData)
    {
      BabyAdvertismentData finalData = null;
      if (tempData == null)
      {
        Debug.LogError("StartUpData null ");
        return null;
      }

      // Each later pass runs only when the earlier ones found nothing, and within a pass the first
      // match in array order wins.
      for (int i = 0; i < tempData.Length; i++)
      {
        if (tempData[i].AdType == AdKind.AD)
        {
          finalData = tempData[i];
          Debug.LogError("StartUpData ad ");
          break;
        }
      }

      if (finalData == null)
      {
        for (int i = 0; i < tempData.Length; i++)
        {
          if (tempData[i].MediaType.Equals(BabyAdMediaType.INDEPENDENT))
          {
            finalData = tempData[i];
            Debug.LogError("StartUpData INDEPENDENT ");
            break;
          }
        }
      }

      if (finalData == null)
      {
        for (int i = 0; i < tempData.Length; i++)
        {
          if (tempData[i].MediaType.Equals(BabyAdMediaType.ALL_AGE))
          {
            finalData = tempData[i];
            Debug.LogError("StartUpData ALL_AGE ");
            break;
          }
        }
      }

      if (finalData == null)
      {
        for (int i = 0; i < tempData.Length; i++)
        {
          if (tempData[i].MediaType.Equals(BabyAdMediaType.ONE_AGE))
          {
            finalData = tempData[i];
            Debug.LogError("StartUpData ONE_AGE ");
            break;
          }
        }
      }

      if (finalData == null)
      {
        Debug.Log("data error");
      }

      // When nothing matched, the result is still a one-element array holding null, not an empty
      // array.
      return new BabyAdvertismentData[] {finalData};
    }

    //根据数据优先级，对数据进行排序
    public static List<BabyAdvertismentData> SortBBData(BabyAdvertismentData[] data)
    {
      List<BabyAdvertismentData> templist = new List<BabyAdvertismentData>();

      // The first AD found returns at once, so at most one AD entry is ever returned.
      for (var i = 0; i < data.Length; i++)
      {
        if (data[i].AdType == AdKind.AD)
        {
          templist.Add(data[i]);
          return templist;
        }
      }


      // Input order is kept inside each group, e.g. [SELFAD/3 x, SELFAD/2 y] becomes [y, x];
      // entries of other kinds are dropped.
      for (var i = 0; i < data.Length; i++)
      {
        if (data[i].AdType == AdKind.SELFAD && data[i].MediaType.Equals(BabyAdMediaType.ALL_AGE))
        {
          templist.Add(data[i]);
        }
      }

      for (var i = 0; i < data.Length; i++)
      {
        if (data[i].AdType == AdKind.SELFAD && data[i].MediaType.Equals(BabyAdMediaType.ONE_AGE))
        {
          templist.Add(data[i]);
        }
      }

      return templist;
    }
  }
}
