using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConFeederModule : IDisposable
    {
        /// <summary>
        /// Native pointer stored as given, with no null check. GetNative returns it unchanged.
        /// </summary>
        private unsafe IMTConFeederModule* m_this;
        //--- flags of feeder modules (marks of changed fields)
        public enum EnFeedersFieldFlags: int
        {
            /// <summary>
            /// Declared over int, unlike the uint flag enums, so mixing them needs an explicit
            /// cast.
            /// </summary>
            FEED_FIELD_SERVER = 0x00000001,                         // changed server
            FEED_FIELD_LOGIN = 0x00000002,                         // changed login
            FEED_FIELD_PASS = 0x00000004,                         // changed password
            FEED_FIELD_PARAM = 0x00000008,                        // changed extended parameter (extra info)
            FEED_FIELD_NONE = 0x00000000,
            /// <summary>
            /// ALL is 0x1|0x2|0x4|0x8 = 0x0F, marking every field as changed. NONE marks no change.
            /// </summary>
            FEED_FIELD_ALL = (FEED_FIELD_SERVER | FEED_FIELD_LOGIN | FEED_FIELD_PASS | FEED_FIELD_PARAM)
        }; // flags of feeder modules (marks of the changed fields)
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConFeederModule(IMTConFeederModule* ptr) { m_this = ptr; }
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConFeederModule* GetNative()
        { return (m_this); }
        protected virtual void Dispose(bool disposing)
        {
            // Release happens only on the disposing path.
            if (disposing) Release();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
}
