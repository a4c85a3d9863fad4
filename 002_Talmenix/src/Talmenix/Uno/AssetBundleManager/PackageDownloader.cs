using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Talmenix.Uno.AssetBundleManager
{
    /// <summary>
    /// Downloads package files from a domain into Application.persistentDataPath.
    /// </summary>
    public class PackageDownloader
    {
        /// <summary>
        /// Downloads urls[i] + Common.DownloadFolder + fileNames[i] to persistentDataPath/fileNames[i], one
        /// file after another. onProgress gets the share of files done (0..1), onComplete runs after the
        /// last one; a failed file is logged and skipped.
        /// </summary>
        public void StartDownload(List<string> urls, List<string> fileNames, Action<float> onProgress = null, Action onComplete = null)
        {
            EasyCoroutine.Ins.StartCoroutine(this, Download(urls, fileNames, onProgress, onComplete));
        }

        IEnumerator Download(List<string> urls, List<string> fileNames, Action<float> onProgress, Action onComplete)
        {
            for (int i = 0; i < fileNames.Count; i++)
            {
                WWW www = new WWW(urls[i] + Common.DownloadFolder + fileNames[i]);
                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogError(www.url + "\n" + www.error);
                }
                else
                {
                    BBFileUtil.WriteAllBytes(Application.persistentDataPath + "/" + fileNames[i], www.bytes);
                }
                www.Dispose();

                if (onProgress != null)
                {
                    onProgress((i + 1f) / fileNames.Count);
                }
            }

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
