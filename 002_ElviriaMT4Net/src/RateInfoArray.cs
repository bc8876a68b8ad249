/*
 * Presents a natively allocated block of MT4.RateInfo records as an enumerable sequence of
 * RateInfo wrappers. The enumerator advances an index up to Length and fetches each element
 * through the array's indexer. Dispose frees the block with Module1.FreeMemory and sets the
 * pointer to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class RateInfoArray : IEnumerable<RateInfo>, IDisposable
    {
        private unsafe MT4.RateInfo* m_rate_info_array;

        /// <summary>
        /// Element count of the native block. It is used as Length and as the enumerator's stopping
        /// point.
        /// </summary>
        private int m_array_size;

        private class RateInfoEnumerator : IEnumerator<RateInfo>
        {
            private RateInfoArray m_infos;

            private int m_index;

            public RateInfoEnumerator(RateInfoArray infos)
            {
                m_infos = infos;
                // Begins before the first record so that the first MoveNext selects index 0.
                m_index = -1;
            }

            #region IEnumerator Member

            /// <summary>
            /// Adds one to the index and returns whether it is still below Length. For Length 1 it
            /// gives true at index 0, then false at index 1.
            /// </summary>
            public virtual bool MoveNext()
            {
                m_index += 1;
                return m_index < m_infos.Length;
            }

            #endregion IEnumerator Member

            #region IEnumerator<RateInfo> Member

            RateInfo IEnumerator<RateInfo>.Current
            {
                // Reads through the owning array's indexer each time, at the current index.
                get { return m_infos[m_index]; }
            }

            #endregion IEnumerator<RateInfo> Member

            #region IEnumerator Member

            public object Current
            {
                get { return ((IEnumerator<RateInfo>)this).Current; }
            }

            public virtual void Reset()
            {
                m_index = -1;
            }

            #endregion IEnumerator Member

            /// <summary>
            /// Empty, since the enumerator owns no native memory.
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

        public virtual IEnumerator<RateInfo> GetEnumerator()
        {
            return new RateInfoEnumerator(this);
        }

        #region IEnumerable Member

        /// <summary>
        /// Forwards to the virtual generic GetEnumerator, which the explicit IEnumerable
        /// implementation below also reaches.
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
        /// An instance built here has no block and a size of zero, so iteration over it ends
        /// immediately.
        /// </summary>
        unsafe public RateInfoArray()
        {
            m_rate_info_array = null;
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
            Module1.FreeMemory(m_rate_info_array);
            m_rate_info_array = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.FreeMemory(m_rate_info_array);
            m_rate_info_array = null;
        }
    }
}
