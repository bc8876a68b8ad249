/*
 * Wraps a native IMTConManagerAccess pointer so managed code can hold it, read it back through
 * GetNative and free it with Dispose through Release.
 */
using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConManagerAccess : IDisposable
    {
        /// <summary>
        /// Only the constructor sets this field; no member here writes it afterwards.
        /// </summary>
        private unsafe IMTConManagerAccess* m_this;
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConManagerAccess(IMTConManagerAccess* ptr) { m_this = ptr; }
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConManagerAccess* GetNative()
        {
            // Returns the pointer field as it is, with no null check and no change to the
            // wrapper's state.
            return (m_this);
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
