using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConHistorySync: IDisposable
    {
        /// <summary>
        /// Native pointer kept as passed in, with no null check. GetNative returns it unchanged.
        /// </summary>
        private unsafe IMTConHistorySync* m_this;       
        //--- history configuration mode
        public enum EnHistoryMode: uint
        {
            HISTORY_DISABLED = 0,
            HISTORY_ENABLED = 1,
            HISTORY_FIRST = HISTORY_DISABLED,
            /// <summary>
            /// FIRST and LAST bound the valid range, 0 to 1. Zero means disabled.
            /// </summary>
            HISTORY_LAST = HISTORY_ENABLED
        }; // history configuration mode
        //--- type of synchronized history data (mode part)
        public enum EnHistoryData: int
        {
            DATA_HISTORY_CHARTS = 0,                                         // upload ONLY charts
            DATA_HISTORY_TICKS = 1,                                         // upload ONLY ticks
            /// <summary>
            /// ALL is its own value 2, not CHARTS|TICKS. That OR gives 0|1 = 1, which is TICKS, so
            /// these values must not be combined bitwise.
            /// </summary>
            DATA_HISTORY_ALL = 2,                                         // upload both charts and ticks
            DATA_HISTORY_FIRST = DATA_HISTORY_CHARTS,
            DATA_HISTORY_LAST = DATA_HISTORY_ALL
        };
        //--- mode of history synchronization
        public enum EnHistorySyncMode: int
        {
            /// <summary>
            /// REPLACE is zero, so a default-initialised mode replaces existing data rather than
            /// merging.
            /// </summary>
            MODE_REPLACE = 0,                                         // replacement of data with historical
            MODE_MERGE = 1,                                         // merging data with historical
            MODE_FIRST = MODE_REPLACE,
            MODE_LAST = MODE_MERGE
        }; // history synchronization mode
        //--- source of history synchronization
        public enum EnHistorySyncServer: int
        {
            /// <summary>
            /// MT4 is zero, so a default-initialised source means MT4 server history.
            /// </summary>
            SERVER_MT4 = 0,                                         // synchronization from MT4 server history
            SERVER_MT5 = 1,                                         // synchronization from MT5 server history
            SERVER_FIRST = SERVER_MT4,
            SERVER_LAST = SERVER_MT5
        }; // history synchronization server, where history comes from
        //--- additional data to upload 
        public enum EnHistorySyncFlags: int
        {
            FLAG_SESSIONS = 0x00000001,                                         // upload trade sessions
            FLAG_SYNONYMS = 0x00000002,                                         // upload symbol synonyms
            FLAG_NONE = 0x00000000,                                         // nothing more is asked
            /// <summary>
            /// Unlike EnHistoryData, these are bit flags and may be combined. ALL = 0x1|0x2 = 0x3.
            /// </summary>
            FLAG_ALL = (FLAG_SESSIONS | FLAG_SYNONYMS)                         // ask everything
        };
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConHistorySync(IMTConHistorySync* ptr) { m_this = ptr; }
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConHistorySync* GetNative()
        { return (m_this); }
        protected virtual void Dispose(bool disposing)
        {
            // The native object is released only when disposing is true.
            if (disposing) Release();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
