/*
 * Wraps a pointer to a native MT4.NewsTopic struct. Key reads and writes the int at offset zero as
 * an unsigned value, and ToAPI returns the raw pointer for native calls. Both dispose paths
 * release the struct through Module1.delete and then clear the field.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public class NewsTopic : IDisposable
    {
        unsafe private MT4.NewsTopic* m_news_topic;

        unsafe public uint Key
        {
            // Reinterprets the stored bits as unsigned. A stored -1 reads as 4294967295, and under
            // default unchecked arithmetic the setter writes 4294967295 back as -1.
            get { return (uint)*((int*)m_news_topic); }
            set { *((int*)m_news_topic) = (int)value; }
        }

        unsafe public MT4.NewsTopic* ToAPI()
        {
            return m_news_topic;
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
            Module1.delete(m_news_topic);
            m_news_topic = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_news_topic);
            m_news_topic = null;
        }
    }
}
