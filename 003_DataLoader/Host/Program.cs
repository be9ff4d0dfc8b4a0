using System;
using System.Net;
using System.Threading;
using BrariNo;
using DataLoader;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace DataServer
{
    /// <summary>
    /// Консольный хост серверных компонентов: прием данных приборов (GSM), серверы V3, V4 и HTTP
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 10)
            {
                Console.WriteLine("Usage: Host.exe <device ip> <device port> <V3 port> <V4 port> <HTTP port> <data folder> <DBF folder> <Users folder> <admin name> <admin password>");
                return 1;
            }

            var config = new LoggingConfiguration();
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, new ConsoleTarget("console"));
            LogManager.Configuration = config;
            Logger logger = LogManager.GetLogger("DataServer");

            string dataPath = args[5], dbfPath = args[6], usersPath = args[7];
            var authenticator = new DataCollectorAuthenticatorATG(dbfPath, logger);
            var parts = new IStartStop[]
            {
                authenticator,
                new DataCollectorGSM(IPAddress.Parse(args[0]), int.Parse(args[1]), new IDeviceValidator[] { authenticator },
                    new IDataCollectorStore[] { new DataCollectorStoreDisk(dataPath, logger, false) }, logger),
                new Dispatcher3(int.Parse(args[2]), dbfPath, dataPath, logger),
                new Dispatcher4(int.Parse(args[3]), dbfPath, usersPath, dataPath, new DataInterceptorHonest(), args[8], args[9].hashPass(), logger),
                new HttpDispatcher(int.Parse(args[4]), dbfPath, dataPath, logger),
            };

            foreach (var p in parts)
                p.Start();
            logger.Info("Started, Ctrl+C to stop");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
