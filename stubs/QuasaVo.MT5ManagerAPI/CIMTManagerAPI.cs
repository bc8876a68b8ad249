// Stand-in for the MT5 manager interface (QuasaVo.MT5ManagerAPI.CIMTManagerAPI), written from 003's
// calls: Connect, LoggerOut, LoggerFlush, CustomCreateStream and CustomCommand only. Connect logs the
// manager into the stand-in trade server (stubs/TradeServer) over its plain text wire format
// ("LOGIN <login> <password>"); CustomCommand hands the in-stream's UTF-16 message to the server's
// MAM plugin ("PLUGIN <message>") and writes the reply into the out-stream as UTF-16.
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elviria.TradeServerStub;
using QuasaVo.MT5CommonAPI;

namespace QuasaVo.MT5ManagerAPI
{
    public sealed class CIMTManagerAPI
    {
        private readonly object sync = new object();
        private readonly string logFile;
        private StreamWriter logWriter;
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;

        internal CIMTManagerAPI(string logFile)
        {
            this.logFile = logFile;
        }

        /// <summary>
        /// Connects to "host:port" and logs the manager in. reserved and reservedFlags are not used
        /// by the stand-in (003 passes null and 0); timeout is in milliseconds.
        /// </summary>
        public MTRetCode Connect(string server, ulong login, string password, string reserved, uint reservedFlags, uint timeout)
        {
            lock (sync)
            {
                Disconnect();
                int colon = server == null ? -1 : server.LastIndexOf(':');
                if (colon <= 0 || !int.TryParse(server.Substring(colon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int port))
                {
                    return MTRetCode.MT_RET_ERR_NETWORK;
                }
                int wait = timeout == 0 ? Timeout.Infinite : (int)timeout;
                try
                {
                    client = new TcpClient { ReceiveTimeout = wait == Timeout.Infinite ? 0 : wait, SendTimeout = wait == Timeout.Infinite ? 0 : wait };
                    if (!client.ConnectAsync(server.Substring(0, colon), port).Wait(wait))
                    {
                        Disconnect();
                        return MTRetCode.MT_RET_ERR_NETWORK;
                    }
                    var utf8 = new UTF8Encoding(false);
                    reader = new StreamReader(client.GetStream(), utf8);
                    writer = new StreamWriter(client.GetStream(), utf8) { AutoFlush = true };
                    if (Request("LOGIN " + login.ToString(CultureInfo.InvariantCulture) + " " + WireText.Escape(password ?? string.Empty)) == "OK")
                    {
                        return MTRetCode.MT_RET_OK;
                    }
                    Disconnect();
                    return MTRetCode.MT_RET_AUTH_ACCOUNT_INVALID;
                }
                catch (Exception ex) when (ex is AggregateException || ex is SocketException || ex is IOException)
                {
                    Disconnect();
                    return MTRetCode.MT_RET_ERR_NETWORK;
                }
            }
        }

        public CIMTByteStream CustomCreateStream()
        {
            unsafe
            {
                return new CIMTByteStream(ManagerByteStreamNative.Create());
            }
        }

        /// <summary>Sends the in-stream's unread bytes (UTF-16) to the MAM plugin and appends its reply to outData.</summary>
        public MTRetCode CustomCommand(CIMTByteStream inData, CIMTByteStream outData)
        {
            byte[] message = inData.Read(inData.Len(), out MTRetCode code);
            if (code != MTRetCode.MT_RET_OK)
            {
                return code;
            }
            string reply;
            lock (sync)
            {
                if (client == null)
                {
                    return MTRetCode.MT_RET_ERR_NETWORK;
                }
                try
                {
                    reply = Request("PLUGIN " + WireText.Escape(Encoding.Unicode.GetString(message)));
                }
                catch (IOException)
                {
                    Disconnect();
                    return MTRetCode.MT_RET_ERR_NETWORK;
                }
            }
            if (!reply.StartsWith("OK ", StringComparison.Ordinal))
            {
                return MTRetCode.MT_RET_ERROR;
            }
            return outData.AddStr(WireText.Unescape(reply.Substring(3)));
        }

        /// <summary>Formats the line (format as is when no args) and queues it for the log file.</summary>
        public void LoggerOut(EnMTLogCode code, string format, params object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            lock (sync)
            {
                logWriter ??= new StreamWriter(new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                logWriter.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "\t" + code + "\t" + text);
            }
        }

        /// <summary>Writes the queued log lines to the log file.</summary>
        public void LoggerFlush()
        {
            lock (sync)
            {
                logWriter?.Flush();
            }
        }

        private string Request(string line)
        {
            writer.Write(line + "\n");
            return reader.ReadLine() ?? throw new IOException("The trade server closed the connection.");
        }

        private void Disconnect()
        {
            client?.Dispose();
            client = null;
            reader = null;
            writer = null;
        }
    }
}
