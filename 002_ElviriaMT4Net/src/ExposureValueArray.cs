/*
 * Presents a natively allocated block of MT4.ExposureValue records as an enumerable sequence of
 * ExposureValue wrappers. The nested enumerator steps an index from 0 to Length-1 and fetches each
 * item through the array's indexer, re-reading Length on every step. Disposal hands the whole
 * block to Module1.FreeMemory, unlike the single-record wrappers, which use Module1.delete. It
 * then nulls the pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class ExposureValueArray : IEnumerable<ExposureValue>, IDisposable
    {
        private unsafe MT4.ExposureValue* m_exposure_value_array;

        /// <summary>
        /// Counts elements, not bytes. Length returns it, and the enumerator stops once its index
        /// reaches it.
        /// </summary>
        private int m_array_size;

        private class ExposureValueEnumerator : IEnumerator<ExposureValue>
        {
            private ExposureValueArray m_infos;

            private int m_index;

            public ExposureValueEnumerator(ExposureValueArray infos)
            {
                m_infos = infos;
                // Starts one before the first element so that the first MoveNext lands on index 0.
                m_index = -1;
            }

            #region IEnumerator Member

            /// <summary>
            /// Increments first, then compares. With Length 3 it returns true at indices 0, 1 and 2
            /// and false at 3. With Length 0 the very first call returns false.
            /// </summary>
            public virtual bool MoveNext()
            {
                m_index += 1;
                return m_index < m_infos.Length;
            }

            #endregion IEnumerator Member

            #region IEnumerator<ExposureValue> Member

            ExposureValue IEnumerator<ExposureValue>.Current
            {
                // Indexes the owning array with the current position, so each read goes back to
                // the array instead of to a cached item.
                get { return m_infos[m_index]; }
            }

            #endregion IEnumerator<ExposureValue> Member

            #region IEnumerator Member

            public object Current
            {
                get { return ((IEnumerator<ExposureValue>)this).Current; }
            }

            public virtual void Reset()
            {
                m_index = -1;
            }

            #endregion IEnumerator Member

            /// <summary>
            /// The enumerator owns nothing, so disposing it leaves the array and its native block
            /// untouched.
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

        public virtual IEnumerator<ExposureValue> GetEnumerator()
        {
            return new ExposureValueEnumerator(this);
        }

        #region IEnumerable Member

        /// <summary>
        /// Both GetEnumerator paths end in the virtual generic GetEnumerator, so foreach over
        /// either interface follows any override of it.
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
        /// A new instance is empty, with a null block and a size of zero, so enumerating it yields
        /// nothing.
        /// </summary>
        unsafe public ExposureValueArray()
        {
            m_exposure_value_array = null;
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
            Module1.FreeMemory(m_exposure_value_array);
            m_exposure_value_array = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.FreeMemory(m_exposure_value_array);
            m_exposure_value_array = null;
        }
    }
}
