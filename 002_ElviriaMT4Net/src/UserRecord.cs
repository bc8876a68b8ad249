/*
 * Wraps native user records. UserRecord owns one record and exposes its login in place, plus the
 * raw pointer through ToAPI. UserRecordArray adopts a caller-supplied native container and
 * enumerates it with a private enumerator that may hold a native iterator. Dispose deletes the
 * record; on the enumerator it releases the iterator only when called explicitly.
 */
using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class UserRecord : IDisposable
    {
        // Fields
        private unsafe MT4.UserRecord* m_user_record;

        // CPP_DESCRIPTION: Login.
        public unsafe int Login
        {
            get
            {
                return m_user_record->login; // returns int value
            }
            set
            {
                m_user_record->login = value; // assign value to int
            }
        }

        private unsafe void DestroyNative()
        {
            Module1.delete(m_user_record);
            m_user_record = null;
        }

        // CPP_DESCRIPTION: Cast from managed to native structure.
        unsafe public MT4.UserRecord* ToAPI()
        {
            // Returns the owned pointer without giving up ownership, so it must not be used after
            // Dispose has deleted the record.
            return m_user_record;
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_user_record);
            m_user_record = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

	public partial class UserRecordArray : System.Collections.Generic.IEnumerable<UserRecord>, IDisposable
	{
	    // Methods
	    public virtual System.Collections.Generic.IEnumerator<UserRecord> GetEnumerator()
	    {
	        return new UserRecordArray.UserRecordEnumerator(this);
	    }

	    public virtual IEnumerator EnumerableEnumerator()
	    {
	        return GetEnumerator();
	    }

	    IEnumerator System.Collections.IEnumerable.GetEnumerator()
	    {
	        return this.EnumerableEnumerator();
	    }

	    // Fields
	    // CPP_NAME: m_user_record_array.
	    private unsafe UserRecordNativeArray* m_user_record_array;

	    // Constructors
	    unsafe public UserRecordArray(UserRecordNativeArray* s_array)
	    {
	        // The container is taken as is, not copied, and its release is left to this wrapper's
	        // Dispose.
	        m_user_record_array = s_array;
	    }

	    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	    {
	        if (disposing)
	        {
	            DestroyNative();
	        }
	        else
	        {
	            FinalizeNative();
	        }
	    }

	    public void Dispose()
	    {
	        Dispose(true);
	        GC.SuppressFinalize(this);
	    }

		private partial class UserRecordEnumerator: System.Collections.Generic.IEnumerator<UserRecord>
		{
			// Fields
			private UserRecordArray m_infos;
			private int m_index;
			/// <summary>
			/// Native iterator, null at construction and again after ReleaseIterator.
			/// </summary>
			private unsafe UserRecordNativeIterator* m_it;

			// Constructors
		    unsafe public UserRecordEnumerator(UserRecordArray infos)
			{
				m_infos = infos;
				m_index = -1;
			    m_it = null;
			}

			private unsafe void ReleaseIterator()
			{
				UserRecordNativeIterator* it = m_it;
			    // Checking for null and clearing afterwards lets ReleaseIterator run more than
			    // once, such as on repeated Dispose calls, without deleting twice.
			    if (it != null)
			    {
			        Module1.delete(it);
			        m_it = null;
			    }
			}

	        public object Current
	        {
	            get
	            {
	                // The non-generic Current forwards to the typed one, so both views return the
	                // same record.
	                return ((System.Collections.Generic.IEnumerator<UserRecord>)this).Current;
	            }
	        }

	        public virtual void Reset()
	        {
	            // Only the position is rewound; m_it keeps whatever iterator it holds.
	            m_index = -1;
	        }

	        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	        {
	            // With disposing false nothing is released, so the native iterator is freed only
	            // through an explicit Dispose.
	            if (disposing)
	            {
	                ReleaseIterator();
	            }
	        }

	        public void Dispose()
	        {
	            Dispose(true);
	            GC.SuppressFinalize(this);
	        }

		}
	}
}
