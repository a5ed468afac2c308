// Starts the EMS stand-in: EmsServer [--port 5360] [--data agency.json] [--token-lifetime 3600]
using System;
using System.IO;
using System.Threading;

namespace EmsStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 5360;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "agency.json");
            int lifetime = 3600;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--token-lifetime": lifetime = int.Parse(args[i + 1]); break;
                    default: throw new ArgumentException("Unknown option " + args[i]);
                }
            }

            var server = new EmsServer(data, port, TimeSpan.FromSeconds(lifetime));
            server.Start();
            Console.WriteLine("EMS stand-in listening on {0} (data: {1}, token lifetime: {2} s)", server.BaseUrl, data, lifetime);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
