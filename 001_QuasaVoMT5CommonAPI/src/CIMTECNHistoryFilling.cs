/*
 * Keeps a raw IMTECNHistoryFilling pointer, assigned without a null check and returned unchanged
 * by GetNative. Dispose(true) calls Release and suppresses finalization, and the field is not
 * cleared afterwards.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTECNHistoryFilling : IDisposable
    {
        private unsafe IMTECNHistoryFilling* m_this;
        public unsafe CIMTECNHistoryFilling(IMTECNHistoryFilling* ptr)
        {
            m_this = ptr;
        }

        public unsafe IMTECNHistoryFilling* GetNative() => m_this;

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
