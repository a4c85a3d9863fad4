/*
 * Builds signed requests for resource addresses and domain lookups. Encrypt turns a resource path,
 * plus access and secret keys read from KeyValueList, into an expiry time and a scrambled
 * signature. GetTrueUrl posts these with HttpWebRequest and blocks until it reads the real address
 * from the JSON reply, while CreateWWW sends the same fields as a Unity WWW form that the caller
 * must wait on. Decrypt reverses the scrambling to check a signature's shape. The domain methods
 * post a fixed platform field to their endpoints, and the current domain is kept in AppSettings.
 */
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;



namespace Talmenix.Uno.AssetBundleManager
{


    public static class TalmenixSigner
	{

        public static DomainJsonData jsonData;

        private static string getDomainUrl
        {
            get
            {
                return "http://app.vendor.example/api.php/v3/rs";
            }
        }

        private static string getResRealUrl
        {
            get
            {
                return "http://app.vendor.example/api.php/v3/get_file_url";
            }
        }

        private static string getStandbyDomainUrl
        {
            get
            {
                return "http://backup.vendor.example/api.php/UserNet/bakDomain/flag/1";
            }
        }
        public static string getDomainJsonUrl
        {
            get
            {
                return "http://cache.vendor.example/apijson/3d/resourse_2_0.json";
            }
        }

        // 获取当前域名
        public static string NowStandbyDomainUrl
        {
            // Returns the fallback address until a value has been stored under this key; the
            // setter writes the new value back to AppSettings so later reads return it.
            get { return AppSettings.Current.GetString("h03本地存储的域名", "http://cdn.vendor.example/"); }
            set { AppSettings.Current.SetValue("h03本地存储的域名", value); }
        }

        /// <summary>  
        /// 把资源地址加密成真实的资源地址  
        /// </summary>  
        private static string Encrypt(string resourcePath, out string accessKey, out ulong expires, out string signature, int seconds = 1800)
        {
            // Both keys fall back to empty strings when missing, which still yields a signature;
            // the secret key ends up Base64-encoded as the signature's fourth field.
            accessKey = KeyValueList.GetValue("accessKey", string.Empty);
            var secretKey = KeyValueList.GetValue("secretKey", string.Empty);

            // Expiry is in Unix seconds: with the default 1800, a call made 1,000,000 seconds past
            // the epoch carries Expires=1001800.
            expires = (ulong)(System.DateTime.UtcNow.AddSeconds(seconds) - new System.DateTime(1970, 1, 1)).TotalSeconds;
            resourcePath = System.Uri.EscapeUriString(resourcePath);
            // The plain signature has four '|'-separated fields: the fixed marker that Decrypt
            // checks, the expiry, the escaped path, and the Base64 key.
            signature = string.Format("19700101|{0}|{1}", expires, resourcePath);
            var key = System.Text.Encoding.UTF8.GetBytes(secretKey);


            signature += "|" + System.Convert.ToBase64String(key);

            //加密混淆
            System.Random random = new System.Random((int)expires);
            // Seeding with the expiry makes the swap sequence repeatable for a given Expires
            // value; k lies in 20..49 because the upper bound of Next is exclusive.
            int k = random.Next(20, 50);
            int[] randomSwap = new int[k * 2];
            StringBuilder signatureBuilder = new StringBuilder(signature);
            int signatureLength = signature.Length;
            // Each of the k steps swaps two positions, which may be the same one, and records the
            // pair so that Decrypt can undo the swaps in reverse order.
            for (var i = 0; i < k; i++)
            {
                int randK = random.Next(0, signatureLength);
                int randM = random.Next(0, signatureLength);
                randomSwap[2 * i] = randK;
                randomSwap[2 * i + 1] = randM;
                char charswap = signatureBuilder[randK];
                signatureBuilder[randK] = signatureBuilder[randM];
                signatureBuilder[randM] = charswap;
            }
            // Appends each recorded position as three zero-padded digits, then k itself: for k=20
            // that is 40 positions, so 120 digits, plus 3 digits for the count. Positions stay
            // three digits only while the signature is shorter than 1000 characters, and Decrypt's
            // fixed-width parsing relies on that.
            foreach (int pos in randomSwap)
            {
                signatureBuilder.Append(pos.ToString("000"));
            }
            signatureBuilder.Append(k.ToString("000"));
            signature = signatureBuilder.ToString();
            // The returned URL repeats the fields as a query string; the callers here use only the
            // out values.
            return string.Format(getResRealUrl + "?AccessKey={0}&Expires={1}&Signature={2}", accessKey, expires, signature);
        }

        /// <summary>
        /// 逆向验证 与Encrypt对应
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static bool Decrypt(string message)
        {
            try
            {
                // Keeps only the text after Signature=; if the marker is missing, IndexOf returns
                // -1, the slice starts at offset 9, and the later checks decide the result.
                message = message.Substring(message.IndexOf("Signature=") + "Signature=".Length);

                // The tail layout mirrors Encrypt: the last 3 digits give the swap count n, the 6n
                // digits before them are the position pairs, and the rest is the scrambled
                // signature.
                int strLength = message.Length;
                //最后三位换位置数目
                int swapNum = int.Parse(message.Substring(strLength - 3));
                //前换位置数目 * 6
                string swapNumStr = message.Substring(strLength - swapNum * 6 - 3, swapNum * 6);
                //去掉前换位置字符串
                message = message.Substring(0, strLength - swapNum * 6 - 3);
                StringBuilder signatureBuilder = new StringBuilder(message);
                //换位，相反记住生成顺序，找到匹配字符串[RandK]和[RandM]替换回去，生成顺序的反向
                for (var i = swapNum - 1; i >= 0; i--)
                {
                    // Pair i sits at offset 6i. The swaps are undone from last to first, because
                    // the sequence restores the original text only when it is replayed backwards.
                    int randK = int.Parse(swapNumStr.Substring(6 * i, 3));
                    int randM = int.Parse(swapNumStr.Substring(6 * i + 3, 3));
                    char charswap = signatureBuilder[randK];
                    signatureBuilder[randK] = signatureBuilder[randM];
                    signatureBuilder[randM] = charswap;
                }
                message = signatureBuilder.ToString();
                string[] dateSplit = message.Split(new char[] { '|' });

                // The unscrambled text must start with the fixed marker; a missing fourth field or
                // invalid Base64 throws and is reported as false by the catch.
                if (dateSplit[0] != "19700101")
                {
                    return false;
                }
                byte[] bytes = System.Convert.FromBase64String(dateSplit[3]);
                string tmpKey = Encoding.UTF8.GetString(bytes);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return false;
            }

            return true;
        }

        public static string GetTrueUrl(string resourcePath, int seconds = 1800)
        {
            string accessKey;
            ulong expires;
            string signature;

            // The URL that Encrypt returns is discarded; only the three out values are posted.
            Encrypt(resourcePath, out accessKey, out expires, out signature, seconds);
            // Escaped because the body is built by hand as form-urlencoded data, where Base64
            // characters such as '+' and '=' would otherwise be misread.
            signature = WWW.EscapeURL(signature);
            // 创建连接
            ASCIIEncoding encoding = new ASCIIEncoding();
            string postData = "AccessKey=" + accessKey;
            postData += "&Expires=" + expires.ToString();
            postData += "&Signature=" + (signature);

            byte[] data = encoding.GetBytes(postData);

            string trueUrl = string.Empty;

            // Synchronous request: this blocks the calling thread until the server answers.
            try
            {
                //创建一个HTTP请求  
                HttpWebRequest request = WebRequest.Create(getResRealUrl) as HttpWebRequest;
                //Post请求方式  
                request.Method = "POST";
                //内容类型  
                request.ContentType = "application/x-www-form-urlencoded";
                //设置请求的Content-Length头的值  
                request.ContentLength = data.Length;
                //发送请求  
                //发送数据的时候要用Stream的方式发送，Stream的方式非常好，不用确定发送数据的大小，有多少就发送多少最后关掉流就可以了
                Stream stream = request.GetRequestStream();
                //把数据写进Stream里面，那么向WEB服务器 POST数据的工作就已经完成了
                stream.Write(data, 0, data.Length);
                stream.Close();
                //接收响应  
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);

                //收到的数据是JSON格式，直接用reader.ReadToEnd()读出来也就是返回的JSON
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // 解析
                    JSONNode rootNode = JSONNode.Parse(reader.ReadToEnd());
                    // Reads the url field of the first item in the reply's data array.
                    JSONNode urlNode = rootNode.AsObject["data"].AsArray[0];
                    urlNode = urlNode.AsObject["url"];
                    if (rootNode == null || data == null || string.IsNullOrEmpty(urlNode.Value))
                    {
                        UnityEngine.Debug.LogError("资源地址解析出错：JSONNode解析出错");
                    }

                    // An empty string comes back when the url is empty (after the error log) or
                    // when the status is not OK.
                    trueUrl = urlNode.Value;
                    // 关闭response
                    response.Close();
                }
                else
                {
                    // 关闭response
                    response.Close();
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged and rethrown, so callers must handle network and parsing
                // failures themselves.
                UnityEngine.Debug.LogError("资源地址解析出错 " + e.Message);
                throw;
            }

            return trueUrl;
        }

        public static WWW CreateWWW(string resourcePath, int seconds = 1800)
        {
            string accessKey;
            ulong expires;
            string signature;

            Encrypt(resourcePath, out accessKey, out expires, out signature, seconds);

            // WWWForm encodes the fields itself, so the signature is added unescaped here, unlike
            // in GetTrueUrl.
            WWWForm form = new WWWForm();
            form.AddField("AccessKey", accessKey);
            form.AddField("Expires", expires.ToString());
            form.AddField("Signature", signature);

            // The request starts on construction; the caller yields on or polls the returned WWW
            // to get the response.
            return new WWW(getResRealUrl, form);
        }

        public static WWW GetDomainUrl()
        {
            WWWForm form = new WWWForm();
            // Both domain requests send platform=2 and differ only in their endpoint.
            form.AddField("platform", 2);
            return new WWW(getDomainUrl, form);
        }

        public static WWW GetStandbyDomainUrl()
        {
            WWWForm form = new WWWForm();
            form.AddField("platform", 2);
            return new WWW(getStandbyDomainUrl, form);
        }
        public static int DownLoadFaileTestValue = 0;
    }
}
