// Stand-in for the ZENLEREX business server (the real one is another program, not rebuilt here).
// Console entry point: `mono ZENLEREX.Server.exe <port> [dataFolder]` serves http://127.0.0.1:<port>/
// from the seed files beside the exe, keeping its data in dataFolder (default: ./data).
using System;
using System.IO;
using System.Threading;

namespace ZENLEREX.Server
{
    /// <summary>
    /// 控制台入口：启动业务服务器替身，直到 Ctrl+C。
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// args[0] = 端口，args[1] = 数据目录（可选）。
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: ZENLEREX.Server.exe <port> [dataFolder]");
                return 1;
            }
            string dataFolder = args.Length > 1 ? args[1] : Path.Combine(Environment.CurrentDirectory, "data");

            BusinessServer server = new BusinessServer(BusinessServer.DefaultSeedFolder, dataFolder);
            try
            {
                server.Start(port);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ZENLEREX.Server: " + ex.Message);
                return 1;
            }
            Console.WriteLine("ZENLEREX.Server listening on http://127.0.0.1:" + port + "/");

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
