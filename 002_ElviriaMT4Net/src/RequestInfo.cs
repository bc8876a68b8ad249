/*
 * Wraps a pointer to a native MT4.RequestInfo struct, exposing the int at offset zero as Id. Both
 * dispose paths pass the pointer to Module1.delete and set the field to null. After that, Id must
 * not be touched.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class RequestInfo : IDisposable
    {
        unsafe private MT4.RequestInfo* m_request_info;

        unsafe public int Id
        {
            // Reads and writes offset zero directly, so Id is whatever int the struct holds first,
            // with no range check.
            get { return *((int*)m_request_info); }
            set { *((int*)m_request_info) = value; }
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
            Module1.delete(m_request_info);
            m_request_info = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_request_info);
            m_request_info = null;
        }
    }
}
