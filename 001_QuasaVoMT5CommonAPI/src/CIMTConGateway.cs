/*
 * Gives managed code a disposable handle on a native IMTConGateway. The constructor keeps the
 * pointer as passed, GetNative returns it unchanged, and Dispose(true) or the private Destroy
 * method calls Release. The enums hold the gateway option bits and the enabled/disabled mode, and
 * the two Timeout overloads form a get/set pair.
 */
using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConGateway: IDisposable
    {
        private unsafe IMTConGateway* m_this;       
        //--- trading gateways
        public enum EnGatewayFlags: uint
        {
            GATEWAY_FLAG_REMOTE = 0x00000001,                               // remote connection (web or via other server)
            GATEWAY_FLAG_IMPORT_SYMBOLS = 0x00000002,                               // import symbols from integrated gateway
            GATEWAY_FLAG_IGNORE_QUOTES = 0x00000004,                               // don't request quotes from gateway
            GATEWAY_FLAG_IMPORT_BALANCES = 0x00000008,                               // import balance operations from gateway
            GATEWAY_FLAG_EXTENDED_LOG = 0x00000010,                               // extended trade transaction logging
            GATEWAY_FLAG_SUPP_POSITIONS = 0x00000020,                                // support position based execution
            GATEWAY_FLAG_NONE = 0x00000000,
            /// <summary>
            /// ORing the six single bits from 0x01 to 0x20 gives 0x3F, so a value with any other
            /// bit set falls outside GATEWAY_FLAG_ALL.
            /// </summary>
            GATEWAY_FLAG_ALL = (GATEWAY_FLAG_REMOTE | GATEWAY_FLAG_IMPORT_SYMBOLS | GATEWAY_FLAG_IGNORE_QUOTES | GATEWAY_FLAG_IMPORT_BALANCES | GATEWAY_FLAG_EXTENDED_LOG | GATEWAY_FLAG_SUPP_POSITIONS)
        };

        //--- trading gateways
        public enum EnGatewayMode: uint
        {
            GATEWAY_DISABLED = 0,
            GATEWAY_ENABLED = 1,
            GATEWAY_FIRST = GATEWAY_DISABLED,
            /// <summary>
            /// The mode range is 0..1, with FIRST and LAST aliasing DISABLED and ENABLED.
            /// </summary>
            GATEWAY_LAST = GATEWAY_ENABLED
        };
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConGateway(IMTConGateway* ptr) { m_this = ptr; }
        /// <summary>
        /// Because this attribute sits before the comment, it applies to the private Destroy method
        /// below it.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConGateway* GetNative()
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
            // Dispose(true) does the release, then GC.SuppressFinalize asks the runtime not to
            // finalize this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
