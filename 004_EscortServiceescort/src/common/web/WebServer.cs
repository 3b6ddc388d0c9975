/*
 * Runs one static HTTP server. POST paths are looked up in a fixed table of handlers; each takes
 * the raw request body and returns a BaseResponse, which is sent as UTF-8 JSON. GET serves files
 * only from the soft-upgrade folder under the current directory. start must run before stop, and
 * stop does nothing when no server was made or it is no longer listening.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EscortService.escort.common.socket.service;
using EscortService.escort.common.web.response;
using EscortService.escort.service.kds;
using EscortService.escort.service.pda;
using ToolsCommon.escort.util;
using WebSocketSharp.Server;

namespace EscortService.escort.common.web
{
    /// <summary>
    /// Serves the order pads (POST /pda/{name}) and kitchen screens (POST /kds/{name}): the body is
    /// the handler's JSON and the answer its BaseResponse as JSON. The screens also connect to /ws,
    /// where MessageService pushes its messages. GET /soft-upgrade/... answers the packages that
    /// OnlineVersionService saved there, which /pda/checkVersion points the order pads to.
    /// </summary>
    public class WebServer
    {
        private static HttpServer server;

        /// <summary>
        /// Keys are exact, case-sensitive paths; a path not listed gets HTTP 404 with a PARAM_ERROR
        /// body.
        /// </summary>
        private static readonly Dictionary<string, Func<string, BaseResponse>> handlers = new Dictionary<string, Func<string, BaseResponse>>
        {
            { "/pda/enrollDevice", FunctionService.enrollDevice },
            { "/pda/loadConfig", FunctionService.loadConfig },
            { "/pda/checkVersion", FunctionService.checkVersion },
            { "/pda/peopleLogin", FunctionService.peopleLogin },
            { "/pda/softLog", FunctionService.softLog },
            { "/pda/downData", DownLoadService.downData },
            { "/pda/limitMenu", DownLoadService.limitMenu },
            { "/pda/dishOrder", OrderDishService.dishOrder },
            { "/pda/queryOrder", OrderOptionService.queryOrder },
            { "/pda/printOrder", OrderOptionService.printOrder },
            { "/pda/cancelOrder", OrderOptionService.cancelOrder },
            { "/pda/modifyOrder", OrderOptionService.modifyOrder },
            { "/kds/waiterLogin", KdsPowerOrderService.waiterLogin },
            { "/kds/orderQuery", KdsPowerOrderService.orderQuery },
            { "/kds/orderOption", KdsPowerOrderService.orderOption },
            { "/kds/checkDataChange", checkDataChange }
        };

        public static void start(int port)
        {
            server = new HttpServer(port);
            server.AddWebSocketService<MessageService>("/ws");
            server.OnPost += (sender, e) =>
            {
                // AbsolutePath leaves out the query string, so /pda/loadConfig?x=1 still reaches
                // its handler.
                string path = e.Request.Url.AbsolutePath;
                BaseResponse response;
                if (handlers.ContainsKey(path))
                {
                    string body;
                    // The body is always decoded as UTF-8, whatever charset the client declares.
                    using (StreamReader reader = new StreamReader(e.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    response = handlers[path](body);
                }
                else
                {
                    // Unknown paths still get a JSON body: HTTP status 404, with code 401 inside.
                    e.Response.StatusCode = 404;
                    response = ResponseBuilder.fail(ResponseCode.PARAM_ERROR, "接口不存在:" + path);
                }
                // The length is the byte count, not the string length, since Chinese text takes
                // several bytes per character in UTF-8.
                byte[] content = Encoding.UTF8.GetBytes(ConvertUtil.toString(response));
                e.Response.ContentType = "application/json; charset=utf-8";
                e.Response.ContentLength64 = content.Length;
                e.Response.Close(content, true);
            };
            server.OnGet += (sender, e) =>
            {
                // The trailing separator keeps a sibling folder such as soft-upgrade2 from passing
                // the prefix test below.
                string root = Path.GetFullPath("soft-upgrade") + Path.DirectorySeparatorChar;
                // Example: /soft-upgrade/app%201.apk unescapes to soft-upgrade/app 1.apk and
                // resolves inside root; a path resolving outside root, or the folder itself (no
                // trailing separator), fails StartsWith and gets 404.
                string file = Path.GetFullPath(Uri.UnescapeDataString(e.Request.Url.AbsolutePath).TrimStart('/'));
                if (!file.StartsWith(root) || !File.Exists(file))
                {
                    e.Response.StatusCode = 404;
                    e.Response.Close();
                    return;
                }
                // The whole file is read into memory before it is sent.
                byte[] content = File.ReadAllBytes(file);
                e.Response.ContentType = "application/octet-stream";
                e.Response.ContentLength64 = content.Length;
                e.Response.Close(content, true);
            };
            server.Start();
            LogUtil.info("web服务启动，端口：" + port);
        }

        public static void stop()
        {
            if (Assert.isNotNull(server) && server.IsListening)
            {
                server.Stop();
            }
        }

        /// <summary>
        /// Fits KdsTvOrderService.checkDataChange to the handler signature; the request body is
        /// ignored, and a non-blank error becomes a BUSINESS_FAIL (501) response.
        /// </summary>
        private static BaseResponse checkDataChange(string param)
        {
            string error;
            var data = KdsTvOrderService.checkDataChange(out error);
            return Assert.isBlank(error) ? ResponseBuilder.succ(data) : ResponseBuilder.fail(error);
        }
    }
}
