/*
 * Wraps a raw IMTECNFilling pointer: the constructor stores it, GetNative returns it unchanged,
 * and Dispose(true) calls Release and suppresses finalization, while Dispose(false) does nothing.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTECNFilling : IDisposable
    {
        private unsafe IMTECNFilling* m_this;
        public unsafe CIMTECNFilling(IMTECNFilling* ptr)
        {
            m_this = ptr;
        }

        public unsafe IMTECNFilling* GetNative() => m_this;

        #region IDisposable pattern
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
