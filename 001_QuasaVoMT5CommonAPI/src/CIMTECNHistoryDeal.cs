/*
 * Holds a raw IMTECNHistoryDeal pointer that GetNative returns as stored. Dispose passes true,
 * which calls Release and then suppresses finalization; a false argument skips Release.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTECNHistoryDeal : IDisposable
    {
        private unsafe IMTECNHistoryDeal* m_this;
        public unsafe CIMTECNHistoryDeal(IMTECNHistoryDeal* ptr)
        {
            m_this = ptr;
        }

        public unsafe IMTECNHistoryDeal* GetNative() => m_this;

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
