using System;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Wrapper of a native symbol config; Dispose releases it. </summary>
    public partial class CIMTConSymbol : IDisposable
    {
        private unsafe IMTConSymbol* m_this;

        public unsafe CIMTConSymbol(IMTConSymbol* ptr) => m_this = ptr;

        public unsafe IMTConSymbol* GetNative() => m_this;

        public unsafe void Release() => NativeObject.Release(ref m_this);

        protected virtual void Dispose(bool disposing)
        {
            // Only the Dispose path releases. Dispose(false) leaves the native object untouched.
            if (disposing)
                Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
