/*
 * Sends form-encoded POST requests to the remote API through one shared HttpClient. getInstance
 * creates that client and the singleton under a lock on first use. post attaches the access token
 * from ConstantUrl and serializes the request's public properties to JSON, turning null strings
 * into empty ones. It then flattens the result into key=value pairs joined by & and returns the
 * raw response body. post reports failures through its out error string instead of throwing, and
 * logs both the parameters and the response.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Web;
using ToolsCommon.escort.util;

namespace MiteDex.pda.util
{
    public class HttpUtil
    {
        /// <summary>
        /// 用于线程锁的对象
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// HttpClient
        /// </summary>
        private static HttpClient httpClient = null;
        /// <summary>
        /// 实例
        /// </summary>
        private static HttpUtil instance = null;

        /// <summary>
        /// This encoding is used for the form body that post builds.
        /// </summary>
        private static Encoding encode = Encoding.UTF8;

        static HttpUtil()
        {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }

          /// <summary>
        /// 获取实例对象
        /// </summary>
        /// <returns></returns>
        public static HttpUtil getInstance()
        {
            //如果以前没有定义过HttpClient的对象则重新定义
            lock (lockObj)
            {
                // The client and the instance are created together when either is null and then
                // reused. The client has a 10-second timeout, and a request that exceeds it throws
                // inside post and is reported through error. If creation throws, the exception is
                // logged and the current instance, possibly null, is returned.
                try
                {
                    if (instance == null || httpClient == null)
                    {
                        httpClient = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.None });
                        httpClient.Timeout = TimeSpan.FromSeconds(10);
                        httpClient.DefaultRequestHeaders.Add("Accept", "*/*");
                        httpClient.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/101.0.4951.54 Safari/537.36");
                        instance = new HttpUtil();
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.error("创建实例异常", ex);
                }
                return instance;
            }
        }

        public void setHeader(string key, string val)
        {
            // This uses the shared client, so getInstance must have created it first. Adding the
            // same key twice adds a second value rather than replacing the first.
            httpClient.DefaultRequestHeaders.Add(key, val);
        }

        /// <summary>
        /// Turns one form value into URL-encoded UTF-8 text. Null becomes an empty string, an
        /// OrderInfo is converted with ConvertUtil.toString, and anything else uses ToString. For
        /// example, "a b&amp;c" is sent as "a+b%26c".
        /// </summary>
        private static String Encode(object content)
        {
            if (Assert.isNull(content))
            {
                return string.Empty;
            }
            string text = string.Empty;
            if (content.GetType() == typeof(request.order.OrderInfo))
            {
                text = ConvertUtil.toString(content);
            }
            else
            {
                text = content.ToString();
            }
            return HttpUtility.UrlEncode(text, Encoding.UTF8);
        }

        /// <summary>
        /// post's serializer uses this resolver so that the request's null string properties come
        /// out as empty strings. Only public properties are included, because the list comes from
        /// type.GetProperties.
        /// </summary>
        public class NullToEmptyStringResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                return type.GetProperties()
                        .Select(p => {
                            var jProperty = base.CreateProperty(p, memberSerialization);
                            jProperty.ValueProvider = new NullToEmptyStringValueProvider(p);
                            return jProperty;
                        }).ToList();
            }
        }
        public class NullToEmptyStringValueProvider : IValueProvider
        {
            System.Reflection.PropertyInfo _MemberInfo;
            public NullToEmptyStringValueProvider(System.Reflection.PropertyInfo memberInfo)
            {
                _MemberInfo = memberInfo;
            }

            /// <summary>
            /// Reads the property by reflection and substitutes "" only for a null string. Nulls of
            /// other types and all non-null values pass through unchanged.
            /// </summary>
            public object GetValue(object target)
            {
                object result = _MemberInfo.GetValue(target, null);
                if (_MemberInfo.PropertyType == typeof(string) && result == null)
                    result = "";
                return result;
            }

            public void SetValue(object target, object value)
            {
                _MemberInfo.SetValue(target, value, null);
            }
        }



        /// <summary>
        /// Returns the response body text, or an empty string when the request fails before a
        /// response is read. The access token is copied from ConstantUrl onto the request, and a
        /// GUID traceID is filled in only when none is set.
        /// </summary>
        public string post(string url,request.BaseRequest request,out string error)
        {
            error = "";
            string result = "";
            try
            {
                LogUtil.info($"{url} 请求参数：{ConvertUtil.toString(request)}");
                request.accessToken = ConstantUrl.accessToken;
                if (Assert.isBlank(request.traceID))
                {
                    request.traceID = Guid.NewGuid().ToString();
                }
                var jsonSettings = new JsonSerializerSettings();
                jsonSettings.ContractResolver = new NullToEmptyStringResolver();
                // Serializing with the null-to-empty resolver and reading the JSON back as a
                // dictionary makes each top-level property one form field.
                Dictionary<string, object> bodyVars = ConvertUtil.toObject<Dictionary<string, object>>(JsonConvert.SerializeObject(request, jsonSettings));

                string str = "";
                // Fields are written as key=value& and the trailing & is trimmed, so two fields
                // give "a=1&b=2".
                foreach (KeyValuePair<string, Object> kv in bodyVars)
                {
                    str += $"{kv.Key}={Encode(kv.Value)}&";
                }
                if (!string.IsNullOrEmpty(str))
                {
                    str = str.TrimEnd('&');
                }
                HttpContent httpContent = new StringContent(str, encode);
                httpContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");

                // The call blocks on .Result. A status other than 200 sets error to the status
                // name, such as NotFound, but the body is still read and returned. Callers must
                // check error before trusting the result.
                using (HttpResponseMessage httpResponse = httpClient.PostAsync(url, httpContent).Result)
                {
                    if (httpResponse != null)
                    {
                        if (httpResponse.StatusCode != HttpStatusCode.OK)
                        {
                            error = httpResponse.StatusCode.ToString();
                        }
                        using (HttpResponseMessage responseMessage = httpResponse)
                        {
                            result = responseMessage.Content.ReadAsStringAsync().Result;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                error = "服务器访问异常:" + exc.Message;
                LogUtil.error($"http sync post request error", exc);
            }
            finally
            {
                // This runs on both success and failure and logs whatever result holds at that
                // point.
                LogUtil.info($"{url} 请求返回值：{result}");
            }
            return result;
        }
    }
}
