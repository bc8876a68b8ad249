/*
 * Wraps one native trade record. It exposes the order field as a read-write property and the raw
 * pointer through ToAPI, and deletes the record in Dispose.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class TradeRecord : IDisposable
    {
        // Fields
        private unsafe MT4.TradeRecord* m_trade_record;

        // CPP_DESCRIPTION: Order.
        public unsafe int Order
        {
            get
            {
                return m_trade_record->order;
            }
            set
            {
                // Writes directly into the native record, so the change is visible to native code
                // given ToAPI's pointer.
                m_trade_record->order = value;
            }
        }

        public DateTime ValueDate
        {
            set
            {
            }
            get
            {
                return new DateTime(1970, 1, 1, 0, 0, 0);
            }
        }

        public int Spread
        {
            set
            {
            }
            get
            {
                return 0;
            }
        }

        private unsafe void DestroyNative()
        {
            Module1.delete(m_trade_record);
            m_trade_record = null;
        }

        // CPP_DESCRIPTION: Cast from managed to native structure.
        unsafe public MT4.TradeRecord* ToAPI()
        {
            // The pointer remains owned by this wrapper and is null after Dispose, so it must not
            // be kept past the wrapper's lifetime.
            return m_trade_record;
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_trade_record);
            m_trade_record = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Explicit disposal and finalization both delete the record and clear the pointer.
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
