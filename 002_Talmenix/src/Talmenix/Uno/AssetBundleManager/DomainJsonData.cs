/*
 * Parses a domain-list reply of the form {"data":[{"domian":[...]}]} into a list of domain
 * strings, reading only the first element of "data".
 */
using System.Collections.Generic;

namespace Talmenix.Uno.AssetBundleManager
{
    public class DomainJsonData
    {
        public DomainItemData datas;
        public DomainJsonData()
        {
        }
        public DomainJsonData(string wwwText)
        {
            JSONNode domainInfoJson = JSONNode.Parse(wwwText);
            JSONArray arr = domainInfoJson.AsObject["data"].AsArray;
            // When "data" is an empty array, datas stays null.
            if (arr.Count == 0)
            {
                return;
            }
            datas = new DomainItemData(arr[0]);
        }
    }

    public class DomainItemData
    {
        public List<string> domains = new List<string>();

        public DomainItemData(JSONNode node)
        {

            JSONArray domainNode = node.AsObject["domian"].AsArray;
            for (int i = 0; i < domainNode.Count; i++)
            {
                domains.Add(domainNode[i].Value);
            }
        }
    }

}
