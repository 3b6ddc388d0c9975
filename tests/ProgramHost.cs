using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using MySqlConnector;
using Npgsql;
using PosServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs EscortService.exe's Main in an AppDomain of its own, as the program runs (its entry
    /// assembly gives the embedded DbConfig.xml), on an STA thread; code runs inside it through run.
    /// </summary>
    public class ProgramHost : IDisposable
    {
        public const int PORT = 8088;
        public static readonly string DB = "server=127.0.0.1;port=3636;Uid=root;Pwd=YOUR_DB_PASSWORD;Database=";

        public readonly AppDomain domain;
        private readonly Thread thread;

        public ProgramHost(bool emptyDatabase)
        {
            if (emptyDatabase)
            {
                sql("mysql", "DROP DATABASE IF EXISTS escort_server");
            }
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EscortService.exe");
            domain = AppDomain.CreateDomain("EscortService", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = exe + ".config"
            });
            thread = new Thread(() => domain.ExecuteAssembly(exe));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            waitFor(() => portAnswers(PORT), "the web port");
            // No test reaches the maker's cloud: until a test points it at the cloud stand-in, the
            // cloud address is a port on this machine where nothing listens.
            if (ProgramHost.sql("escort_server", "select count(*) from sys_config where code='host_server'").ToString() == "0")
            {
                sql("escort_server", "insert into sys_config (code, context) values ('host_server', 'http://127.0.0.1:9/api')");
            }
            waitFor(() => (bool)get(() => AppDomain.CurrentDomain.SetData("r", Application.OpenForms.Count > 0)), "the main window");
        }

        public void run(CrossAppDomainDelegate action)
        {
            domain.DoCallBack(action);
        }

        /// <summary>Runs action in the program, which leaves its answer with SetData("r", …).</summary>
        public object get(CrossAppDomainDelegate action)
        {
            domain.DoCallBack(action);
            return domain.GetData("r");
        }

        /// <summary>
        /// Inside the program (from run or get): runs action on its UI thread, as a click would.
        /// </summary>
        public static void onUi(Action action)
        {
            Form main = Application.OpenForms[0];
            main.Invoke(action);
        }

        /// <summary>Closes the main window as a user would, and waits for Main to end.</summary>
        public void close()
        {
            run(() =>
            {
                Form main = Application.OpenForms[0];
                main.Invoke(new Action(main.Close));
            });
            Assert.True(thread.Join(30000), "Main did not end");
        }

        public void Dispose()
        {
            if (thread.IsAlive)
            {
                close();
            }
            AppDomain.Unload(domain);
        }

        /// <summary>
        /// Saves MiteDex as the plugin, at the POS stand-in on posUrl with employee 1001, and applies
        /// it inside the program as the settings form does.
        /// </summary>
        public void useMiteDex(string posUrl)
        {
            usePlugin("MiteDex", posUrl, "1001", "123456", null);
        }

        /// <summary>
        /// Saves GalveVo as the plugin, on the SQL Server stand-in's database pos (stubs/sqlserver.sh),
        /// and applies it inside the program as the settings form does.
        /// </summary>
        public void useGalveVo()
        {
            usePlugin("GalveVo", "127.0.0.1", "sa", "123456", "pos");
        }

        private void usePlugin(params string[] plugin)
        {
            domain.SetData("plugin", plugin);
            run(() =>
            {
                string[] p = (string[])AppDomain.CurrentDomain.GetData("plugin");
                ConfigService.savePlugin(new PdaPlugin { pluginCode = p[0], dbHost = p[1], dbUser = p[2], dbPwd = p[3], dbName = p[4] });
                DbConfigService.resetDbConfig(out string error);
                PluginBaseService.resetInstances();
                AppDomain.CurrentDomain.SetData("r", error);
            });
            Assert.Equal("", domain.GetData("r"));
        }

        /// <summary>
        /// A client of the program's web port that opens a connection for each request: the server
        /// may drop a kept connection between requests, and Mono resends no POST on it.
        /// </summary>
        public class PortClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
                request.KeepAlive = false;
                return request;
            }
        }

        /// <summary>One value from the SQL Server stand-in's database pos.</summary>
        public static object pos(string text)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection("Host=127.0.0.1;Port=1433;Database=pos;Username=sa;Password=123456"))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(text, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        public static int freePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static object sql(string database, string text)
        {
            using (MySqlConnection connection = new MySqlConnection(DB + database))
            {
                connection.Open();
                using (MySqlCommand command = new MySqlCommand(text, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        public static bool portAnswers(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public static void waitFor(Func<bool> done, string what)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(done(), "timed out waiting for " + what);
        }
    }

    /// <summary>
    /// The running program (on an empty database) with MiteDex saved and applied as its plugin,
    /// pointed at a POS stand-in.
    /// </summary>
    public class MiteDexProgram : IDisposable
    {
        public readonly ProgramHost program;
        public readonly PosHttpServer pos;
        public readonly string posUrl;

        public MiteDexProgram()
        {
            int port = ProgramHost.freePort();
            pos = PosHttpServer.start(port);
            posUrl = "http://127.0.0.1:" + port;
            program = new ProgramHost(true);
            program.useMiteDex(posUrl);
        }

        public void Dispose()
        {
            program.Dispose();
            pos.stop();
        }
    }
}

namespace Tests
{
    /// <summary>
    /// The running program (on an empty database) with GalveVo saved and applied as its plugin, on the
    /// SQL Server stand-in's seed rows, and one order pad (PDA-G) enrolled. One serves the whole run:
    /// Mono crashes in Npgsql when a second program domain connects after the first was unloaded.
    /// </summary>
    public class GalveVoProgram : IDisposable
    {
        public readonly ProgramHost program;

        public GalveVoProgram()
        {
            program = new ProgramHost(true);
            program.useGalveVo();
            ProgramHost.sql("escort_server", "insert into pda_device(code, remember_me, enable) values('PDA-G', 0, 0)");
        }

        public void Dispose()
        {
            program.Dispose();
        }
    }
}

namespace Tests
{
    [CollectionDefinition("GalveVo")]
    public class GalveVoCollection : ICollectionFixture<GalveVoProgram>
    {
    }
}
