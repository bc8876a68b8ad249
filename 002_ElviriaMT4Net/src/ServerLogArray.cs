/*
 * Presents a natively allocated block of MT4.ServerLog entries as an enumerable sequence of
 * ServerLog wrappers. The nested enumerator walks positions 0 to Length-1 and obtains each entry
 * via the array's indexer, checking Length on every move. Disposal frees the block through
 * Module1.FreeMemory and nulls the pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class ServerLogArray : IEnumerable<ServerLog>, IDisposable
    {
        private unsafe MT4.ServerLog* m_server_log_array;

        /// <summary>
        /// Entry count of the native block. It is returned by Length and ends enumeration.
        /// </summary>
        private int m_array_size;

        private class ServerLogEnumerator : IEnumerator<ServerLog>
        {
            private ServerLogArray m_infos;

            private int m_index;

            public ServerLogEnumerator(ServerLogArray infos)
            {
                m_infos = infos;
                // Positions the cursor before the first entry so that the first MoveNext reaches
                // index 0.
                m_index = -1;
            }

            #region IEnumerator Member

            /// <summary>
            /// Increments, then tests against Length. With Length 5 it returns true five times
            /// (indices 0 to 4) and false at 5. An empty array returns false immediately.
            /// </summary>
            public virtual bool MoveNext()
            {
                m_index += 1;
                return m_index < m_infos.Length;
            }

            #endregion IEnumerator Member

            #region IEnumerator<ServerLog> Member

            ServerLog IEnumerator<ServerLog>.Current
            {
                // Goes to the owning array's indexer at the current position on every read.
                get { return m_infos[m_index]; }
            }

            #endregion IEnumerator<ServerLog> Member

            #region IEnumerator Member

            public object Current
            {
                get { return ((IEnumerator<ServerLog>)this).Current; }
            }

            public virtual void Reset()
            {
                m_index = -1;
            }

            #endregion IEnumerator Member

            /// <summary>
            /// No-op, because the enumerator has nothing of its own to free.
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

        public virtual IEnumerator<ServerLog> GetEnumerator()
        {
            return new ServerLogEnumerator(this);
        }

        #region IEnumerable Member

        /// <summary>
        /// Returns the generic enumerator as a plain IEnumerator. The explicit
        /// IEnumerable.GetEnumerator calls this, so both paths end in the same virtual method.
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
        /// A fresh instance has a null block and size zero, so enumeration yields no entries.
        /// </summary>
        unsafe public ServerLogArray()
        {
            m_server_log_array = null;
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
            Module1.FreeMemory(m_server_log_array);
            m_server_log_array = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.FreeMemory(m_server_log_array);
            m_server_log_array = null;
        }
    }
}
