/*
 * Wraps native group security settings. GroupSecurity owns one native record and maps its integer
 * show flag to a bool. GroupSecurityArray owns a contiguous native block of these records with a
 * separate count, and callers can enumerate it with foreach. Each enumerator step asks the array's
 * indexer for the element at the current position, bounded by Length. Dispose releases the native
 * memory and clears the pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
	public partial class GroupSecurity : IDisposable
	{
		// Fields
		// CPP_NAME: m_group_security.
		// CPP_INITIALIZER: 0.
		private unsafe MT4.ConGroupSec* m_group_security;

		// CPP_DESCRIPTION: Symbol show flag.
		public unsafe bool Show
		{
			get
			{
				// Any nonzero native value counts as shown. A stored 2 reads as true, and writing
				// it back through the setter stores 1.
				return m_group_security->show != 0;
			}
			set
			{
				m_group_security->show = value ? 1 : 0;
			}
		}

		private unsafe void DestroyNative()
		{
			Module1.delete(m_group_security);
			m_group_security = null;
		}

		private unsafe void FinalizeNative()
		{
			Module1.delete(m_group_security);
			m_group_security = null;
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
			// Tells the runtime not to finalize this object, since its native record has already
			// been released here.
			GC.SuppressFinalize(this);
		}
	}

	public partial class GroupSecurityArray : IEnumerable<GroupSecurity>, IDisposable
	{
		// Methods
		public virtual IEnumerator<GroupSecurity> GetEnumerator()
		{
			return new GroupSecurityArray.GroupSecurityEnumerator(this);
		}

		public virtual IEnumerator EnumerableEnumerator()
		{
			return GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.EnumerableEnumerator();
		}

		// Fields
		// CPP_NAME: m_group_security_array.
		// CPP_INITIALIZER: 0.
		private unsafe MT4.ConGroupSec* m_group_security_array;
		// CPP_NAME: m_array_size.
		// CPP_INITIALIZER: 0.
		private int m_array_size;

		public int Length
		{
			get
			{
				return m_array_size;
			}
		}

		// Constructors
		public unsafe GroupSecurityArray()
		{
			// A new array starts empty with no native block, so Length is 0 and enumeration yields
			// nothing.
			m_group_security_array = null;
			m_array_size = 0;
		}

		private unsafe void DestroyNative()
		{
			Module1.FreeMemory(m_group_security_array);
			m_group_security_array = null;
		}

		private unsafe void FinalizeNative()
		{
			Module1.FreeMemory(m_group_security_array);
			m_group_security_array = null;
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

		private class GroupSecurityEnumerator : IEnumerator<GroupSecurity>
		{
			// Fields
			private GroupSecurityArray m_infos;
			private int m_index;

			// Constructors
			public GroupSecurityEnumerator(GroupSecurityArray infos)
			{
				m_infos = infos;
				// Starting at -1 places the enumerator before the first element, as IEnumerator
				// requires; the first MoveNext moves it to index 0.
				m_index = -1;
			}

			public virtual bool MoveNext()
			{
				m_index += 1;
				return (m_index < m_infos.Length);
			}

			GroupSecurity IEnumerator<GroupSecurity>.Current
			{
				get
				{
					return m_infos[m_index];
				}
			}

			public object Current
			{
				get
				{
					return ((IEnumerator<GroupSecurity>)this).Current;
				}
			}

			public virtual void Reset()
			{
				// Only the index is rewound, and the same array instance is enumerated again from
				// the start.
				m_index = -1;
			}

			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}
}
