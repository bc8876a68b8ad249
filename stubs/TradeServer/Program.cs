// Console entry of the stand-in trade server: dotnet run --project stubs/TradeServer -- <port> <datafile>
using System;
using System.Globalization;
using System.Threading;

namespace Elviria.TradeServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int port))
            {
                Console.Error.WriteLine("usage: TradeServer <port> <datafile>");
                return 2;
            }
            using var host = new TradeServerHost(args[1]);
            host.Start(port);
            Console.WriteLine("Trade server stand-in listening on 127.0.0.1:" + host.Port + " (Ctrl+C stops it)");
            using var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            return 0;
        }
    }
}
