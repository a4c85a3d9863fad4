/*
 * Chooses the server URL for each package download and then starts that download.
 * DownloadFromUrlCombine registers the file in two shared static maps and drops a remembered
 * ".org" domain. It then either reuses the remembered standby domain or resolves one from the
 * domain list. That list comes from domain.json under persistentDataPath or, failing that, from a
 * web request whose reply is cached back to that file. Each route ends in one callback that takes
 * the file's URL entry out of the map and hands it to the PackageDownloader, and nothing is
 * resolved unless the singleton instance exists.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.Collections;
using Talmenix.Uno.AssetBundleManager;
using System.Collections.Generic;

namespace Talmenix.Automobilecity
{


    public class DomainManager : Talmenix.Uno.MonoSingleton<DomainManager>
    {
        /// <summary>
        /// Chosen server per package file name. An empty string means no server has been picked
        /// yet, and both the callbacks and GetUrlIsFailed treat it that way. The indexer throws for
        /// unknown names, so DownloadFromUrlCombine must register a name first.
        /// </summary>
        static Dictionary<string, string> realUrlList = new Dictionary<string, string>();
        /// <summary>
        /// Per-file download type. DownloadFromUrlCombine registers -1, and it becomes 0 when a
        /// remembered ".org" domain is dropped. A value above zero makes GetDomainUrl skip its
        /// request and makes GetStandbyDomainUrl pick the backup at index value minus one.
        /// </summary>
        static Dictionary<string, int> downLoadTypeDic = new Dictionary<string, int>();
        /// <summary>
        /// Holds the domain list count minus one (3 domains gives 2), except that
        /// GetStandbyDomainUrl stores the full count of its backup array.
        /// </summary>
        public static int standbyDomainCount = 0;


        void Awake()
        {
            base.Awake();

            System.Net.ServicePointManager.DefaultConnectionLimit = 10;//设置HTTP的最大链接数
            //默认的下载域名目录
            if (Talmenix.Uno.UnoCfg.App.Has("root_download_name")) {
                // The common download URL is computed only when the app config has
                // root_download_name; otherwise Awake only logs.
                Talmenix.Uno.AssetBundleManager.Common.CalCommonURL(Talmenix.Uno.UnoCfg.App.GetString("root_download_name"));
            } else { 
                Debug.Log("尚未配置下载目录，后续下载均不能进行");
            }
        }
        /// <summary>
        /// 获取域名地址
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        static IEnumerator GetDomainUrl(string filename, Action action)
        {
            // Reading this entry throws unless DownloadFromUrlCombine registered the file. Values
            // above zero skip the request, and the action runs with the URL entry unchanged.
            if (downLoadTypeDic[filename] > 0)//id大于0的不使用主域名
            {
                Debug.Log(downLoadTypeDic[filename] + "--------##########------不使用主域名------#############--------" + filename);
                action.Invoke();
                yield break;
            }

            //返回应用对应的域名地址url
            WWW getDomainUrlWWW = TalmenixSigner.GetDomainUrl();
            yield return getDomainUrlWWW;

            //获取域名失败，返回空
            if (!string.IsNullOrEmpty(getDomainUrlWWW.error))
            {
                Debug.LogError(getDomainUrlWWW.error);
                // On a failed request the action runs with the entry as it was, and the coroutine
                // then falls through to its end.
                action.Invoke();
                yield return null;
            }
            else
            {
                //域名地址获取成功
                JSONNode domainInfoJson = JSONNode.Parse(getDomainUrlWWW.text);
                // Only the first element of "data" is read, and its key "domian" must match the
                // reply exactly.
                JSONNode dataInfo = domainInfoJson.AsObject["data"].AsArray[0];
                JSONNode allDomainNode = dataInfo.AsObject["domian"];

                if (domainInfoJson == null ||
                  allDomainNode == null ||
                  string.IsNullOrEmpty(allDomainNode.Value))
                {
                    action.Invoke();
                    yield break;
                }

                // An empty or missing domain value returns above, so the entry is only overwritten
                // with a non-empty value.
                realUrlList[filename] = allDomainNode.Value;
                action.Invoke();
            }
        }

        /// <summary>
        /// 获取域名json地址
        /// </summary>
        /// <param name="action"></param>
        public static void GetDomainUrlJson(Action action)
        {
            // The cached list is tried first so that no request is made when the file holds at
            // least one domain.
            string jsonPath = UnityEngine.Application.persistentDataPath + "/domain.json";
            if (File.Exists(jsonPath))
            {
                string json = File.ReadAllText(jsonPath);
                if (!string.IsNullOrEmpty(json))
                {
                    TalmenixSigner.jsonData = new DomainJsonData(json);
                    if (TalmenixSigner.jsonData != null && TalmenixSigner.jsonData.datas.domains.Count > 0)
                    {
                        standbyDomainCount = TalmenixSigner.jsonData.datas.domains.Count - 1;
                        // In effect the remembered domain always ends up as the first entry of the
                        // cached list.
                        if (TalmenixSigner.jsonData.datas.domains[0] != TalmenixSigner.NowStandbyDomainUrl)
                        {
                            TalmenixSigner.NowStandbyDomainUrl = TalmenixSigner.jsonData.datas.domains[0];
                        }
                        // json存在
                        if (action != null)
                        {
                            action.Invoke();
                        }
                        // Returning here skips the download. An empty file or an empty list falls
                        // through to DownLoadDomainUrlJson instead.
                        return;
                    }
                }
            }

            // json不存在或存在但是json数据有问题
            DownLoadDomainUrlJson(action);


        }

        /// <summary>
        /// 下载域名json
        /// </summary>
        /// <param name="action"></param>
        public static void DownLoadDomainUrlJson(Action action = null)
        {
            // With no instance nothing is started, so the action is never invoked.
            if (DomainManager.Ins != null)
            {
                DomainManager.Ins.StartCoroutine(GetDomainUrlJsonResult(action));
            }
        }

        static IEnumerator GetDomainUrlJsonResult(Action action)
        {
            string filePath = UnityEngine.Application.persistentDataPath + "/domain.json";


            WWW getDomainUrlWWW = new WWW(TalmenixSigner.getDomainJsonUrl);
            yield return getDomainUrlWWW;


            //获取域名失败，返回空
            if (!string.IsNullOrEmpty(getDomainUrlWWW.error))
            {
                // On a failed request the cached file is reloaded if non-empty. Unlike
                // GetDomainUrlJson, this path leaves NowStandbyDomainUrl untouched, and the action
                // runs even when no file exists.
                if (File.Exists(filePath))
                {
                    string json = File.ReadAllText(filePath);
                    if (!string.IsNullOrEmpty(json))
                    {
                        TalmenixSigner.jsonData = new DomainJsonData(json);
                        standbyDomainCount = TalmenixSigner.jsonData.datas.domains.Count - 1;
                        Debug.Log("------下载失败加载本地域名json成功-----" + json);
                    }
                }

                if (action != null)
                {
                    action.Invoke();
                }

                yield break;
            }
            else
            {
                Debug.Log("------获取域名json成功-----" + getDomainUrlWWW.text);
                // The reply is parsed and then written over domain.json, so the next
                // GetDomainUrlJson call finds it without a request.
                TalmenixSigner.jsonData = new DomainJsonData(getDomainUrlWWW.text);
                standbyDomainCount = TalmenixSigner.jsonData.datas.domains.Count - 1;
                File.WriteAllText(UnityEngine.Application.persistentDataPath + "/domain.json", getDomainUrlWWW.text);

                if (action != null)
                {
                    action.Invoke();
                }

            }
        }

        /// <summary>
        /// Resolves the file's URL from the domain list, loading the list first if jsonData is
        /// still null, and always ends by invoking the action.
        /// </summary>
        static void UseDomainUrlJsonUrl(string filename, Action action)
        {
            if (TalmenixSigner.jsonData == null)
            {
                // After the list is loaded, an empty or missing list falls back to the remembered
                // domain. Otherwise the method runs again and takes the branch below.
                GetDomainUrlJson(() =>
                {
                    if (TalmenixSigner.jsonData == null || (TalmenixSigner.jsonData != null && TalmenixSigner.jsonData.datas.domains.Count == 0))
                    {
                        Debug.Log("域名获取失败，取用本地域名" + TalmenixSigner.NowStandbyDomainUrl);
                        // The remembered domain may itself be empty, in which case the entry stays
                        // empty.
                        realUrlList[filename] = TalmenixSigner.NowStandbyDomainUrl;
                        TalmenixSigner.NowStandbyDomainUrl = realUrlList[filename];

                        if (action != null)
                        {
                            action.Invoke();
                        }
                    }
                    else
                    {
                        // jsonData is set now, so this second pass cannot loop back into
                        // GetDomainUrlJson.
                        UseDomainUrlJsonUrl(filename, action);
                    }


                });
                return;
            }

            standbyDomainCount = TalmenixSigner.jsonData.datas.domains.Count - 1;
            if (TalmenixSigner.jsonData.datas.domains.Count == 0)
            {
                // As when the list first loads empty: the remembered domain serves.
                realUrlList[filename] = TalmenixSigner.NowStandbyDomainUrl;
                action.Invoke();
                return;
            }
            else
            {

                if (TalmenixSigner.jsonData.datas.domains.Count > 0)
                {
                    // With no remembered domain, the first list entry is both remembered and used;
                    // list ["x.com","y.com"] gives "x.com".
                    if (string.IsNullOrEmpty(TalmenixSigner.NowStandbyDomainUrl))
                    {
                        TalmenixSigner.NowStandbyDomainUrl = TalmenixSigner.jsonData.datas.domains[0];
                        realUrlList[filename] = TalmenixSigner.NowStandbyDomainUrl;
                    }
                    else
                    {
                        // The remembered domain is kept only if it lacks ".org" and the list holds
                        // it. Otherwise the URL stays empty.
                        for (int i = 0; i < TalmenixSigner.jsonData.datas.domains.Count; i++)
                        {
                            if (TalmenixSigner.jsonData.datas.domains[i] == TalmenixSigner.NowStandbyDomainUrl && !TalmenixSigner.NowStandbyDomainUrl.Contains(".org"))
                            {
                                realUrlList[filename] = TalmenixSigner.NowStandbyDomainUrl;
                            }
                        }
                    }

                }

                // Both branches invoke the action; the empty case only adds an error log.
                if (realUrlList[filename] == "")
                {
                    Debug.LogError("域名地址获取的域名有问题。。。");
                    action.Invoke();
                    return;
                }
                action.Invoke();
            }
        }



        /// <summary>
        /// 获取备用域名
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        static IEnumerator GetStandbyDomainUrl(string filename, Action action)
        {
            //返回应用对应的域名地址url
            WWW getDomainUrlWWW = TalmenixSigner.GetStandbyDomainUrl();
            // The coroutine waits here until the backup-domain request finishes.
            yield return getDomainUrlWWW;

            //获取域名失败，返回空
            if (!string.IsNullOrEmpty(getDomainUrlWWW.error))
            {
                Debug.LogError(getDomainUrlWWW.error);
                action.Invoke();
                yield return null;
            }
            else
            {
                //域名地址获取成功
                JSONNode domainInfoJson = JSONNode.Parse(getDomainUrlWWW.text);

                JSONNode dataInfo = domainInfoJson.AsObject["data"].AsArray[0];
                // The backups come from the "bk" array of the first "data" element.
                JSONArray allDomainNodes = dataInfo.AsObject["bk"].AsArray;

                if (domainInfoJson == null)
                {
                    action.Invoke();
                    yield break;
                }

                standbyDomainCount = allDomainNodes.Count;

                for (int i = 0; i < allDomainNodes.Count; i++)
                {
                    // Type 2 with bk ["x","y","z"] stops at i = 1 and picks "y". An empty slot at
                    // that index leaves the entry unchanged.
                    if (i == downLoadTypeDic[filename] - 1)
                    {
                        if (allDomainNodes[i] != null && !string.IsNullOrEmpty(allDomainNodes[i].Value))
                        {
                            realUrlList[filename] = allDomainNodes[i].Value;
                        }
                        break;
                    }
                    else if (allDomainNodes[i] != null && !string.IsNullOrEmpty(allDomainNodes[i].Value) && downLoadTypeDic[filename] == -1)
                    {
                        realUrlList[filename] = allDomainNodes[i].Value;
                        break;
                    }
                }

                if (realUrlList[filename] == "")
                {
                    action.Invoke();
                    yield break;
                }

                // A chosen backup becomes the remembered domain only if none is remembered yet.
                if (string.IsNullOrEmpty(TalmenixSigner.NowStandbyDomainUrl))
                {
                    TalmenixSigner.NowStandbyDomainUrl = realUrlList[filename];
                }

                action.Invoke();
            }
        }



        /// <summary>
        /// 根据文件列表，计算出url下载先后开始顺序
        /// </summary>
        /// <returns>The from URL combine.</returns>
        /// <param name="packageDownloader">Package downloader.</param>
        /// <param name="filename">Filename.</param>
        public void DownloadFromUrlCombine(PackageDownloader packageDownloader, string filename)
        {
            // The entry is reset to empty on every call so that a previous result is never reused.
            if (!realUrlList.ContainsKey(filename))
            {
                realUrlList.Add(filename, "");
            }
            else
            {
                realUrlList[filename] = "";
            }

            // An existing type is kept, so a 0 set by an earlier ".org" reset still applies on
            // later calls for this file.
            if (!downLoadTypeDic.ContainsKey(filename))
            {
                downLoadTypeDic.Add(filename, -1);
            }

            if (DomainManager.Ins != null)
            {
                // Every resolution route ends by invoking this callback. The entry's value is used
                // as is, with no check for empty.
                Action callBackDelegate = delegate ()
                {
                    string realUrl;
                    // An earlier request for the same file has taken the entry and started its download.
                    if (!realUrlList.TryGetValue(filename, out realUrl))
                    {
                        return;
                    }
                    // The entry is removed before the download starts, so GetUrlIsFailed reports
                    // true for this file afterwards.
                    ClearRealUrlList(filename);
                    List<string> urlList = new List<string>();
                    urlList.Add(realUrl);
                    // This shared static base URL is overwritten by every download, so the most
                    // recent one wins.
                    Common.CommonBaseUrlName = realUrl;

                    List<string> fileNameList = new List<string>();
                    fileNameList.Add(filename);
                    packageDownloader.StartDownload(urlList, fileNameList, null, null);
                };

                // A remembered "a.org" is cleared and the type is set to 0, which sends the
                // request to UseDomainUrlJsonUrl. With list ["x.com"] that yields "x.com".
                if (!string.IsNullOrEmpty(TalmenixSigner.NowStandbyDomainUrl) && TalmenixSigner.NowStandbyDomainUrl.Contains(".org"))
                {
                    TalmenixSigner.NowStandbyDomainUrl = "";
                    downLoadTypeDic[filename] = 0;//tag请求下载地址
                    Debug.LogError("---------国内, 本地存储的域名包括.org，重置--------- " + filename);
                }


                if (!string.IsNullOrEmpty(TalmenixSigner.NowStandbyDomainUrl) && downLoadTypeDic[filename] == -1)
                {
                    realUrlList[filename] = TalmenixSigner.NowStandbyDomainUrl;
                    // The entry is fixed to the remembered domain before the list loads.
                    // GetDomainUrlJson may then change NowStandbyDomainUrl to the list's first
                    // entry, but that does not alter this entry.
                    GetDomainUrlJson(callBackDelegate);
                }
                else
                {
                    UseDomainUrlJsonUrl(filename, callBackDelegate);
                }
            }
        }
        /// <summary>
        /// Returns true when the file has no entry or an empty one, and false only when a non-empty
        /// URL is stored.
        /// </summary>
        static bool GetUrlIsFailed(string filename)
        {
            if (realUrlList.ContainsKey(filename))
            {
                if (string.IsNullOrEmpty(realUrlList[filename]))
                {
                    return true;
                }

            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After this a new DownloadFromUrlCombine call registers the file again with type -1.
        /// </summary>
        public static void ClearAllDownLoadData(string filename)
        {
            ClearRealUrlList(filename);
            ClearDownLoadTypeDic(filename);
        }

        /// <summary>
        /// Missing names are ignored, so calling this twice is harmless.
        /// </summary>
        public static void ClearRealUrlList(string filename)
        {
            if (realUrlList.ContainsKey(filename))
            {
                realUrlList.Remove(filename);
            }
        }

        /// <summary>
        /// Removing the type resets any ".org" flag (0), so the next registration starts again at
        /// -1.
        /// </summary>
        public static void ClearDownLoadTypeDic(string filename)
        {
            if (downLoadTypeDic.ContainsKey(filename))
            {
                downLoadTypeDic.Remove(filename);
            }
        }
    }

}
