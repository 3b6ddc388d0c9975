// Stand-in for the maker's cloud that EscortService (004_EscortServiceescort, src/cloud/** and
// util/HttpUtil.cs) calls at the OnlineUrl addresses under {baseUrl}/api/: agent sign-in, shop heartbeat,
// order upload, command pull, command results and log upload, software version check and download.
// It reads the JSON of BaseRequest {body, version, macSerial} (the log upload comes as multipart form)
// and answers BaseResponse {code, message, msg, data}, code 200 on success. Agents, queued commands and
// versions are seeded from cloud-data.json beside it (or the file named on the command line); the
// version packages lie in packages/<softType>/<path> beside that file. Each command is handed out once.
// What it got (beats, orders, command results, uploads) is kept in public lists.
// It does not grant the shop's licence: shop/register and shop/store-info are always refused.
// Run: mono CloudServer.exe <port> [cloud-data.json]   (listens on http://127.0.0.1:<port>/api/)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public class CloudHttpServer
    {
        private const int SUCCESS = 200, BUSINESS_FAIL = 501;

        /// <summary>A file posted to cmd/upload-task with its form fields.</summary>
        public class Upload
        {
            public Dictionary<string, string> fields = new Dictionary<string, string>();
            public string fileName;
            public byte[] content;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly object lockObj = new object();
        private readonly List<JObject> agents;
        private readonly List<JObject> commands;
        private readonly List<JObject> versions;
        private readonly string packageDir;

        // What it got, in arrival order: the BaseRequest of each beat, each OrderBO, each ShopCmdBO
        // with its result, each upload. Lock the list while reading it.
        public readonly List<JObject> beats = new List<JObject>();
        public readonly List<JObject> orders = new List<JObject>();
        public readonly List<JObject> taskResults = new List<JObject>();
        public readonly List<Upload> uploads = new List<Upload>();

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CloudServer.exe <port> [cloud-data.json]");
                Environment.Exit(2);
            }
            start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            Console.WriteLine($"cloud stand-in listening on http://127.0.0.1:{args[0]}/api/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts a server on 127.0.0.1:port from the data file (cloud-data.json beside this assembly when null).</summary>
        public static CloudHttpServer start(int port, string dataFile = null)
        {
            dataFile = Path.GetFullPath(dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cloud-data.json"));
            CloudHttpServer server = new CloudHttpServer(JObject.Parse(File.ReadAllText(dataFile, Encoding.UTF8)),
                Path.Combine(Path.GetDirectoryName(dataFile), "packages"));
            server.listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.listener.Start();
            new Thread(server.serve) { IsBackground = true }.Start();
            return server;
        }

        public void stop()
        {
            listener.Close();
        }

        /// <summary>Queues a command (ShopCmdBO) for cmd/store-task to hand out.</summary>
        public void queue(string id, string type, string command)
        {
            lock (lockObj)
            {
                commands.Add(new JObject { ["id"] = id, ["type"] = type, ["command"] = command });
            }
        }

        private CloudHttpServer(JObject data, string packageDir)
        {
            agents = data["agents"].Children<JObject>().ToList();
            commands = data["commands"].Children<JObject>().ToList();
            versions = data["versions"].Children<JObject>().ToList();
            this.packageDir = packageDir;
        }

        private void serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.Abort();
                }
            }
        }

        private void handle(HttpListenerContext context)
        {
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            string path = context.Request.Url.AbsolutePath;
            object answer;
            lock (lockObj)
            {
                answer = path == "/api/cmd/upload-task"
                    ? upload(context.Request.ContentType ?? "", body)
                    : dispatch(path, JObject.Parse(Encoding.UTF8.GetString(body)));
            }
            byte[] bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(answer == null ? "" : ((JObject)answer).ToString(Formatting.None));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = answer is byte[] ? "application/octet-stream" : "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The answer to one call: a BaseResponse, a package's bytes, or null (404).</summary>
        private object dispatch(string path, JObject request)
        {
            JToken body = request["body"];
            switch (path)
            {
                case "/api/account/agent-login":
                    return agentLogin(body as JObject);
                case "/api/shop/register":
                case "/api/shop/store-info":
                    return fail("云端替身不授予门店许可，门店注册与还原不可用");
                case "/api/shop/store-beat":
                    lock (beats) beats.Add(request);
                    return ok(null);
                case "/api/order/batch-add":
                    if (!(body is JArray list))
                    {
                        return fail("订单不能为空");
                    }
                    lock (orders) orders.AddRange(list.Children<JObject>());
                    return ok(null);
                case "/api/cmd/store-task":
                    JObject cmd = commands.FirstOrDefault();
                    if (cmd != null)
                    {
                        commands.RemoveAt(0);
                    }
                    return ok(cmd);
                case "/api/cmd/store-task-result":
                    if (!(body is JObject result) || string.IsNullOrEmpty((string)result["id"]))
                    {
                        return fail("任务编号不能为空");
                    }
                    lock (taskResults) taskResults.Add(result);
                    return ok(null);
                case "/api/soft-version/check":
                    string softType = body?.Type == JTokenType.String ? (string)body : null;
                    JObject newest = versions.Where(v => (string)v["softType"] == softType)
                        .OrderByDescending(v => (int)v["version"]).FirstOrDefault();
                    return newest == null ? fail("暂无可用版本") : ok(newest);
                case "/api/soft-version/download":
                    JObject held = versions.FirstOrDefault(v => body is JObject bo
                        && (string)v["softType"] == (string)bo["softType"] && (string)v["path"] == (string)bo["path"]);
                    string file = held == null ? null : Path.Combine(packageDir, (string)held["softType"], (string)held["path"]);
                    return file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
                default:
                    return null;
            }
        }

        private JObject agentLogin(JObject bo)
        {
            JObject agent = agents.FirstOrDefault(a => bo != null && (string)a["loginCode"] == (string)bo["loginCode"]);
            if (agent == null || (string)agent["loginPwd"] != (string)bo["loginPwd"])
            {
                return fail("账号或密码错误");
            }
            JObject data = (JObject)agent.DeepClone();
            data.Remove("loginPwd");
            return ok(data);
        }

        /// <summary>cmd/upload-task: a multipart form with text fields and one file part.</summary>
        private JObject upload(string contentType, byte[] body)
        {
            Match boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)\"?");
            if (!boundary.Success)
            {
                return fail("缺少上传文件");
            }
            // Latin-1 maps each byte to one char, so the parts can be cut as text and turned back into bytes.
            Encoding latin1 = Encoding.GetEncoding(28591);
            Upload upload = new Upload();
            foreach (string part in latin1.GetString(body).Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0)
                {
                    continue;
                }
                string headers = part.Substring(0, split);
                string value = part.Substring(split + 4);
                value = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                string name = Regex.Match(headers, "name=\"?([^\";\r\n]+)\"?").Groups[1].Value;
                Match fileName = Regex.Match(headers, "filename=\"?([^\";\r\n]+)\"?");
                if (fileName.Success)
                {
                    upload.fileName = fileName.Groups[1].Value;
                    upload.content = latin1.GetBytes(value);
                }
                else if (name != "")
                {
                    upload.fields[name] = Encoding.UTF8.GetString(latin1.GetBytes(value));
                }
            }
            if (upload.content == null)
            {
                return fail("缺少上传文件");
            }
            lock (uploads) uploads.Add(upload);
            return ok(null);
        }

        private static JObject ok(JToken data)
        {
            return new JObject { ["code"] = SUCCESS, ["message"] = "success", ["msg"] = "success", ["data"] = data };
        }

        private static JObject fail(string msg)
        {
            return new JObject { ["code"] = BUSINESS_FAIL, ["message"] = msg, ["msg"] = msg, ["data"] = null };
        }
    }
}
