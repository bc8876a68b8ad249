/*
 * Wraps a native IMTCertificate pointer along with a second native pointer, m_bytes, which starts
 * null. Both teardown paths call ResetLocalStorage(null) before Release.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTCertificate : IDisposable
    {
        private unsafe IMTCertificate* m_this;
        private unsafe NativeByteBuffer* m_bytes;

        public unsafe CIMTCertificate(IMTCertificate* ptr)
        {
            m_this  = ptr;
            // Starts null whatever ptr is.
            m_bytes = null;
        }

        private unsafe void FinalRelease()
        {
            // Local storage is reset before Release, the same order that Dispose(true) uses.
            ResetLocalStorage(null);
            Release();
        }

        public unsafe IMTCertificate* GetNative()
        {
            return m_this;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {  ResetLocalStorage(null);
               Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
}
