/*
 * Wraps a native IMTConfirm pointer. The constructor stores it, GetNative returns it as is, and
 * Dispose(true) or FinalRelease call Release.
 */
using System;
namespace QuasaVo.MT5CommonAPI
{
    // class IMTConfirm (request for the connection).
    public partial class CIMTConfirm : IDisposable
    {
        private unsafe IMTConfirm* m_this;

        public unsafe CIMTConfirm(IMTConfirm* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
           Release();
        }

        public unsafe IMTConfirm* GetNative()
        {
            return m_this;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) skips Release.
            if (disposing)
                Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // CONFIRM_FLAGS enumeration
        public enum EnConfirmFlags
        {
            CONFIRM_FLAG_NONE = 0,   // reset all flags
            CONFIRM_FLAG_TICK = 1,   // request for ticks
            /// <summary>
            /// Equals CONFIRM_FLAG_TICK because tick requests are the only defined flag, so any bit
            /// above 1 lies outside ALL.
            /// </summary>
            CONFIRM_FLAG_ALL  = 1    // all flags
        };
    };
}
