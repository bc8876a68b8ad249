using System;


namespace QuasaVo.MT5CommonAPI
{
   // class IMTConCommTier.
    public partial class CIMTConCommTier : IDisposable
    {
        /// <summary>
        /// Native tier object that this wrapper releases on disposal. It is stored as passed, with
        /// no null check.
        /// </summary>
        private unsafe IMTConCommTier* m_this;

        public unsafe CIMTConCommTier(IMTConCommTier* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
           Release();
        }

        public unsafe IMTConCommTier* GetNative()
        {
            return m_this;
        }

        /// <summary>
        /// The native object is released only when disposing is true; a call with false releases
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Release();
        }

        public  void Dispose()
        {
            Dispose(true);
            // Release has already run, so the runtime is told to skip finalization of this
            // instance.
            GC.SuppressFinalize( this );
        }

        public enum EnCommissionMode
        {
            /// <summary>
            /// COMM_FIRST and COMM_LAST bound the range 0..6 for range checks. They share values
            /// with real modes, so Enum.ToString on 0 may return either name.
            /// </summary>
            COMM_MONEY_DEPOSIT                             = 0,      // money depends on deposit currency
            COMM_MONEY_SYMBOL_BASE                         = 1,      // money depends on symbol base currency
            COMM_MONEY_SYMBOL_PROFIT                       = 2,      // money depends on symbol profit currency
            COMM_MONEY_SYMBOL_MARGIN                       = 3,      // money depends on symbol margin currency
            COMM_PIPS                                      = 4,      // in points (at the rate using the formula)
            COMM_PERCENT                                   = 5,      // calculation as a percentage, an amount or transaction
            COMM_MONEY_SPECIFIED                           = 6,      // money depends on specified in the commission currency
            COMM_FIRST                                     = COMM_MONEY_DEPOSIT,
            COMM_LAST                                      = COMM_MONEY_SPECIFIED,
        };

        public enum EnCommissionVolumeType
        {
            COMM_TYPE_DEAL                                 = 0,      // commission is charged once for the deal
            COMM_TYPE_VOLUME                               = 1,      // commission is charged once for a volume of the same sign
            COMM_TYPE_FIRST                                = COMM_TYPE_DEAL,
            COMM_TYPE_LAST                                 = COMM_TYPE_VOLUME,
        };
    };
}
