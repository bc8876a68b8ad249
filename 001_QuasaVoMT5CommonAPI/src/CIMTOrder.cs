using System;
namespace QuasaVo.MT5CommonAPI
{
    // class IMTOrder.
    public partial class CIMTOrder : IDisposable
    {
        /// <summary>
        /// Native order object that this wrapper releases on disposal. It is stored as passed, with
        /// no null check.
        /// </summary>
        private unsafe IMTOrder* m_this;

        public unsafe CIMTOrder(IMTOrder* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
           Release();
        }

        public unsafe IMTOrder* GetNative()
        {
            return m_this;
        }

        /// <summary>
        /// Releases only when disposing is true. No disposed flag is kept, so a second Dispose
        /// calls Release again.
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

        // INFOP order Activation flags (Copied into the position)
        public enum EnOrderActivation
        {
            /// <summary>
            /// These values are also carried into the position. They are codes 0..4, not bits, so
            /// they never combine.
            /// </summary>
            ACTIVATION_NONE         = 0,    // order inactive
            ACTIVATION_PENDING      = 1,    // order activated by pending price
            ACTIVATION_STOPLIMIT    = 2,    // order activated by stop-limit price
            ACTIVATION_EXPIRATION   = 3,    // order activated by expiration time
            ACTIVATION_STOPOUT      = 4,    // order activated by Stop Out margin level.
            ACTIVATION_FIRST        = ACTIVATION_NONE,
            ACTIVATION_LAST         = ACTIVATION_STOPOUT
        };
        // ORDER_FILLING_MODE enumeration.
        public enum EnOrderFilling
        {
            /// <summary>
            /// These are exclusive codes from 0 to 2. ORDER_FILL_LAST has to follow the highest
            /// member for range checks to accept it.
            /// </summary>
            ORDER_FILL_FOK          = 0,   // fill or kill
            ORDER_FILL_IOC          = 1,   // immediate or cancel
            ORDER_FILL_RETURN       = 2,   // return the rest. (only for execution market)
            ORDER_FILL_FIRST        = ORDER_FILL_FOK,
            ORDER_FILL_LAST         = ORDER_FILL_RETURN
        };

        // ORDER_REASON enumeration.
        public enum EnOrderReason
        {
            /// <summary>
            /// Codes 0..18 are in use. A reason added after SPLIT needs ORDER_REASON_LAST moved
            /// with it, or range checks reject the new code.
            /// </summary>
            ORDER_REASON_CLIENT             = 0,  // order sent from the client terminal
            ORDER_REASON_EXPERT             = 1,  // order sent from the expert`s terminal
            ORDER_REASON_DEALER             = 2,  // order by service managers
            ORDER_REASON_SL                 = 3,  // order due to Stop Loss trigger
            ORDER_REASON_TP                 = 4,  // order due to Take Profit trigger
            ORDER_REASON_SO                 = 5,  // order due to trigger by Stop Out
            ORDER_REASON_ROLLOVER           = 6,  // order opened due to roll-over transfer
            ORDER_REASON_EXTERNAL_CLIENT    = 7,  // order sent by external terminal
            ORDER_REASON_VMARGIN            = 8,  // order was executed by the system due to shortage of money
            ORDER_REASON_GATEWAY            = 9,  // order from external payment service
            ORDER_REASON_SIGNAL             = 10, // order from traiding signal service
            ORDER_REASON_SETTLEMENT         = 11, // order to finalize position (physical settlement)
            ORDER_REASON_TRANSFER           = 12, // transfer
            ORDER_REASON_SYNC               = 13, // order opened due to server state synchronization
            ORDER_REASON_EXTERNAL_SERVICE   = 14, // external service order
            ORDER_REASON_MIGRATION          = 15, // order was opened due to Migration
            ORDER_REASON_MOBILE             = 16, // order has been set by mobile application terminal
            ORDER_REASON_WEB                = 17, // order has been set by web application terminal
            ORDER_REASON_SPLIT              = 18, // order has been opened by split deal mechanism
            //---
            ORDER_REASON_FIRST              = ORDER_REASON_CLIENT,
            ORDER_REASON_LAST               = ORDER_REASON_SPLIT
        };

        // ORDER_STATUS enumeration.
        public enum EnOrderState
        {
            /// <summary>
            /// An order holds exactly one state. Codes 0..6 are outcomes or stages, while the
            /// REQUEST_* codes 7..9 mark an operation still in progress.
            /// </summary>
            ORDER_STATE_STARTED         = 0,      // checked on a server, but not accepted yet
            ORDER_STATE_PLACED          = 1,      // order accepted
            ORDER_STATE_CANCELED        = 2,      // order canceled by client
            ORDER_STATE_PARTIAL         = 3,      // order partially executed
            ORDER_STATE_FILLED          = 4,      // order fully executed
            ORDER_STATE_REJECTED        = 5,      // order rejected
            ORDER_STATE_EXPIRED         = 6,      // order expired
            ORDER_STATE_REQUEST_ADD     = 7,      // order is being registered (placing to the trading system)
            ORDER_STATE_REQUEST_MODIFY  = 8,      // order is being modified (changing its parameters)
            ORDER_STATE_REQUEST_CANCEL  = 9,      // order is being deleted (deleting from the trading system)
            ORDER_STATE_FIRST           = ORDER_STATE_STARTED,
            ORDER_STATE_LAST            = ORDER_STATE_REQUEST_CANCEL
        };

        // ORDER_TIME enumeration.
        public enum EnOrderTime
        {
            /// <summary>
            /// SPECIFIED and SPECIFIED_DAY are separate codes (2 and 3) even though their comments
            /// match.
            /// </summary>
            ORDER_TIME_GTC          = 0,    // good till cancel order
            ORDER_TIME_DAY          = 1,    // good till current trade day order
            ORDER_TIME_SPECIFIED    = 2,    // good till expired order
            ORDER_TIME_SPECIFIED_DAY= 3,    // good till expired order
            ORDER_TIME_FIRST        = ORDER_TIME_GTC,
            ORDER_TIME_LAST         = ORDER_TIME_SPECIFIED_DAY
        };

        // ORDER_TYPE enumeration.
        public enum EnOrderType
        {
            /// <summary>
            /// Market orders are 0..1 and pending orders 2..7. OP_CLOSE_BY (8) is the last code and
            /// the upper bound of range checks.
            /// </summary>
            OP_BUY              = 0,    // buy order
            OP_SELL             = 1,    // sell order
            OP_BUY_LIMIT        = 2,    // buy limit pending order
            OP_SELL_LIMIT       = 3,    // sell limit pending order
            OP_BUY_STOP         = 4,    // buy stop pending order
            OP_SELL_STOP        = 5,    // sell stop pending order
            OP_BUY_STOP_LIMIT   = 6,    // buy stop limit pending order
            OP_SELL_STOP_LIMIT  = 7,    // sell stop limit pending order
            OP_CLOSE_BY         = 8,    // order for closing a position by an opposite one
            OP_FIRST            = OP_BUY,
            OP_LAST             = OP_CLOSE_BY
        };

        // ActivationFlags enumeration.
        public enum EnTradeActivationFlags
        {
            /// <summary>
            /// One bit each from 0x01 to 0x40. ACTIV_FLAGS_ALL ORs them to 0x7F (127); NONE is
            /// declared after them, but explicit values make the order irrelevant.
            /// </summary>
            ACTIV_FLAGS_NO_LIMIT        = 0x01,  // check if limit order can not be applied
            ACTIV_FLAGS_NO_STOP         = 0x02,  // check if stop order can not be applied
            ACTIV_FLAGS_NO_SLIMIT       = 0x04,  // check if stop-limit can not be applied
            ACTIV_FLAGS_NO_SL           = 0x08,  // check if stop loss can not be applied
            ACTIV_FLAGS_NO_TP           = 0x10,  // check if take profit can not be applied
            ACTIV_FLAGS_NO_SO           = 0x20,  // check if stop out can not be applied
            ACTIV_FLAGS_NO_EXPIRATION   = 0x40,  // check if expiration flag is ignored
            ACTIV_FLAGS_NONE            = 0,     // no flags
            ACTIV_FLAGS_ALL             = (ACTIV_FLAGS_NO_LIMIT|ACTIV_FLAGS_NO_STOP|ACTIV_FLAGS_NO_SLIMIT|ACTIV_FLAGS_NO_SL|ACTIV_FLAGS_NO_TP|ACTIV_FLAGS_NO_SO|ACTIV_FLAGS_NO_EXPIRATION)
        };

        /// <summary>
        /// A bit set. The API_* members 0x10 to 0x80 are bits like the rest, and MODIFY_FLAGS_ALL,
        /// 0xFF, sets all eight.
        /// </summary>
        public enum  EnTradeModifyFlags
        {
            MODIFY_FLAGS_ADMIN = 0x1,  // modify order from Admin terminal
            MODIFY_FLAGS_MANAGER = 0x2,  // modify order from Manager terminal
            MODIFY_FLAGS_POSITION = 0x4,  // modify all position orders (open/sl/tp)
            MODIFY_FLAGS_RESTORE = 0x8,  // virtual hedged order re-opening after stopout
            MODIFY_FLAGS_API_ADMIN = 0x10,
            MODIFY_FLAGS_API_MANAGER = 0x20,
            MODIFY_FLAGS_API_SERVER = 0x40,
            MODIFY_FLAGS_API_GATEWAY = 0x80,
            //---
            MODIFY_FLAGS_NONE = 0x00,      // reset all flags
            MODIFY_FLAGS_ALL = 0xFF
        };
    }
}
