/*
 * Wraps a pointer to a native MT4.RateInfo struct and exposes its leading int as a DateTime
 * through RateTime. ToAPI returns the pointer for native calls. Both dispose paths release it
 * through Module1.delete and clear the field.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class RateInfo : IDisposable
    {
        unsafe private MT4.RateInfo* m_rate_info;

        unsafe public DateTime RateTime
        {
            // The time lives in the struct's first int. Reads pass it through
            // Module1.FromUnixSeconds, and writes store whatever int Module1.ToUnixSeconds
            // returns, so only values an int can hold survive the round trip.
            get { return Module1.FromUnixSeconds(*((int*)m_rate_info)); }
            set { *((int*)m_rate_info) = Module1.ToUnixSeconds(value); }
        }

        unsafe public MT4.RateInfo* ToAPI()
        {
            return m_rate_info;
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
            Module1.delete(m_rate_info);
            m_rate_info = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_rate_info);
            m_rate_info = null;
        }
    }
}
