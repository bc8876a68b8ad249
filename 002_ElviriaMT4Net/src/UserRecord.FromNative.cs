using System.Collections.Generic;

namespace Elviria.MT4Net
{
    public partial class UserRecord
    {
        public unsafe UserRecord(MT4.UserRecord* record) { m_user_record = record; }
    }

    public partial class UserRecordArray
    {
        /// <summary>
        /// Frees the native vector with its records; a second call does nothing.
        /// </summary>
        private unsafe void DestroyNative()
        {
            fixed (UserRecordNativeArray** vector = &m_user_record_array)
            {
                Module1.DisposeUserVectorPtr((std.UserVectorPtr*) vector);
            }
            m_user_record_array = null;
        }

        /// <summary>
        /// The finalize path frees the same.
        /// </summary>
        private void FinalizeNative()
        {
            DestroyNative();
        }

        private unsafe int RecordCount => m_user_record_array == null ? 0 : (int) (m_user_record_array->items.last - m_user_record_array->items.first);

        private partial class UserRecordEnumerator
        {
            /// <summary>
            /// Points the native iterator (made on the first call) at the next record.
            /// </summary>
            public virtual unsafe bool MoveNext()
            {
                m_index += 1;
                if (m_index >= m_infos.RecordCount)
                {
                    return false;
                }
                if (m_it == null)
                {
                    m_it = (UserRecordNativeIterator*) Module1.@new((ulong) sizeof(UserRecordNativeIterator));
                    m_it->it.iteratorBase.parent = m_infos.m_user_record_array;
                }
                m_it->it.iteratorBase.current = m_infos.m_user_record_array->items.first + m_index;
                return true;
            }

            /// <summary>
            /// A copy of the current record, owned by the returned wrapper.
            /// </summary>
            unsafe UserRecord IEnumerator<UserRecord>.Current => new UserRecord(Module1.CopyRecord(Module1.GetUserRecordFromUserDequeIterator(&m_it->it), 0, 1));
        }
    }
}
