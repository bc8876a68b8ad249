using System;
namespace QuasaVo.MT5CommonAPI
{
    // class IMTConCommission.
    public partial class CIMTConCommission : IDisposable
    {
        /// <summary>
        /// Native commission object that this wrapper releases on disposal. It is stored as passed,
        /// with no null check.
        /// </summary>
        private unsafe IMTConCommission* m_this;

        public unsafe CIMTConCommission(IMTConCommission* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
           Release();
        }

        public unsafe IMTConCommission* GetNative()
        {
            return m_this;
        }

        /// <summary>
        /// Releases only when disposing is true. No disposed flag is kept, so a second Dispose
        /// reaches Release again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Release();
        }

        public  void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize( this );
        }

        // COMM_CHARGE_MODE enumeration.
        public enum EnCommChargeMode
        {
            /// <summary>
            /// The values are integer codes, not bits, so they never combine. FIRST and LAST give
            /// the bounds 0..2 for range checks.
            /// </summary>
            COMM_CHARGE_DAILY                              = 0,      // daily charges 
            COMM_CHARGE_MONTHLY                            = 1,      // monthly charges
            COMM_CHARGE_INSTANT                            = 2,      // instantly charged
            COMM_CHARGE_FIRST                              = COMM_CHARGE_DAILY,
            COMM_CHARGE_LAST                               = COMM_CHARGE_INSTANT,
        };

        // COMM_MODE enumeration.
        public enum EnCommMode
        {
            /// <summary>
            /// COMM_FIRST and COMM_LAST alias real members, so Enum.GetValues lists 0 and 2 twice.
            /// </summary>
            COMM_STANDARD                                  = 0,      // standard commission
            COMM_AGENT                                     = 1,      // agent commission
            COMM_FEE                                       = 2,      // orders fees
            COMM_FIRST                                     = COMM_STANDARD,
            COMM_LAST                                      = COMM_FEE,
        };

        // COMM_ENTRY_MODE enumeration.
        public enum EnCommEntryMode
        {
            COMM_ENTRY_ALL                                 = 0,      // the commission is given by the transaction
            COMM_ENTRY_IN                                  = 1,      // the commission is charged only when opening position
            COMM_ENTRY_OUT                                 = 2,      // commission is charged only when closing position
            COMM_ENTRY_FIRST                               = COMM_ENTRY_ALL,
            COMM_ENTRY_LAST                                = COMM_ENTRY_OUT,
        };

        // COMM_RANGE_MODE enumeration.
        public enum EnCommRangeMode
        {
            /// <summary>
            /// This selects what a tier's bounds are measured in: volume, money turnover or volume
            /// turnover.
            /// </summary>
            COMM_RANGE_VOLUME                              = 0,      // commission is accrued at a certain volume
            COMM_RANGE_OVERTURN_MONEY                      = 1,      // commission is accrued at a certain turnover in money
            COMM_RANGE_OVERTURN_VOLUME                     = 2,      // commission is accrued at a certain turnover by volume
            COMM_RANGE_FIRST                               = COMM_RANGE_VOLUME,
            COMM_RANGE_LAST                                = COMM_RANGE_OVERTURN_VOLUME,
        };
    };
}
