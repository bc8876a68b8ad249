using System;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Base of CIMTSubscriptionArray over a native subscription array; Dispose releases it. </summary>
    public partial class SubscriptionArrayBase : IDisposable
    {
        /// <summary>
        /// This is protected so the derived array and its native binding can read the pointer.
        /// </summary>
        protected unsafe IMTSubscriptionArray* m_this;

        public unsafe SubscriptionArrayBase(IMTSubscriptionArray* ptr) => m_this = ptr;

        public unsafe IMTSubscriptionArray* GetNative() => m_this;

        public unsafe void Release() => NativeObject.Release(ref m_this);

        protected virtual void Dispose(bool releaseManaged)
        {
            // Only the explicit Dispose releases. Dispose(false) leaves the native array alone.
            if (releaseManaged)
                Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
