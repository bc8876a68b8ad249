// Starts the stand-in trade server (stubs/TradeServer) in-process on a free 127.0.0.1 port with the
// committed data file (server.dat, copied next to the test assembly). Use as IClassFixture<TradeServerFixture>.
using System.Net;
using System.Net.Sockets;
using Elviria.TradeServerStub;

namespace Elviria.Tests;

public sealed class TradeServerFixture : IDisposable
{
    private readonly TradeServerHost host = new(Path.Combine(AppContext.BaseDirectory, "server.dat"));

    public TradeServerFixture() => host.Start(0);

    /// <summary>"127.0.0.1:port" of the running server.</summary>
    public string Address => "127.0.0.1:" + host.Port;

    /// <summary>A loopback "host:port" that nothing listens on.</summary>
    public static string UnusedAddress()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "127.0.0.1:" + port;
    }

    public void Dispose() => host.Stop();
}
