/*
 * Wraps a native IMTConFirewall pointer so it can be disposed through Release, and defines the
 * values a firewall action can take.
 */
using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConFirewall: IDisposable
    {
        private unsafe IMTConFirewall* m_this;       
        //--- Firewall action flags
        public enum EnAction: uint
        {
            ACCESS_BLOCK = 0x00000000, // block resource
            ACCESS_PERMIT = 0x00000001, // provide access to resource
            ACCESS_WHITELIST = 0x00000002, // add to whitelist
            ACCESS_FIRST = ACCESS_BLOCK,
            /// <summary>
            /// FIRST and LAST bound the actions: BLOCK is 0 and WHITELIST is 2, so a valid action
            /// lies in 0..2.
            /// </summary>
            ACCESS_LAST = ACCESS_WHITELIST
        };
        /// <summary>
        /// The LinkDemand checks only the immediate caller for unmanaged-code permission when it
        /// links to this constructor.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConFirewall(IMTConFirewall* ptr) { m_this = ptr; }
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConFirewall* GetNative()
        { return (m_this); }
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
