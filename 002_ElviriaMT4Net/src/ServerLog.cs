/*
 * Wraps a pointer to a native MT4.ServerLog struct and maps Code onto its leading int. ToAPI
 * returns the raw pointer for native calls. Either dispose path releases the struct through
 * Module1.delete and nulls the field, so this object owns the struct.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class ServerLog : IDisposable
    {
        unsafe private MT4.ServerLog* m_server_log;

        unsafe public int Code
        {
            // Reads and writes the int at offset zero without any validation, so any int value is
            // accepted.
            get { return *((int*)m_server_log); }
            set { *((int*)m_server_log) = value; }
        }

        unsafe public MT4.ServerLog* ToAPI()
        {
            return m_server_log;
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
            Module1.delete(m_server_log);
            m_server_log = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_server_log);
            m_server_log = null;
        }
    }
}
