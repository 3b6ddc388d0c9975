/*
 * JSON-based conversion helpers built on Newtonsoft.Json, plus formatting that rounds decimal
 * amounts to at most two places. Object-to-object and object-to-dictionary conversions serialize
 * the input and then deserialize the result, so members are matched by JSON property name.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ToolsCommon.escort.util
{
    public class ConvertUtil
    {

        public static T toObject<T>(string json)
        {

            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Round-trips through JSON, so members of T are filled by name, and members missing from
        /// the source keep their default values.
        /// </summary>
        public static T toObject<T>(object obj)
        {
            return JsonConvert.DeserializeObject<T>(toString(obj));
        }

        public static string toString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Nested objects and arrays come back as JObject and JArray values, not as dictionaries or
        /// lists.
        /// </summary>
        public static Dictionary<String, Object> toDict(object obj)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(obj));
        }


        /// <summary>
        /// The key lookup is case-sensitive, and a null object or a missing key gives "". A string
        /// token gives its raw text, while an object or array gives its JSON text.
        /// </summary>
        public static string getJsonValue(JObject json, string key)
        {
            JToken jtoken = null;
            if (json != null && json.TryGetValue(key, out jtoken))
            {
                return json[key].ToString();
            }
            return "";
        }

        public static string getArrayValue(JArray array, int index, string key)
        {
            // An index outside the array throws. A primitive element, an empty object or a missing
            // key gives "".
            if (array != null && array[index].HasValues && array[index][key] != null)
            {
                return array[index][key].ToString();
            }
            return "";
        }

        /// <summary>
        /// 金额 - 保留两位小数
        /// </summary>
        public static Decimal format(Decimal deci)
        {
            // The "0.##" format rounds to two places and drops trailing zeros, so 3.14159 becomes
            // "3.14" and 2.50 becomes "2.5". Parsing then turns that text back into a decimal.
            return decimal.Parse(deci.ToString("0.##"));
        }

        /// <summary>
        /// 金额 - 保留两位小数
        /// </summary>
        public static string formatToStr(Decimal deci)
        {
            return deci.ToString("0.##");
        }
        /// <summary>
        /// 金额 - 保留两位小数
        /// </summary>
        public static Decimal format(string deci, Decimal val)
        {
            if (Assert.isBlank(deci))
            {
                return val;
            }
            // A non-numeric string throws FormatException from decimal.Parse.
            return decimal.Parse(decimal.Parse(deci).ToString("0.##"));
        }
    }
}
