/*
 * Holds a native IMTConHoliday pointer behind IDisposable and defines whether holiday sessions are
 * ignored (0) or processed (1).
 */
using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConHoliday : IDisposable
    {
        private unsafe IMTConHoliday* m_this;
        //--- processing holiday sessions
        public enum EnHolidayMode: int
        {
            HOLIDAY_DISABLED = 0,                                         // ignore holidays
            HOLIDAY_ENABLED = 1,                                         // process holidays
            HOLIDAY_FIRST = HOLIDAY_DISABLED,
            /// <summary>
            /// FIRST and LAST alias the two modes, which marks 0..1 as the full range of
            /// EnHolidayMode; this enum is int-based, unlike the uint mode enums for feeders and
            /// gateways.
            /// </summary>
            HOLIDAY_LAST = HOLIDAY_ENABLED
        };
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConHoliday(IMTConHoliday* ptr) { m_this = ptr; }
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConHoliday* GetNative()
        { return (m_this); }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) Release();
        }
        public void Dispose()
        {
            // Runs the disposing path so that Release is called, then suppresses finalization of
            // this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
