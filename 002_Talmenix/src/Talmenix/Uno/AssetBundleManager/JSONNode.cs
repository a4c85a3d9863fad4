using Newtonsoft.Json.Linq;

namespace Talmenix.Uno.AssetBundleManager
{
    /// <summary>
    /// A JSON value read through Newtonsoft.Json. A missing key or index gives null.
    /// </summary>
    public class JSONNode
    {
        protected readonly JToken token;

        protected JSONNode(JToken token)
        {
            this.token = token;
        }

        public static JSONNode Parse(string json)
        {
            return Wrap(JToken.Parse(json));
        }

        static JSONNode Wrap(JToken token)
        {
            if (token == null)
            {
                return null;
            }
            return token is JArray ? new JSONArray((JArray)token) : new JSONNode(token);
        }

        /// <summary>
        /// The member of an object; null when the key is missing or this is not an object.
        /// </summary>
        public JSONNode this[string key]
        {
            get { return Wrap(token is JObject ? token[key] : null); }
        }

        /// <summary>
        /// The element of an array; null when the index is out of range or this is not an array.
        /// </summary>
        public JSONNode this[int index]
        {
            get { return Wrap(index >= 0 && index < Count && token is JArray ? token[index] : null); }
        }

        /// <summary>
        /// There is no separate object type: the node itself.
        /// </summary>
        public JSONNode AsObject
        {
            get { return this; }
        }

        /// <summary>
        /// Null when this is not an array.
        /// </summary>
        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        /// <summary>
        /// The text of a string, number or bool; null for JSON null, an object or an array.
        /// </summary>
        public string Value
        {
            get { return token is JValue ? (string)token : null; }
        }

        /// <summary>
        /// The number of elements or members; 0 for a plain value.
        /// </summary>
        public int Count
        {
            get { return token is JContainer ? ((JContainer)token).Count : 0; }
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JArray array) : base(array)
        {
        }
    }
}
