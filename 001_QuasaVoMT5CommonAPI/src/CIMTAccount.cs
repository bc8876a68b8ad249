/*
 * Wraps a native IMTAccount pointer in a disposable managed object. The constructor stores the
 * pointer, GetNative hands it back unchanged, and both Dispose(true) and FinalRelease go through
 * Release.
 */
using System;
namespace QuasaVo.MT5CommonAPI
{
    // class IMTAccount.
    public partial class CIMTAccount : IDisposable
    {
        /// <summary>
        /// Stored exactly as passed in, with no null check.
        /// </summary>
        private unsafe IMTAccount* m_this;

        public unsafe CIMTAccount(IMTAccount* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
           Release();
        }

        public unsafe IMTAccount* GetNative()
        {
            return m_this;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path calls Release, so Dispose(false) does nothing here.
            if (disposing)
                Release();
        }

        public void Dispose()
        {
            Dispose(true);
            // Runs after Dispose(true), so the garbage collector skips any finalizer once Release
            // has run.
            GC.SuppressFinalize(this);
        }

        // SO_ACTIVATION type.
        public enum EnSoActivation
        {
            ACTIVATION_NONE         = 0,
            ACTIVATION_MARGIN_CALL  = 1,
            ACTIVATION_STOP_OUT     = 2,
            /// <summary>
            /// FIRST and LAST alias 0 and 2, which bound the three defined values.
            /// </summary>
            ACTIVATION_FIRST        = ACTIVATION_NONE,
            ACTIVATION_LAST         = ACTIVATION_STOP_OUT
        };

    };
}
