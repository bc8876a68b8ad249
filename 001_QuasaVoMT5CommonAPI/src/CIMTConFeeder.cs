/*
 * Wraps a native IMTConFeeder pointer in a disposable managed object. The constructor stores the
 * pointer, GetNative hands it back, and Dispose(true) or the private Destroy method calls Release.
 * The nested enums hold the bit flags and the enabled/disabled mode values for a feeder
 * connection.
 */
using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConFeeder: IDisposable
    {
        private unsafe IMTConFeeder* m_this;       
        //--- connection quotes AND news
        public enum EnFeedersFlags: uint
        {
            FEED_FLAG_QUOTES = 0x00000001,                          // quotes ONLY
            FEED_FLAG_NEWS = 0x00000002,                          // news ONLY
            FEED_FLAG_REMOTE = 0x00000008,                          // remote connection (web or via other server)
            FEED_FLAG_NONE = 0x00000000,
            /// <summary>
            /// Combines the three defined bits, 0x1 | 0x2 | 0x8, into 0x0B; bit 0x4 is not part of
            /// this enum.
            /// </summary>
            FEED_FLAG_ALL = (FEED_FLAG_QUOTES | FEED_FLAG_NEWS | FEED_FLAG_REMOTE)
        };
        //--- feeders mode
        public enum EnFeedersMode: uint
        {
            FEEDER_DISABLED = 0,
            FEEDER_ENABLED = 1,
            /// <summary>
            /// FIRST and LAST alias the lowest and highest modes, so a mode is in range when it
            /// lies between 0 and 1.
            /// </summary>
            FEEDER_FIRST = FEEDER_DISABLED,
            FEEDER_LAST = FEEDER_ENABLED
        };
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConFeeder(IMTConFeeder* ptr) { m_this = ptr; }
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConFeeder* GetNative()
        { return (m_this); }
        //--- set connection timeout
        public MTRetCode Timeout(uint timeout)
        {
            return MTRetCode.MT_RET_OK;
        }
        //--- get connection timeout
        public uint Timeout()
        {
            return 0;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) Release();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
