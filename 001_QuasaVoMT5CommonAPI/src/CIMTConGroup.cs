using System;
namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTConGroup : IDisposable
    {
        /// <summary>
        /// Native group object that this wrapper releases on disposal. It is stored as passed, with
        /// no null check.
        /// </summary>
        private unsafe IMTConGroup* m_this;

        public unsafe CIMTConGroup(IMTConGroup* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
            Release();
        }


        public unsafe IMTConGroup* GetNative()
        {
            return m_this;
        }

        /// <summary>
        /// Releases only when disposing is true. Repeat calls reach Release again, since no
        /// disposed flag is kept.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // AUTH_TYPE enumeration.
        public enum EnAuthMode
        {
            /// <summary>
            /// These are integer codes exchanged with native code, so renumbering a member changes
            /// its meaning.
            /// </summary>
            AUTH_STANDARD = 0,
            AUTH_RSA1024 = 1,
            AUTH_RSA2048 = 2,
            AUTH_RSA_CUSTOM = 3,
            AUTH_FIRST = AUTH_STANDARD,
            AUTH_LAST = AUTH_RSA_CUSTOM,
        };

        // AUTH_OTP_TYPE enumeration.
        public enum EnAuthOTPMode
        {
            AUTH_OTP_DISABLED = 0,
            AUTH_OTP_TOTP_SHA256 = 1,
            AUTH_OTP_FIRST = AUTH_OTP_DISABLED,
            AUTH_OTP_LAST = AUTH_OTP_TOTP_SHA256,
        };

        // FREE_MARGIN_MODE enumeration.
        public enum EnFreeMarginMode
        {
            /// <summary>
            /// The values are codes, not bits. FREE_MARGIN_FIRST and FREE_MARGIN_LAST bound the
            /// range 0..3.
            /// </summary>
            FREE_MARGIN_NOT_USE_PL = 0,      // free margin is calculated without P/L on opened positions
            FREE_MARGIN_USE_PL = 1,      // free margin depends on P/L
            FREE_MARGIN_PROFIT = 2,      // consider only positive balance of P/L (margin level can not fall below 100%)
            FREE_MARGIN_LOSS = 3,      // consider only negative balance of P/L
            FREE_MARGIN_FIRST  = FREE_MARGIN_NOT_USE_PL,
            FREE_MARGIN_LAST   = FREE_MARGIN_LOSS
        };

        // TRADE_HISTORY_MODE enumeration.
        public enum EnHistoryLimit
        {
            /// <summary>
            /// The values are ordinal codes, not month counts. MONTHS_6 is 3 and YEAR_1 is 4, so
            /// turning a value into a period needs a lookup, not arithmetic.
            /// </summary>
            TRADE_HISTORY_ALL              = 0,
            TRADE_HISTORY_MONTHS_1         = 1,
            TRADE_HISTORY_MONTHS_3         = 2,
            TRADE_HISTORY_MONTHS_6         = 3,
            TRADE_HISTORY_YEAR_1           = 4,
            TRADE_HISTORY_YEAR_2           = 5,
            TRADE_HISTORY_YEAR_3           = 6,
            TRADE_HISTORY_FIRST            = TRADE_HISTORY_ALL,
            TRADE_HISTORY_LAST             = TRADE_HISTORY_YEAR_3
        };

        // MAIL_MODE enumeration.
        public enum EnMailMode
        {
            MAIL_MODE_DISABLED = 0,
            MAIL_MODE_FULL = 1,
            MAIL_MODE_FIRST = MAIL_MODE_DISABLED,
            MAIL_MODE_LAST = MAIL_MODE_FULL,
        };
        // MARGIN_FLAGS enumeration.
        public enum EnMarginFlags
        {
            /// <summary>
            /// MARGIN_FLAGS_ALL equals CLEAR_ACC (1), the only flag defined.
            /// </summary>
            MARGIN_FLAGS_NONE      = 0,  // reset all flags
            MARGIN_FLAGS_CLEAR_ACC = 1,  // clear account in negative case
            MARGIN_FLAGS_ALL       = 1   // all flags
        };

        // FREE_MARGIN_PROFIT_MODE enumeration.
        public enum EnMarginFreeProfitMode
        {
            /// <summary>
            /// This only narrows the FREE_MARGIN_PROFIT behaviour; the two values are exclusive
            /// codes.
            /// </summary>
            FREE_MARGIN_PROFIT_PL = 0,      // margin level can not fall below 100% if the balance of P/L>0
            FREE_MARGIN_PROFIT_LOSS = 1,      // ignore unprofitable positions in calculations
            FREE_MARGIN_PROFIT_FIRST = FREE_MARGIN_PROFIT_PL,
            FREE_MARGIN_PROFIT_LAST = FREE_MARGIN_PROFIT_LOSS,
        };

        // MARGIN_MODE enumeration.
        public enum EnMarginMode
        {
            /// <summary>
            /// The values are exclusive codes from 0 to 2, bounded by FIRST and LAST.
            /// </summary>
            MARGIN_MODE_RETAIL = 0,   // retail forex and size of 1 contract does not depend on leverage
            MARGIN_MODE_EXCHANGE_DISCOUNT = 1,   // exchange and discount for users and size of 1 contract does not depend on leverage
            MARGIN_MODE_RETAIL_HEDGED = 2,   // size of 1 contract depends on leverage
            MARGIN_MODE_FIRST = MARGIN_MODE_RETAIL,
            MARGIN_MODE_LAST = MARGIN_MODE_RETAIL_HEDGED,
        };

        // NEWS_MODE enumeration.
        public enum EnNewsMode
        {
            NEWS_MODE_DISABLED = 0,   
            NEWS_MODE_HEADERS = 1,   
            NEWS_MODE_FULL = 2,   
            NEWS_MODE_FIRST = NEWS_MODE_DISABLED,
            NEWS_MODE_LAST = NEWS_MODE_FULL,
        };

        // PERMISSIONS enumeration.
        public enum EnPermissionsFlags
        {
            /// <summary>
            /// Each value is a single bit, so values combine with |. PERMISSION_ALL, 511, is
            /// 1+2+4+...+256, every bit defined here.
            /// </summary>
            PERMISSION_NONE                = 0,   // everything is forbidden
            PERMISSION_CERT_CONFIRM        = 1,   // a permit to request for the certificate
            PERMISSION_ENABLE_CONNECTION   = 2,   // server users is enabled by default
            PERMISSION_RESET_PASSWORD      = 4,  // allow users from the group to change their passwords
            PERMISSION_FORCED_OTP_USAGE    = 8,  // users from the group may enable authorisation via One Time Password (OTP) 
            PERMISSION_RISK_WARNING        = 16,  // allow risk state warn
            PERMISSION_REGULATION_PROTECT  = 32,  // regulation protected group
            PERMISSION_NOTIFY_DEALS        = 64,  // deal notifications
            PERMISSION_NOTIFY_ORDERS       = 128,  // order notifications
            PERMISSION_NOTIFY_BALANCES     = 256,  // balance notifications
            /// <summary>
            /// 64 | 128 | 256 = 448, the three notification bits together.
            /// </summary>
            PERMISSION_NOTIFY_ALL          = PERMISSION_NOTIFY_DEALS | PERMISSION_NOTIFY_ORDERS | PERMISSION_NOTIFY_BALANCES,
            PERMISSION_ALL                 = 511 // all permissions allowed
        };
        //--- reports flags
        public enum EnReportsFlags
        {
            REPORTSFLAGS_NONE          = 0,   // all flags are reset
            REPORTSFLAGS_EMAIL         = 1,   // allow email for all daily reports
            REPORTSFLAGS_SUPPORT       = 2,   // email statements to support
            REPORTSFLAGS_STATEMENTS    = 4,   // bring daily statements
            REPORTSFLAGS_ALL           = 7    // all flags
        };

        // REPORTS_MODE enumeration.
        public enum EnReportsMode
        {
            REPORTS_DISABLED = 0,
            REPORTS_STANDARD = 1,
            REPORTS_FIRST = REPORTS_DISABLED,
            REPORTS_LAST = REPORTS_STANDARD,
        };

        // STOPOUT_MODE enumeration.
        public enum EnStopOutMode
        {
            /// <summary>
            /// This decides whether the stop-out level is read as a percentage or as an amount of
            /// money.
            /// </summary>
            STOPOUT_PERCENT = 0,      // stop level in %
            STOPOUT_MONEY = 1,      // stop level in money
            STOPOUT_FIRST  = STOPOUT_PERCENT,
            STOPOUT_LAST   = STOPOUT_MONEY
        };

        // TRADE_FLAGS enumeration.
        public enum  EnTradeFlags : ulong
        {
            /// <summary>
            /// The underlying type is ulong, so a flag set must be held in 64 bits; casting it to
            /// int narrows it.
            /// </summary>
            TRADEFLAGS_NONE                = 0,      // reset all flags
            TRADEFLAGS_SWAPS               = 1,      // allow processing opened positions swaps
            TRADEFLAGS_TRAILING            = 2,      // allow trailing stops
            TRADEFLAGS_EXPERTS             = 4,      // allow Expert Advisers
            TRADEFLAGS_EXPIRATION          = 8,      // allow expiration on pending orders
            TRADEFLAGS_SIGNALS_ALL         = 16,     // allow trade signals (all symbols)
            TRADEFLAGS_SIGNALS_OWN         = 32,     // allow user trade signals (only enabled, FREE)
            TRADEFLAGS_SO_COMPENSATION     = 64,     // compensations for stop out positions
            TRADEFLAGS_SO_FULLY_HEDGED     = 128,    // completely hedged positions during stop out
            TRADEFLAGS_FIFO_CLOSE          = 256,    // closing by FIFO rules
            TRADEFLAGS_HEDGE_PROHIBIT      = 512,    // Complete ban on transactions open against the direction (in hedged way) 
            //--- flags complexes
            TRADEFLAGS_DEFAULT             = TRADEFLAGS_SWAPS | TRADEFLAGS_TRAILING | TRADEFLAGS_EXPERTS | TRADEFLAGS_EXPIRATION | TRADEFLAGS_SIGNALS_ALL,  // default flags set
            /// <summary>
            /// TRADEFLAGS_DEFAULT above is 1|2|4|8|16 = 31. This value is 1023, all ten bits from 1
            /// to 512; the named flags ORed in are already inside 1023.
            /// </summary>
            TRADEFLAGS_ALL                 = 1023|TRADEFLAGS_SO_COMPENSATION|TRADEFLAGS_SO_FULLY_HEDGED|TRADEFLAGS_FIFO_CLOSE|TRADEFLAGS_HEDGE_PROHIBIT
        };

        // TRANSFER_MODE enumeration.
        public enum EnTransferMode
        {
            /// <summary>
            /// NAME_GROUP (3) has the same bits as NAME|GROUP (1|2), though the type is used as a
            /// single mode code.
            /// </summary>
            TRANSFER_MODE_DISABLED = 0,      // transfers are completely disabled
            TRANSFER_MODE_NAME = 1,      // only by account name
            TRANSFER_MODE_GROUP = 2,      // only by account group
            TRANSFER_MODE_NAME_GROUP = 3,      // combined (name|group)
            TRANSFER_MODE_FIRST = TRANSFER_MODE_DISABLED,
            TRANSFER_MODE_LAST = TRANSFER_MODE_NAME_GROUP,
        };
    };
}
