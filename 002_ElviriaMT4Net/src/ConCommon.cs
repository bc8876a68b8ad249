/*
 * Wraps a pointer to a native MT4.ConCommon struct. Owner reads the text at the struct's start,
 * and ToAPI returns the pointer for native calls. Whichever way Dispose is reached, the pointer
 * goes to Module1.delete and the field is set to null afterwards.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public class ConCommon : IDisposable
    {
        unsafe private MT4.ConCommon* m_con_common;

        unsafe public String Owner
        {
            // Reads from offset zero up to the first zero byte and returns a fresh managed string
            // on every call. Owner is read-only here.
            get { return new String((sbyte*)m_con_common); }
        }

        unsafe public MT4.ConCommon* ToAPI()
        {
            return m_con_common;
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
            Module1.delete(m_con_common);
            m_con_common = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_con_common);
            m_con_common = null;
        }
    }
}
