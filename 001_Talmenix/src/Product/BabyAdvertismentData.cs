/*
 * Serializable record for one ad entry. Its private fields are filled by Unity serialization and
 * read through getter-only properties, and the internal wrapper holds an array of them in a field
 * named array. AdID and LocalImagePath are the only properties that choose between fields instead
 * of returning one.
 */
using System;
using Talmenix.Uno;
using UnityEngine;

namespace Talmenix.Product
{
  internal class BabyAdvertismentDataArrayWrapper
  {
    public BabyAdvertismentData[] array;
  }

  [Serializable]
  public class BabyAdvertismentData
  {
    [SerializeField] private string adID;

    [SerializeField] private string adType;
    [SerializeField] private string appLink;
    [SerializeField] private string appKey;
    [SerializeField] private string appName;
    [SerializeField] private string ident;

    // 有的渠道图标会加载失败，因此这里提供了复写url的方法
    [SerializeField] private string iconPath;
    [SerializeField] private string localApkPath;

    // 图片下载url 可以复写，另外本地有缓存的话就会保存相对路径到此变量中
    [SerializeField] private string localImagePath;
    [SerializeField] private string mediaAge;
    [SerializeField] private string mediaType;
    [SerializeField] private string openType;
    [SerializeField] private string showNum;
    [SerializeField] private string updateTime;
    [SerializeField] private string vertiserId;
    [SerializeField] private string tag;

    /// <summary>
    /// Differs from adID only in letter case, so either spelling in serialized data fills one of
    /// the two; AdID prefers this one when non-empty.
    /// </summary>
    [SerializeField] private string adId;

    [SerializeField] private string adKey;
    [SerializeField] private string folderPath;

    public string AdID
    {
      get
      {
        // An empty adId counts as unset, so adID is returned, e.g. adId "" and adID "7" gives "7".
        if (!string.IsNullOrEmpty(adId))
        {
          return adId;
        }

        return adID;
      }
    } //逻辑关系不清晰, 识别码 OpenType、MediaType=1时 -- 自主渠道包地址; MediaType=2时 -- 通龄ID 、AdType=1普通 MediaType=3时 年龄ID(AdId)/isAdPic=1时 包类型ID

    public string AdType
    {
      get { return adType; }
    } //0-默认图，1-广告，2-自主渠道，3-兼容的本地化图片

    public string AppLink
    {
      get { return appLink; }
    } //应用链接

    public string AppKey
    {
      get { return appKey; }
    } //广告包名、应用包名

    public string AppName
    {
      get { return appName; }
    } //应用名称

    public string Ident
    {
      get { return ident; }
    } //版本号校验

    public string IconPath
    {
      get { return iconPath; }
    } //图标链接

    public string LocalApkPath
    {
      get { return localApkPath; }
    } //安装包路径

    public string LocalImagePath
    {
      get
      {
        // A non-empty iconPath overrides the image path for every ad type.
        if (!string.IsNullOrEmpty(iconPath))
        {
          return iconPath;
        }

        // Default ads keep their image under StreamingAssets, so the stored relative path is
        // joined to it, e.g. "a.png" becomes streamingAssetsPath + "/a.png"; other types return
        // the stored value unchanged.
        if (adType == AdKind.DEFAULTAD)
        {
          return Application.streamingAssetsPath + "/" + localImagePath;
        }

        return localImagePath;
      }
    }

    //海外年龄
    public string MediaAge
    {
      get { return mediaAge; }
    } //通龄、少儿力子应用和多年龄子应用平台参数

    public string MediaType
    {
      get { return mediaType; }
    } //-1-有ID,0-case_id为0;1-独立包，如启蒙，万圣等;2-通龄;3-年龄段(一、二、1、2、3、4等)

    public string OpenType
    {
      get { return openType; }
    }

    public string ShowNum
    {
      get { return showNum; }
    }

    public string UpdateTime
    {
      get { return updateTime; }
    }

    public string VertiserId
    {
      get { return vertiserId; }
    } //广告位Id

    public string Tag
    {
      get { return tag; }
    }

    public string AdKey
    {
      get { return adKey; }
    }

    public string FolderPath
    {
      get { return folderPath; }
    }
  }
}
