/*
 * Wraps a native IMTConGatewayModule pointer for managed use and releases it through Release on
 * Dispose. It also defines a mask marking which gateway module fields changed.
 */
using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConGatewayModule: IDisposable
    {
        private unsafe IMTConGatewayModule* m_this;       
        //--- flags of gateways (which fields have changed)
        public enum EnGatewayFieldMask: int
        {
            GATEWAY_FIELD_SERVER = 0x00000001,                                  // changed server
            GATEWAY_FIELD_LOGIN = 0x00000002,                                  // changed login
            GATEWAY_FIELD_PASS = 0x00000004,                                  // changed password
            GATEWAY_FIELD_PARAM = 0x00000008,                                  // changed extended parameter (extra info)
            GATEWAY_FIELD_NONE = 0x00000000,
            /// <summary>
            /// Each field has its own bit, so several changes combine by OR: server plus password
            /// is 0x1 | 0x4 = 0x5, and all four give 0x0F. The underlying type is int, unlike the
            /// uint flag enums of the feeder and gateway wrappers.
            /// </summary>
            GATEWAY_FIELD_ALL = (GATEWAY_FIELD_SERVER | GATEWAY_FIELD_LOGIN | GATEWAY_FIELD_PASS | GATEWAY_FIELD_PARAM)
        }
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConGatewayModule(IMTConGatewayModule* ptr) { m_this = ptr; }
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConGatewayModule* GetNative()
        { return (m_this); }
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path calls Release; Dispose(false) leaves the native object
            // untouched.
            if (disposing) Release();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
