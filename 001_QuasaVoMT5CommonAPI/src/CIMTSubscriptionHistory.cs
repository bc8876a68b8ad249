using System;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Wrapper of a native subscription history record; Dispose releases it. </summary>
    public partial class CIMTSubscriptionHistory : IDisposable
    {
        private unsafe IMTSubscriptionHistory* m_this;

        /// <summary>
        /// The wrapper takes ownership of ptr and Dispose releases it, so one pointer must not back
        /// two wrappers.
        /// </summary>
        public unsafe CIMTSubscriptionHistory(IMTSubscriptionHistory* ptr) => m_this = ptr;

        public unsafe IMTSubscriptionHistory* GetNative() => m_this;

        public unsafe void Release() => NativeObject.Release(ref m_this);

        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) releases nothing. Only an explicit Dispose frees the record.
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
