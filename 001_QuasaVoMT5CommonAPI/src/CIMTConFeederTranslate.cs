/*
 * Holds a native IMTConFeederTranslate pointer for managed code: the constructor stores it without
 * a null check, GetNative returns it, and disposal calls Release.
 */
using System;
using System.Security.Permissions;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConFeederTranslate: IDisposable
    {
        private unsafe IMTConFeederTranslate* m_this;       
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe CIMTConFeederTranslate(IMTConFeederTranslate* ptr) { m_this = ptr; }
        //--- destructor
        private void Destroy() { Release(); }
        //--- access to the object 
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe IMTConFeederTranslate* GetNative()
        { return (m_this); }
        protected virtual void Dispose(bool disposing)
        {
            // Release runs only when disposing is true, and a call with false does nothing; the
            // public Dispose always passes true.
            if (disposing) Release();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
