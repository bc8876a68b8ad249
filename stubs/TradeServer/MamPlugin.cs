// Stand-in for the MAM plugin on the trade server. It answers MLOGIN_REQ against the master
// accounts of the data file, in the tags the app reads (MAM_ViewModel.ProcessResponse, case
// MLOGIN_RESP), and answers any other command with a Cmd the app reports as unknown.
using System;

namespace Elviria.TradeServerStub
{
    public sealed class MamPlugin
    {
        public const int ProtocolVersion = 2;

        private readonly ServerData data;

        public MamPlugin(ServerData data)
        {
            this.data = data;
        }

        public string Handle(string message)
        {
            string cmd = Tag(message, "Cmd");
            string uid = Tag(message, "UID");
            if (cmd == "MLOGIN_REQ")
            {
                string login = Tag(message, "MLog");
                string desc = null;
                if (!int.TryParse(login, out int master) || !data.Masters.TryGetValue(master, out string password))
                {
                    desc = "Invalid Login";
                }
                else if (password != Tag(message, "Pwd"))
                {
                    desc = "Invalid Password";
                }
                string body = "<MLog>" + login + "</MLog><Res>" + (desc == null ? "TRUE" : "FALSE") + "</Res>";
                return Reply("MLOGIN_RESP", uid, desc == null ? body : body + "<Desc>" + desc + "</Desc>");
            }
            return Reply("UNKNOWN_CMD_RESP", uid, "<Req>" + cmd + "</Req><Res>FALSE</Res><Desc>Unknown command</Desc>");
        }

        private static string Reply(string cmd, string uid, string body)
        {
            return "<St><Ver>" + ProtocolVersion + "</Ver><Cmd>" + cmd + "</Cmd><UID>" + uid + "</UID>" + body + "</St>";
        }

        /// <summary>Text between the first &lt;name&gt; and the following &lt;/name&gt;; empty when absent.</summary>
        private static string Tag(string message, string name)
        {
            string open = "<" + name + ">";
            int start = message.IndexOf(open, StringComparison.Ordinal);
            if (start < 0)
            {
                return string.Empty;
            }
            start += open.Length;
            int end = message.IndexOf("</" + name + ">", start, StringComparison.Ordinal);
            return end < 0 ? string.Empty : message.Substring(start, end - start);
        }
    }
}
