// Stand-in for a MetaTrader trade server as its manager connections see it: manager login,
// the group list, margin levels of a group's accounts, and commands for the MAM plugin.
// It listens on 127.0.0.1 and speaks a plain text wire format of this project:
// every request is one line "VERB args"; the last argument may hold spaces, and in it "\" , LF and
// CR are written as \\ , \n and \r. A reply starts with a line "OK ..." or "ERR <reason>"; the
// GROUPS and MARGINS replies are "OK <n>" followed by n record lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Elviria.TradeServerStub
{
    public sealed class TradeServerHost : IDisposable
    {
        private readonly ServerData data;
        private readonly MamPlugin plugin;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private bool stopped;

        public TradeServerHost(string dataFile)
        {
            data = ServerData.Load(dataFile);
            plugin = new MamPlugin(data);
        }

        /// <summary>The port listened on (a free one when Start was given 0).</summary>
        public int Port { get; private set; }

        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "TradeServerStub accept" }.Start();
            return Port;
        }

        public void Stop()
        {
            listener?.Stop();
            lock (clients)
            {
                stopped = true;
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        if (stopped)
                        {
                            client.Close();
                            return;
                        }
                        clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "TradeServerStub session" }.Start();
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            int manager = 0; // logged-in manager of this connection, 0 before a successful LOGIN
            try
            {
                var utf8 = new UTF8Encoding(false);
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, utf8);
                var writer = new StreamWriter(stream, utf8) { AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    writer.Write(Answer(line, ref manager));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                // The client left or the server was stopped.
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
            }
        }

        private string Answer(string line, ref int manager)
        {
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1);
            if (verb == "LOGIN")
            {
                string[] p = rest.Split(' ', 2);
                manager = p.Length == 2 && int.TryParse(p[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int login)
                    && data.Managers.TryGetValue(login, out string password) && password == WireText.Unescape(p[1]) ? login : 0;
                return manager != 0 ? "OK\n" : "ERR AUTH\n";
            }
            if (verb != "GROUPS" && verb != "MARGINS" && verb != "PLUGIN")
            {
                return "ERR UNKNOWN\n";
            }
            if (manager == 0)
            {
                return "ERR RIGHTS\n";
            }
            var records = new List<string>();
            switch (verb)
            {
                case "GROUPS":
                    foreach (StubGroup g in data.Groups)
                    {
                        records.Add(FormattableString.Invariant($"group {g.Name} {g.Enable} {g.Leverage}"));
                        records.AddRange(g.Securities.Select(s => FormattableString.Invariant($"sec {s[0]} {s[1]} {s[2]}")));
                        records.AddRange(g.Margins.Select(m => "margin " + m));
                    }
                    break;
                case "MARGINS":
                    string group = WireText.Unescape(rest);
                    foreach (StubAccount a in data.Accounts.Where(a => a.Group == group))
                    {
                        double level = a.Margin == 0 ? 0 : a.Equity / a.Margin * 100;
                        records.Add(FormattableString.Invariant($"level {a.Login} {a.Group} {a.Leverage} ") + string.Join(" ",
                            new[] { a.Balance, a.Equity, a.Margin, a.Equity - a.Margin, level }.Select(ServerData.Num)));
                    }
                    break;
                default:
                    return "OK " + WireText.Escape(plugin.Handle(WireText.Unescape(rest))) + "\n";
            }
            var reply = new StringBuilder("OK ").Append(records.Count).Append('\n');
            foreach (string record in records)
            {
                reply.Append(record).Append('\n');
            }
            return reply.ToString();
        }
    }
}
