/*
 * Wraps a pointer to a native MT4.BalanceDiff struct. login reads and writes the int at offset
 * zero of that struct, and ToAPI hands the raw pointer back for native calls. Only Dispose(true)
 * releases the struct: it passes the pointer to Module1.delete and clears the field, while
 * Dispose(false) does nothing.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public class BalanceDiff : IDisposable
    {
        unsafe private MT4.BalanceDiff* m_balance_diff;

        unsafe public int login
        {
            get { return *((int*)m_balance_diff); }
            set { *((int*)m_balance_diff) = value; }
        }

        unsafe public MT4.BalanceDiff* ToAPI()
        {
            return m_balance_diff;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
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
            Module1.delete(m_balance_diff);
            // Clearing the field makes any later ToAPI call return null rather than the released
            // address.
            m_balance_diff = null;
        }
    }
}
