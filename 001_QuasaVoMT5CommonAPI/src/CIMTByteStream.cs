/*
 * Uses the same pointer wrapper for IMTByteStream: the constructor stores the native pointer,
 * GetNative returns it unchanged, and Dispose(true) and FinalRelease both call Release.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTByteStream : IDisposable
    {
        private unsafe IMTByteStream* m_this;

        public unsafe CIMTByteStream(IMTByteStream* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
            Release();
        }

        public unsafe IMTByteStream* GetNative()
        {
            return m_this;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Release();
        }

        public void Dispose()
        {
            Dispose(true);
            // Runs after Release, so any finalizer is skipped.
            GC.SuppressFinalize(this);
        }
    };
}
