/*
 * Gathers shared definitions for the login and server message protocol: event delegates with their
 * argument classes, connection-status texts, command names and field tags, the two platform
 * version strings, and a lookup from status text to label key. Everything here is static or
 * constant, so nothing holds state. Status texts from Connection feed GetLabel, whose first seven
 * cases match them value for value.
 */
using System;

namespace Elviria.Resources
{
    public static class Utils
    {
        public delegate void LoginEventHandler(object sender, LoginEventArgs args);

        /// <summary>
        /// This is the type of GUIErrorLogger.NotifyError, whose argument carries the message in
        /// str.
        /// </summary>
        public delegate void SingleStringEventHandler(object sender, SingleStringEventArgs args);

        public delegate void BoolStringEventHandler(object sender, BoolStringEventArgs args);

        /// <summary>
        /// Carries one login attempt. The constructor sets every value, and each property has a
        /// public setter, so handlers can change them.
        /// </summary>
        public class LoginEventArgs : EventArgs
        {
            public LoginEventArgs(string mTVersion, string server, string iPAddress, int port, int login, string password, bool useManagerProtocol)
            {
                MTVersion = mTVersion;
                Server = server;
                IPAddress = iPAddress;
                Port = port;
                Login = login;
                Password = password;
                UseManagerProtocol = useManagerProtocol;
            }

            public string MTVersion { get; set; }

            public string Server { get; set; }

            public string IPAddress { get; set; }

            public int Port { get; set; }

            public int Login { get; set; }

            public string Password { get; set; }

            public bool UseManagerProtocol { get; set; }
        }

        public class SingleStringEventArgs : EventArgs
        {
            public SingleStringEventArgs(string str)
            {
                this.str = str;
            }

            public string str { get; set; }
        }

        /// <summary>
        /// Constructed with no arguments, it holds true and an empty string.
        /// </summary>
        public class BoolStringEventArgs : EventArgs
        {
            public BoolStringEventArgs(bool bl = true, string str = "")
            {
                this.bl = bl;
                this.str = str;
            }

            public bool bl { get; set; }
            public string str { get; set; }
        }

        /// <summary>
        /// Apart from ConnectionBlank, each value here is also a GetLabel case. Changing a value
        /// without changing its case sends that status to the default label.
        /// </summary>
        public static class Connection
        {
            public const string ConnectionBlank = "";

            public const string ConnectionFailed = "Failed";

            public const string ConnectionInvalidServer = "Invalid Server";

            public const string ConnectionInvalidUserName = "Invalid User/Password";

            public const string ConnectionLoggedOn = "Logged on";

            public const string ConnectionNotConnected = "Not connected";

            public const string ConnectionNotStarted = "Not started";

            public const string ConnectionTimedOut = "Timed out";
        }

        /// <summary>
        /// Command names and field tags for protocol messages. Every value in this class is
        /// distinct, so keep new ones distinct as well.
        /// </summary>
        public static class Commands
        {
            /// <summary>
            /// Requests and responses come in _REQ/_RESP pairs, but CommandGetNextBlock has no
            /// response partner.
            /// </summary>
            public const string CommandCheckMasterLoginRequest = "MLOGIN_REQ";

            public const string CommandCheckMasterLoginResponse = "MLOGIN_RESP";

            public const string CommandGetAllocationRequest = "GET_ALLOC_REQ";

            public const string CommandGetAllocationResponse = "GET_ALLOC_RESP";

            public const string CommandGetMasterDataRequest = "GET_MDATA_REQ";

            public const string CommandGetMasterDataResponse = "GET_MDATA_RESP";

            public const string CommandGetMasterOrdersRequest = "GET_MORDERS_REQ";

            public const string CommandGetMasterOrdersResponse = "GET_MORDERS_RESP";

            public const string CommandGetNextBlock = "GET_NXT_BLK";

            public const string CommandGetSubOrdersRequest = "GET_SORDERS_REQ";

            public const string CommandGetSubOrdersResponse = "GET_SORDERS_RESP";

            public const string CommandUnknown = "COMMAND_UNKNOWN";

            public const string CommandUpdateAllocationRequest = "UPD_ALLOC_REQ";

            public const string CommandUpdateAllocationResponse = "UPD_ALLOC_RESP";

            public const string CommandGetRequestStatusRequest = "GET_REQSTS_REQ";

            public const string CommandGetRequestStatusResponse = "GET_REQSTS_RESP";

            /// <summary>
            /// Tag names do not always mirror their short codes: TagLogin is "MLog" and TagSubLogin
            /// is "SLog", while TagSubOrder is "SO" and TagSucceededOrders is "SCO".
            /// </summary>
            public const string TagActiveClients = "AcC";

            public const string TagAllocation = "All";

            public const string TagAllocationCount = "ACnt";

            public const string TagAllocationRule = "ARul";

            public const string TagAllocations = "Alls";

            public const string TagBlock = "BLK";

            public const string TagClientGroup = "CGrp";

            public const string TagCommand = "Cmd";

            public const string TagComment = "Cmt";

            public const string TagCommission = "Comm";

            public const string TagDepositCurrency = "DepC";

            public const string TagDescription = "Desc";

            public const string TagInactiveClients = "InC";

            public const string TagLogin = "MLog";

            public const string TagMasterBalance = "MBal";

            public const string TagMasterOrder = "MO";

            public const string TagMasterOrderCount = "MOCnt";

            public const string TagMasterOrderNumber = "MONum";

            public const string TagMasterOrders = "MOs";

            public const string TagOpenPrice = "OPr";

            public const string TagOpenTime = "OTme";

            public const string TagOwner = "Own";

            public const string TagPassword = "Pwd";

            public const string TagProfit = "PnL";

            public const string TagResult = "Res";

            public const string TagStart = "St";

            public const string TagStopLoss = "SL";

            public const string TagSubBalance = "SBal";

            public const string TagSubBalanceMultiplier = "BM";

            public const string TagSubEquity = "Eq";

            public const string TagSubExcluded = "Ex";

            public const string TagSubFreeMargin = "FM";

            public const string TagSubLeverage = "Lvg";

            public const string TagSubLogin = "SLog";

            public const string TagSubLotFactor = "LF";

            public const string TagSubMargin = "M";

            public const string TagSubName = "SN";

            public const string TagSubOrder = "SO";

            public const string TagSubOrderCount = "SOCnt";

            public const string TagSubOrderNumber = "SONum";

            public const string TagSubOrders = "SOs";

            public const string TagSubgroup = "Grp";

            public const string TagSwap = "Swp";

            public const string TagSymbol = "Sym";

            public const string TagTakeProfit = "TP";

            public const string TagTotalBlocks = "TOTBLK";

            public const string TagType = "Typ";

            public const string TagUnknown = "Unknown";

            public const string TagUserName = "UN";

            public const string TagVersion = "Ver";

            public const string TagVolume = "Vol";

            public const string UniqueId = "UID";

            public const string ShowFullExc = "sfe";

            public const string TagMasterActiveBalance = "MActBal";

            public const string TagQueryMarketSession = "QMS";

            public const string TagResultMessage = "ResMsg";

            public const string TagTotalOrders = "TO";

            public const string TagSucceededOrders = "SCO";

            public const string TagFailedOrders = "FO";

            /// <summary>
            /// FailedLogins holds "FailedClients", so searching for the wire text must use the
            /// value, not the name.
            /// </summary>
            public const string FailedLogins = "FailedClients";
            public const string TagRequestTrackingID = "ReqTrkID";
            /// <summary>
            /// AllDone, TrackingIDNotFound, Processing and OK are named without the Tag prefix,
            /// unlike the tags around them.
            /// </summary>
            public const string AllDone = "AllDone";
            public const string TrackingIDNotFound = "TrackingIdNotFound";
            public const string Processing = "Processing";
            public const string OK = "OK";
            public const string TagAllocationExclusionType = "AET";
        }
        /// <summary>
        /// Included is declared first, so it is the enum's default value for any field of this type
        /// that is never assigned.
        /// </summary>
        public enum ExclustionTypes { Included, Full, Allocation }
        /// <summary>
        /// These getters return the same fixed text on every read. Because they are properties
        /// rather than constants, they cannot be used as case labels in a switch.
        /// </summary>
        public static string MTVersion_MT4 { get { return "MT4"; } }
        public static string MTVersion_MT5 { get { return "MT5"; } }

        /// <summary>
        /// Maps a status text to a label key by exact, case-sensitive match; for example,
        /// GetLabel(Connection.ConnectionTimedOut) gives "TIM1". Six of the cases have no
        /// Connection constant. Any other text, including null, falls through to "NOT1", the same
        /// key that "Not connected" gets.
        /// </summary>
        public static string GetLabel(string text)
        {
            switch (text)
            {
                case "Failed": return "FAI1";
                case "Invalid Server": return "INV1";
                case "Invalid User/Password": return "INV2";
                case "Logged on": return "LOG3";
                case "Not connected": return "NOT1";
                case "Not started": return "NOT2";
                case "Timed out": return "TIM1";
                case "Invalid Password": return "INV3";
                case "Server details must be supplied": return "SER2";
                case "Server address not recognised": return "SER3";
                case "Username not supplied": return "USE2";
                case "Password not supplied": return "PAS1";
                case "Logging in...": return "LOG2";
            }
            return "NOT1";
        }
    }
}
