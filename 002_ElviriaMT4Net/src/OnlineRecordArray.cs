/*
 * Presents a natively allocated block of MT4.OnlineRecord entries as an enumerable sequence of
 * OnlineRecord wrappers. Iteration walks indices 0 to Length-1 and takes each item from the
 * array's indexer, checking Length afresh on every step. Disposal releases the block with
 * Module1.FreeMemory and nulls the pointer. The size field is left unchanged, so Length still
 * reports the old count afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class OnlineRecordArray : IEnumerable<OnlineRecord>, IDisposable
    {
        private unsafe MT4.OnlineRecord* m_online_record_array;

        /// <summary>
        /// Holds the number of records in the block. It is exposed as Length and bounds the
        /// enumerator.
        /// </summary>
        private int m_array_size;

        private class OnlineRecordEnumerator : IEnumerator<OnlineRecord>
        {
            private OnlineRecordArray m_infos;

            private int m_index;

            public OnlineRecordEnumerator(OnlineRecordArray infos)
            {
                m_infos = infos;
                // Sets the position to -1 so that the first MoveNext yields element 0.
                m_index = -1;
            }

            #region IEnumerator Member

            /// <summary>
            /// Moves one step, then tests against Length. For Length 2 it returns true, true, then
            /// false at index 2. An empty array returns false at once.
            /// </summary>
            public virtual bool MoveNext()
            {
                m_index += 1;
                return m_index < m_infos.Length;
            }

            #endregion IEnumerator Member

            #region IEnumerator<OnlineRecord> Member

            OnlineRecord IEnumerator<OnlineRecord>.Current
            {
                // Delegates to the owning array's indexer at the current position. No item is
                // cached between reads.
                get { return m_infos[m_index]; }
            }

            #endregion IEnumerator<OnlineRecord> Member

            #region IEnumerator Member

            public object Current
            {
                get { return ((IEnumerator<OnlineRecord>)this).Current; }
            }

            public virtual void Reset()
            {
                m_index = -1;
            }

            #endregion IEnumerator Member

            /// <summary>
            /// Releases nothing, because the enumerator holds only a reference to the array and an
            /// index.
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

        public virtual IEnumerator<OnlineRecord> GetEnumerator()
        {
            return new OnlineRecordEnumerator(this);
        }

        #region IEnumerable Member

        /// <summary>
        /// Routes the non-generic enumeration through the virtual GetEnumerator, so both kinds of
        /// foreach share one implementation.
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
        /// Starts empty, with a null block and zero size, so a fresh instance enumerates no
        /// records.
        /// </summary>
        unsafe public OnlineRecordArray()
        {
            m_online_record_array = null;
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
            Module1.FreeMemory(m_online_record_array);
            m_online_record_array = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.FreeMemory(m_online_record_array);
            m_online_record_array = null;
        }
    }
}
