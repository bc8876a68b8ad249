/*
 * Wraps a pointer to a native MT4.ChartInfo struct. It exposes the text stored at the start of the
 * struct as Symbol and returns the raw pointer through ToAPI for native calls. Both dispose paths
 * pass the pointer to Module1.delete and clear the field, so this object owns the struct it points
 * to.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public class ChartInfo : IDisposable
    {
        unsafe private MT4.ChartInfo* m_chart_info;

        unsafe public String Symbol
        {
            // Each read builds a new managed string from the bytes at offset zero up to the first
            // zero byte. Changing the text means writing into the native struct, since there is no
            // setter.
            get { return new String((sbyte*)m_chart_info); }
        }

        unsafe public MT4.ChartInfo* ToAPI()
        {
            return m_chart_info;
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
            Module1.delete(m_chart_info);
            m_chart_info = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_chart_info);
            m_chart_info = null;
        }
    }
}
