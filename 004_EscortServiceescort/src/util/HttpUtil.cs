/*
 * Wraps one shared HttpClient behind a lazily created singleton and offers blocking GET, JSON
 * POST, multipart upload and download calls. Every request method waits on the async result, logs
 * and swallows exceptions, and returns an empty string or false; some also pass a message back
 * through error. The POST-based calls stamp the outgoing data with the machine's system id from
 * LocalUtil, and all but syncDown also add the version text. Headers added with setHeader go on
 * the shared client, so they apply to every later request.
 */
using EscortService.escort.common.web.request;
using EscortService.escort.util;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Web;
using ToolsCommon.escort.util;

namespace EscortService.escort.util
{
    public class HttpUtil
    {
        /// <summary>
        /// Guards creation of httpClient and instance together, so concurrent first calls build
        /// only one client.
        /// </summary>
        private static readonly object lockObj = new object();
        private static HttpClient httpClient = null;
        private static HttpUtil instance = null;

        private static Encoding encode = Encoding.UTF8;
        static HttpUtil()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// Builds the client only when either static is null, with a 10-second timeout and
        /// browser-like default headers. If construction throws, the error is logged and the
        /// existing instance, possibly null, is returned.
        /// </summary>
        public static HttpUtil getInstance()
        {
            lock (lockObj)
            {
                try
                {
                    if (instance == null || httpClient == null)
                    {
                        HttpClientHandler clientHandler = new HttpClientHandler();
                        clientHandler.AutomaticDecompression = DecompressionMethods.None;
                        
                        httpClient = new HttpClient(clientHandler);
                        //设置10秒超时时间
                        httpClient.Timeout = TimeSpan.FromSeconds(10);
                        httpClient.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/101.0.4951.54 Safari/537.36");
                        httpClient.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                        instance = new HttpUtil();
                    }
                }
                catch (Exception e)
                {
                    LogUtil.error("创建实例异常", e);
                }
                return instance;
            }
        }
        /// <summary>
        /// Adds to the shared default headers, which affects all later requests; adding the same
        /// key again does not replace the earlier value.
        /// </summary>
        public void setHeader(string key, string val)
        {
            httpClient.DefaultRequestHeaders.Add(key, val);
        }

        /// <summary>
        /// get
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string get(string url)
        {
            return get(url, null);
        }
        /// <summary>
        /// get
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        public string get(string url, Dictionary<string, string> body)
        {
            string result = "";
            try
            {
                HttpResponseMessage response;

                // Each key and value is URL-encoded as UTF-8 and the pairs are joined by &; for
                // example {a: "1 2", b: "x"} becomes url?a=1+2&b=x. Without a body the url is used
                // as given.
                if (body != null && body.Count > 0)
                {
                    string urlParams = "";
                    foreach (KeyValuePair<string, string> b in body)
                    {
                        urlParams += string.Format("{0}={1}&", Encode(b.Key, encode), Encode(b.Value, encode));
                    }
                    if (!string.IsNullOrEmpty(urlParams))
                    {
                        urlParams = urlParams.TrimEnd('&');
                    }

                    url = url + "?" + urlParams;
                }

                // Blocks on the async call. A timeout surfaces as an exception that is logged,
                // leaving the empty result.
                response = httpClient.GetAsync(url).Result;

                // Non-success statuses return an empty string, indistinguishable from an empty
                // body.
                if (response.IsSuccessStatusCode)
                {
                    using (StreamReader sr = new StreamReader(response.Content.ReadAsStreamAsync().Result, encode))
                    {
                        result = sr.ReadToEnd();
                    }
                }

            }
            catch (Exception e)
            {
                LogUtil.error("http get request error", e);
            }
            return result;
        }

        /// <summary>
        /// 同步POST
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string syncPost(string url, BaseRequest request, out string error)
        {
            error = "";
            string responseText = "";
            try
            {
                // Overwrites version and macSerial on the caller's request before serializing it,
                // so any values the caller set there are lost.
                request.version = LocalUtil.versionText;
                request.macSerial = LocalUtil.getSystemId();

                HttpResponseMessage response = httpClient.PostAsync(url, new StringContent(ConvertUtil.toString(request),encode)).Result;
                // Only 200 counts as success. Any other status returns an empty string while error
                // stays blank, so a blank error alone does not mean a body arrived.
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    using (response)
                    {
                        responseText = response.Content.ReadAsStringAsync().Result;
                    }
                }

            }
            catch (Exception e)
            {
                error = "服务器访问异常:" + e.Message;
                LogUtil.error("http sync post request error", e);
            }
            return responseText;
        }

        /// <summary>
        /// Serializes the dictionary with ConvertUtil after requisiteParams adds its keys; non-200
        /// replies and exceptions both give an empty string.
        /// </summary>
        public string syncPost(string url, Dictionary<string, object> body)
        {
            string result = "";
            try
            {
                requisiteParams(body);

                HttpResponseMessage response = httpClient.PostAsync(url, new StringContent(ConvertUtil.toString(body), encode)).Result;
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    using (response)
                    {
                        result = response.Content.ReadAsStringAsync().Result;
                    }
                }

            }
            catch (Exception e)
            {
                LogUtil.error("http sync post request error", e);
            }
            return result;
        }


        /// <summary>
        /// Sends each body entry as a string form field, with null values sent as empty, plus the
        /// file bytes under the field name file with the original file name. The whole file is read
        /// into memory first.
        /// </summary>
        public string upload(string url, Dictionary<string, object> body, string filePath)
        {
            string result = "";
            try
            {
                HttpResponseMessage response = null;
                requisiteParams(body);

                using (MultipartFormDataContent content = new MultipartFormDataContent())
                {
                    
                    foreach (KeyValuePair<string, object> kv in body)
                    {
                        content.Add(new StringContent(kv.Value?.ToString()??"", encode), kv.Key);
                    }

                    string fileName = Path.GetFileName(filePath);
                    content.Add(new ByteArrayContent(File.ReadAllBytes(filePath)), "file", fileName);
                    response = httpClient.PostAsync(url, content).Result;
                }
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    using (response)
                    {
                        result = response.Content.ReadAsStringAsync().Result;
                    }
                }

            }
            catch (Exception e)
            {
                LogUtil.error("http sync post upload request error", e);
            }
            return result;
        }

        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="url"></param>
        /// <param name="request"></param>
        /// <param name="savePath"></param>
        /// <returns></returns>
        public bool syncDown(string url, BaseRequest request, string savePath, out string error)
        {
            error = "";
            try
            {
                // Creates the folder for savePath when it is missing.
                string dir = Path.GetDirectoryName(savePath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // Unlike syncPost, only macSerial is stamped here; version keeps whatever the
                // caller set.
                request.macSerial = LocalUtil.getSystemId();

                HttpResponseMessage response = httpClient.PostAsync(url, new StringContent(ConvertUtil.toString(request), encode)).Result;
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    using (response)
                    {
                        // File.Create overwrites any existing file at savePath, and true is
                        // returned only after the whole body has been copied.
                        using (FileStream fileStream = File.Create(savePath))
                        {
                            response.Content.ReadAsStreamAsync().Result.CopyTo(fileStream);
                            return true;
                        }
                    }
                }
                else
                {
                    error = "文件下载失败";
                    LogUtil.error("http sync post download error");
                }

            }
            catch (Exception e)
            {
                error = "服务器访问异常:" + e.Message;
                LogUtil.error("http sync post request error", e);
            }
            return false;
        }


        /// <summary>
        /// Adds to the caller's dictionary with Add. A body that already holds version or systemId,
        /// or one reused for a second call, therefore throws and the request is not sent.
        /// </summary>
        private void requisiteParams(Dictionary<string, object> body)
        {
            body.Add("version", LocalUtil.versionText);
            body.Add("systemId", LocalUtil.getSystemId());

        }

        /// <summary>
        /// Any non-null encoding switches to URL encoding, always as UTF-8 whichever encoding is
        /// passed; a null encoding returns the text unchanged.
        /// </summary>
        private static string Encode(string content,  Encoding encode = null)
        {
            if (encode == null)
            {
                return content;
            }
            else
            {
                return HttpUtility.UrlEncode(content, Encoding.UTF8);
            }
        }
    }
}
