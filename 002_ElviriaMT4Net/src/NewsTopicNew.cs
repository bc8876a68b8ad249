/*
 * Wraps a pointer to a native MT4.NewsTopicNew struct, with key mapped onto the int at offset zero
 * and ToAPI returning the pointer. Only Dispose(true) releases the struct through Module1.delete.
 * Dispose(false) leaves the pointer as it is.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public class NewsTopicNew : IDisposable
    {
        unsafe private MT4.NewsTopicNew* m_newstopicnew;

        unsafe public uint key
        {
            // Same bits, read as uint: an int of -2 reads as 4294967294.
            get { return (uint)*((int*)m_newstopicnew); }
            set { *((int*)m_newstopicnew) = (int)value; }
        }

        unsafe public MT4.NewsTopicNew* ToAPI()
        {
            return m_newstopicnew;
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
            Module1.delete(m_newstopicnew);
            m_newstopicnew = null;
        }
    }
}
