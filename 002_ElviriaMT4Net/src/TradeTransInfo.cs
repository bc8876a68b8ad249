/*
 * Wraps a pointer to a native MT4.TradeTransInfo struct, exposing its first byte as a
 * TradeTransactionType through Type and the raw pointer through ToAPI. Both dispose paths release
 * the struct with Module1.delete and then clear the field.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public class TradeTransInfo : IDisposable
    {
        unsafe private MT4.TradeTransInfo* m_trade_trans_info;

        unsafe public TradeTransactionType Type
        {
            // Only the first byte is touched. The getter reads it as unsigned, and the setter
            // keeps the enum's low eight bits through an sbyte cast. A value of 200 is stored as
            // -56, whose bit pattern reads back as 200.
            get { return (TradeTransactionType)(*((byte*)m_trade_trans_info)); }
            set { *((sbyte*)m_trade_trans_info) = (sbyte)value; }
        }

        unsafe public MT4.TradeTransInfo* ToAPI()
        {
            return m_trade_trans_info;
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
            else
            {
                ReleaseUnmanagedResources();
            }
        }

        /// <summary>
        /// Dispose method implementing IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        unsafe private void ReleaseManagedResources()
        {
            Module1.delete(m_trade_trans_info);
            m_trade_trans_info = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_trade_trans_info);
            m_trade_trans_info = null;
        }
    }
}
