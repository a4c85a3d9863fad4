/*
 * Bridges to an Android-side game center through BabyAndroid.CallStatic for the goods list,
 * purchase checks, payment and login state. Each request stores its delegate in a static slot and
 * then calls native code. The reply comes back through the matching *Callback method, which
 * invokes the delegate. Only one request of each kind can wait at a time, because a second call
 * overwrites the first delegate. GCJsonHelper turns the native JSON into arrays, since JsonUtility
 * cannot parse a top-level array.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using Talmenix.Product;

namespace Talmenix.Product
{
	public class GCJsonHelper
    {
        /// <summary>
        /// These wrap the payload into an object whose only field is named "array", matching
        /// NativeDataList&lt;T&gt;.array.
        /// </summary>
        private static string arrayFront = "{\"array\":";
        private static string arrayBottom = "}";
        /// <summary>
        /// 依群友建议加上这样一层处理 可以更好容错 
        /// </summary>
        public static T[] FromJson<T>(string json)
        {
            // Null, empty or one-character input gives null without trying to parse.
            if (string.IsNullOrEmpty(json) || json.Length < 2)
            {
                return null;
            }
            if (json[0] == '[' && json[json.Length - 1] == ']')
            {
                // "[{...}]" becomes {"array":[{...}]}. A bare object "{...}" goes through the else
                // branch and becomes the same shape as a one-element array.
                json = arrayFront + json + arrayBottom;
            }
            else
            {
                json = arrayFront + "[" + json + "]" + arrayBottom;
            }
            try
            {
                NativeDataList<T> wrapper = JsonUtility.FromJson<NativeDataList<T>>(json);
                // An empty array returns null, the same as a parse failure, so callers cannot tell
                // the two apart.
                if (wrapper != null && wrapper.array != null && wrapper.array.Length > 0)
                {
                    return wrapper.array;
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("json = " + json);
                Debug.LogException(ex);
            }
            return null;
        }
    }


    /// <summary>
    /// Fields are private but marked [SerializeField], so JsonUtility fills them by field name. The
    /// incoming JSON keys must match id, goodName, subName, price, num and description.
    /// </summary>
    [System.Serializable]
    public class GoodData
    {
        [SerializeField]
        string id;
        [SerializeField]
        string goodName;
        [SerializeField]
        string subName;
        [SerializeField]
        string price;
        [SerializeField]
        string num;
        [SerializeField]
        string description;

        public string ID
        {
            get { return id; }
        }

        public string GoodName
        {
            get { return goodName; }
        }

        public string SubName
        {
            get { return subName; }
        }

        public string Price
        {
            get { return price; }
        }

        public string Num
        {
            get { return num; }
        }
        public string Description
        {
            get { return description; }
        }
    }

    /// <summary>
    /// The field name must stay "array" to match the wrapper text built in GCJsonHelper.
    /// </summary>
    public class NativeDataList<T>
    {
        [SerializeField]
        public T[] array;
    }

    public class PluginGameCenter
    {

        /// <summary>
        /// One pending delegate for each request kind, shared by all callers.
        /// </summary>
        static UnityAction<string> postGoodsCallback;
        static UnityAction<string> checkPayCallback;
        static UnityAction<string> payCallback;
        static UnityAction<string> userCallback;

        //游戏里面的回调
        public static void setUserCallback(UnityAction<string> callback)
        {
            userCallback = callback;
            // The current login state is reported right away as "1" or "0", and later changes
            // arrive through UserCallback.
            if (IsLogin())
            {
                callback("1");
            }
            else
            {
                callback("0");
            }
        }

        public static GoodData[] GetGoodsData()
        {
            string response = BabyAndroid.CallStatic<string>("getLYGoodsData");
            // A null or empty native response makes FromJson return null, which is logged and
            // returned as-is.
            GoodData[] datas = GCJsonHelper.FromJson<GoodData>(response);
            if (datas == null || datas.Length == 0)
            {
                Debug.LogError("GetGoodsData is null");
            }
            else
            {
                Debug.LogError("GetGoodsData,name:" + datas[0].GoodName + ",price:" + datas[0].Price);
            }
            return datas;
        }

        public static void PostGoodsData(UnityAction<string> callback)
        {
            Debug.LogWarning("PostGoodsData");
            // The delegate is stored before the native call, so the slot is already set when a
            // reply is delivered.
            postGoodsCallback = callback;
            BabyAndroid.CallStatic("postLYGoodsList");
        }

        public static void CheckPay(string goodsId, UnityAction<string> callback)
        {
            Debug.LogWarning("CheckPay" + goodsId);
            checkPayCallback = callback;
            BabyAndroid.CallStatic("checkLYPay", goodsId);
        }

        public static void ShowUserInfo()
        {
            // Opens the game center with an empty goods id. Pay uses the same native entry point
            // with a real id.
            Launch(string.Empty);
        }

        public static void Pay(string goodsId, UnityAction<string> callback)
        {
            payCallback = callback;
            Launch(goodsId);
        }

        public static bool IsLogin()
        {
            return BabyAndroid.CallStatic<bool>("isLoginLY");
        }

        static void Launch(string goodsId)
        {
            Debug.LogWarning("Launch" + goodsId);
            BabyAndroid.CallStatic("launchLYGameCenter", goodsId);
        }

        public static void PostGoodsDataCallback(string callback)
        {
            Debug.LogWarning("PostGoodsDataCallback" + callback);
            // Each reply is delivered once and then the slot is cleared. A reply with no pending
            // delegate is dropped.
            if (postGoodsCallback != null)
            {
                postGoodsCallback(callback);
                postGoodsCallback = null;
            }
        }

        public static void CheckPayCallback(string callback)
        {
            Debug.LogWarning("CheckPayCallback" + callback);
            if (checkPayCallback != null)
            {
                checkPayCallback(callback);
                checkPayCallback = null;
            }
        }

        public static void PayCallback(string callback)
        {
            Debug.LogWarning("PayCallback" + callback);
            if (payCallback != null)
            {
                payCallback(callback);
                payCallback = null;
            }
        }

        public static void UserCallback(string callback)
        {
            Debug.LogWarning("UserCallback" + callback);
            // This delegate is not cleared, so it gets every user update until setUserCallback
            // replaces it.
            if (userCallback != null)
            {
                userCallback(callback);
            }
        }
    }
}
