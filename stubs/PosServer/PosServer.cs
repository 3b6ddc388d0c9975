// Stand-in for the restaurant POS's HTTP API that MiteDex (002_MiteDexpda) calls under {baseUrl}/saas/:
// employee login, foods, order notes, table status, open table (KT), submit order, query order, cancel
// dishes (TC) and print count. It keeps the shop, employees, foods, notes, areas, tables and orders in
// memory, seeded from pos-data.json beside it (or the file named on the command line), reads MiteDex's
// form-encoded fields (nested objects arrive as JSON text in a field) and answers
// {code, success, msg, data}, code "000" on success. Calls other than login need an accessToken that
// a login handed out. A post to the bare address (MiteDex's connection test) answers with the shop.
// Run: mono PosServer.exe <port> [data.json]   (listens on http://127.0.0.1:<port>/)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer
{
    public class PosHttpServer
    {
        private const string SUCCESS = "000", FAIL = "999", NO_TOKEN = "401";
        private const int FREE = 10, OPENED = 20;

        private class Order
        {
            public string saasOrderKey, createBy, startTime;
            public List<JObject> lines = new List<JObject>();
            public HashSet<string> batches = new HashSet<string>();
            public int printCount;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly object lockObj = new object();
        private readonly JObject shop;
        private readonly Dictionary<string, JObject> employees, areas;
        private readonly List<JObject> foods, tables;
        private readonly JArray notes;
        private readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
        // accessToken -> empCode
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private int orderSeq, itemSeq;

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: PosServer.exe <port> [data.json]");
                Environment.Exit(2);
            }
            start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            Console.WriteLine($"POS stand-in listening on http://127.0.0.1:{args[0]}/saas/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts a server on 127.0.0.1:port from the data file (pos-data.json in the program's folder when null).</summary>
        public static PosHttpServer start(int port, string dataFile = null)
        {
            dataFile = dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pos-data.json");
            PosHttpServer server = new PosHttpServer(JObject.Parse(File.ReadAllText(dataFile, Encoding.UTF8)));
            server.listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.listener.Start();
            new Thread(server.serve) { IsBackground = true }.Start();
            return server;
        }

        public void stop()
        {
            listener.Close();
        }

        /// <summary>How many times the order's bill was printed (updatePrintCount), -1 for an unknown order.</summary>
        public int printCount(string saasOrderKey)
        {
            lock (lockObj)
            {
                return orders.TryGetValue(saasOrderKey, out Order order) ? order.printCount : -1;
            }
        }

        private PosHttpServer(JObject data)
        {
            shop = (JObject)data["shop"];
            employees = data["employees"].Children<JObject>().ToDictionary(e => (string)e["empCode"]);
            areas = data["areas"].Children<JObject>().ToDictionary(a => (string)a["areaID"]);
            foods = data["foods"].Children<JObject>().ToList();
            notes = (JArray)data["notes"];
            tables = data["tables"].Children<JObject>().ToList();
            foreach (JObject seed in data["orders"].Children<JObject>())
            {
                Order order = new Order { saasOrderKey = (string)seed["saasOrderKey"], createBy = (string)seed["createBy"], startTime = (string)seed["startTime"] };
                foreach (JObject line in seed["foodLst"].Children<JObject>())
                {
                    order.lines.Add(storedLine(line));
                }
                orders[order.saasOrderKey] = order;
                orderSeq = Math.Max(orderSeq, int.Parse(order.saasOrderKey.Substring(order.saasOrderKey.Length - 4)));
            }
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
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            NameValueCollection form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
            JObject answer;
            lock (lockObj)
            {
                answer = dispatch(context.Request.Url.AbsolutePath, form);
            }
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "" : answer.ToString(Formatting.None));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JObject dispatch(string path, NameValueCollection form)
        {
            const string prefix = "/saas/";
            if (path == "/")
            {
                return ok(shop);
            }
            if (!path.StartsWith(prefix))
            {
                return null;
            }
            string action = path.Substring(prefix.Length);
            if (action == "emp/Login.ajax")
            {
                return login(form);
            }
            if (!tokens.TryGetValue(form["accessToken"] ?? "", out string empCode))
            {
                return answer(NO_TOKEN, "accessToken无效，请重新登录", null);
            }
            switch (action)
            {
                case "base/getFoodLst.ajax":
                    return ok(new JObject { ["version"] = "1", ["records"] = new JArray(foods.Select(foodRecord)) });
                case "base/getOrderNotesLst.ajax":
                    return ok(new JObject { ["records"] = notes });
                case "order/getTableStatusLst.ajax":
                    string tableName = form["tableName"];
                    return ok(new JObject { ["records"] = new JArray(tables.Where(t => string.IsNullOrEmpty(tableName) || (string)t["tableName"] == tableName).Select(tableRecord)) });
                case "order/tableOperation.ajax":
                    return tableOperation(form, empCode);
                case "order/submitOrder.ajax":
                    return submitOrder(form);
                case "order/getOrderByOrderKey.ajax":
                    return withOrder(form, order => ok(orderData(order)));
                case "order/foodOperation.ajax":
                    return withOrder(form, order => foodOperation(form, order));
                case "order/updatePrintCount.ajax":
                    return withOrder(form, order =>
                    {
                        order.printCount++;
                        return ok(orderData(order));
                    });
                default:
                    return null;
            }
        }

        private JObject login(NameValueCollection form)
        {
            if (!employees.TryGetValue(form["empCode"] ?? "", out JObject emp) || (string)emp["empPWD"] != form["empPWD"])
            {
                return answer(FAIL, "账号或密码错误", null);
            }
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = (string)emp["empCode"];
            JObject iniInfo = (JObject)shop.DeepClone();
            iniInfo["deviceKey"] = form["deviceKey"];
            return ok(new JObject { ["accessToken"] = token, ["saasIniInfo"] = iniInfo });
        }

        /// <summary>A food as the POS lists it: its making-method groups go out as JSON text.</summary>
        private static JObject foodRecord(JObject food)
        {
            JObject record = (JObject)food.DeepClone();
            JToken groups = food["makingMethodGroupList"];
            record["makingMethodGroupList"] = groups == null ? "" : groups.ToString(Formatting.None);
            return record;
        }

        private JObject tableRecord(JObject table)
        {
            JObject area = areas[(string)table["areaID"]];
            string key = (string)table["saasOrderKey"] ?? "";
            orders.TryGetValue(key, out Order order);
            return new JObject
            {
                ["areaID"] = area["areaID"], ["areaKey"] = area["areaKey"], ["areaName"] = area["areaName"],
                ["tableID"] = table["tableID"], ["tableCode"] = table["tableCode"], ["tableName"] = table["tableName"],
                ["tableStatus"] = table["tableStatus"], ["orderKey"] = key, ["saasOrderKey"] = key,
                ["orderCreateTime"] = order?.startTime ?? "", ["orderTotalAmount"] = order == null ? 0 : amount(order),
                ["createBy"] = order?.createBy ?? ""
            };
        }

        /// <summary>KT opens a free table (named by fromTableName) with a new order.</summary>
        private JObject tableOperation(NameValueCollection form, string empCode)
        {
            if (form["actionType"] != "KT")
            {
                return answer(FAIL, "不支持的餐台操作：" + form["actionType"], null);
            }
            JObject table = tables.FirstOrDefault(t => (string)t["tableName"] == form["fromTableName"]);
            if (table == null)
            {
                return answer(FAIL, "餐台不存在", null);
            }
            if ((int)table["tableStatus"] != FREE)
            {
                return answer(FAIL, "餐台不是空闲状态", null);
            }
            Order order = new Order
            {
                saasOrderKey = $"SO{DateTime.Now:yyMMdd}{++orderSeq:D4}",
                createBy = empCode,
                startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            orders[order.saasOrderKey] = order;
            table["tableStatus"] = OPENED;
            table["saasOrderKey"] = order.saasOrderKey;
            return ok(new JObject { ["records"] = new JArray(tableRecord(table)) });
        }

        /// <summary>Adds orderJson.foodLst to the order orderJson.saasOrderKey, once per submitBatchNo.</summary>
        private JObject submitOrder(NameValueCollection form)
        {
            JObject info = JObject.Parse(string.IsNullOrEmpty(form["orderJson"]) ? "{}" : form["orderJson"]);
            if (!orders.TryGetValue((string)info["saasOrderKey"] ?? "", out Order order))
            {
                return answer(FAIL, "订单不存在或已结账", null);
            }
            List<JObject> lines = (info["foodLst"] ?? new JArray()).Children<JObject>().ToList();
            if (lines.Count == 0)
            {
                return answer(FAIL, "订单没有菜品", null);
            }
            JObject unknown = lines.FirstOrDefault(line => findFood((string)line["foodKey"]) == null);
            if (unknown != null)
            {
                return answer(FAIL, "菜品不存在：" + unknown["foodName"], null);
            }
            string batch = form["submitBatchNo"];
            if (string.IsNullOrEmpty(batch) || order.batches.Add(batch))
            {
                order.lines.AddRange(lines.Select(storedLine));
            }
            return ok(orderData(order));
        }

        /// <summary>TC cancels dishes: each foodLst entry takes foodNumber off the line its itemKey names.</summary>
        private JObject foodOperation(NameValueCollection form, Order order)
        {
            if (form["actionType"] != "TC")
            {
                return answer(FAIL, "不支持的菜品操作：" + form["actionType"], null);
            }
            JArray items = JArray.Parse(string.IsNullOrEmpty(form["foodLst"]) ? "[]" : form["foodLst"]);
            if (items.Count == 0)
            {
                return answer(FAIL, "没有要退的菜品", null);
            }
            foreach (JToken item in items)
            {
                JObject line = order.lines.FirstOrDefault(l => (string)l["itemKey"] == (string)item["itemKey"]);
                if (line == null)
                {
                    return answer(FAIL, "订单里没有这道菜：" + item["foodName"], null);
                }
                decimal number = (decimal)item["foodNumber"];
                if (number <= 0 || number > (decimal)line["foodNumber"])
                {
                    return answer(FAIL, "退菜数量有误：" + item["foodName"], null);
                }
            }
            foreach (JToken item in items)
            {
                JObject line = order.lines.First(l => (string)l["itemKey"] == (string)item["itemKey"]);
                line["foodNumber"] = (decimal)line["foodNumber"] - (decimal)item["foodNumber"];
                if ((decimal)line["foodNumber"] == 0)
                {
                    order.lines.Remove(line);
                }
            }
            return ok(orderData(order));
        }

        private JObject withOrder(NameValueCollection form, Func<Order, JObject> action)
        {
            return orders.TryGetValue(form["saasOrderKey"] ?? "", out Order order) ? action(order) : answer(FAIL, "订单不存在或已结账", null);
        }

        private JObject findFood(string foodKey)
        {
            return foods.FirstOrDefault(f => (string)f["foodKey"] == foodKey);
        }

        /// <summary>A dish line as the POS keeps it: the submitted fields plus its food code, category and line id.</summary>
        private JObject storedLine(JObject submitted)
        {
            JObject line = (JObject)submitted.DeepClone();
            JObject food = findFood((string)line["foodKey"]);
            line["foodCode"] = food["foodCode"];
            line["foodCategoryName"] = food["foodCategoryName"];
            line["itemID"] = ++itemSeq;
            if (string.IsNullOrEmpty((string)line["itemKey"]))
            {
                line["itemKey"] = Guid.NewGuid().ToString();
            }
            return line;
        }

        private static decimal amount(Order order)
        {
            return order.lines.Sum(l => (decimal)l["foodNumber"] * (decimal)l["foodProPrice"]);
        }

        /// <summary>The order as getOrderByOrderKey answers it; foodSumLst is left out when it has no dishes.</summary>
        private static JObject orderData(Order order)
        {
            JObject data = new JObject
            {
                ["saasOrderKey"] = order.saasOrderKey, ["createBy"] = order.createBy, ["startTime"] = order.startTime,
                ["foodAmount"] = amount(order)
            };
            if (order.lines.Count > 0)
            {
                data["foodSumLst"] = new JArray(order.lines.Select(l => l.DeepClone()));
            }
            return data;
        }

        private static JObject ok(JObject data)
        {
            return answer(SUCCESS, "成功", data);
        }

        private static JObject answer(string code, string msg, JObject data)
        {
            return new JObject { ["code"] = code, ["success"] = code == SUCCESS, ["msg"] = msg, ["data"] = data };
        }
    }
}
