/*
 * Presents a natively allocated block of MT4.RequestInfo records as an enumerable sequence of
 * RequestInfo wrappers. A nested enumerator counts from 0 to Length-1, pulls each element through
 * the array's indexer and re-checks Length on every advance. Disposal gives the block to
 * Module1.FreeMemory and clears the pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class RequestInfoArray : IEnumerable<RequestInfo>, IDisposable
    {
        private unsafe MT4.RequestInfo* m_request_info_array;

        /// <summary>
        /// Number of requests in the block. Length returns it unchanged.
        /// </summary>
        private int m_array_size;

        private class RequestInfoEnumerator : IEnumerator<RequestInfo>
        {
            private RequestInfoArray m_infos;

            private int m_index;

            public RequestInfoEnumerator(RequestInfoArray infos)
            {
                m_infos = infos;
                // A position of -1 means "before the first element", which the first MoveNext
                // turns into 0.
                m_index = -1;
            }

            #region IEnumerator Member

            /// <summary>
            /// Steps and then bounds-checks. For Length 4 it succeeds for indices 0 to 3 and fails
            /// at 4. For Length 0 it fails on the first call.
            /// </summary>
            public virtual bool MoveNext()
            {
                m_index += 1;
                return m_index < m_infos.Length;
            }

            #endregion IEnumerator Member

            #region IEnumerator<RequestInfo> Member

            RequestInfo IEnumerator<RequestInfo>.Current
            {
                // Fetches the item from the array's indexer at the current index on every access.
                get { return m_infos[m_index]; }
            }

            #endregion IEnumerator<RequestInfo> Member

            #region IEnumerator Member

            public object Current
            {
                get { return ((IEnumerator<RequestInfo>)this).Current; }
            }

            public virtual void Reset()
            {
                m_index = -1;
            }

            #endregion IEnumerator Member

            /// <summary>
            /// Nothing to release, because the enumerator only references the array.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
            }

            #region IDisposable Member

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion IDisposable Member
        }

        public virtual IEnumerator<RequestInfo> GetEnumerator()
        {
            return new RequestInfoEnumerator(this);
        }

        #region IEnumerable Member

        /// <summary>
        /// The non-generic enumeration path funnels into the virtual GetEnumerator, keeping both
        /// paths consistent under overriding.
        /// </summary>
        public virtual IEnumerator EnumerableEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return EnumerableEnumerator();
        }

        #endregion IEnumerable Member

        public int Length
        {
            get { return m_array_size; }
        }

        /// <summary>
        /// Initialises to an empty state with a null pointer and zero length, so foreach does
        /// nothing.
        /// </summary>
        unsafe public RequestInfoArray()
        {
            m_request_info_array = null;
            m_array_size = 0;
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
            Module1.FreeMemory(m_request_info_array);
            m_request_info_array = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.FreeMemory(m_request_info_array);
            m_request_info_array = null;
        }
    }
}
