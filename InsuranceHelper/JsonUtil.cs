using System.Collections.Generic;
using Newtonsoft.Json;

namespace InsuranceHelper
{
    public class JsonUtil
    {
        public static List<T> DeserializeJsonToList<T>(string json)
        {
            // Invalid JSON throws, and the text "null" gives null instead of a list.
            return JsonConvert.DeserializeObject<List<T>>(json);
        }
    }
}
