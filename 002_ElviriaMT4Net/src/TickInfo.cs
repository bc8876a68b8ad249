/*
 * Wraps native tick records. TickInfo owns one record and reads its symbol text from the start of
 * the struct. TickInfoArray owns a contiguous native block of ticks with a separate size and
 * supports foreach through a private index-based enumerator. Both release their native memory in
 * Dispose and then null the pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
	public partial class TickInfo : IDisposable
	{
		// Fields
		private unsafe MT4.TickInfo* m_tick_info;

		public unsafe string Symbol
		{
			get
			{
				// The symbol must be the record's leading field, since the string is decoded from
				// offset zero up to the first zero byte with the default ANSI code page.
				return new string((sbyte*)m_tick_info);
			}
		}

		private unsafe void DestroyNative()
		{
			Module1.delete(m_tick_info);
			m_tick_info = null;
		}

		private unsafe void FinalizeNative()
		{
			Module1.delete(m_tick_info);
			m_tick_info = null;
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

	public partial class TickInfoArray : IEnumerable<TickInfo>, IDisposable
	{
		// Methods
		public virtual IEnumerator<TickInfo> GetEnumerator()
		{
			return new TickInfoArray.TickInfoEnumerator(this);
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
		private unsafe MT4.TickInfo* m_tick_info_array;
		private int m_array_size;

		public int Length
		{
			get
			{
				return m_array_size;
			}
		}

		// Constructors
		public unsafe TickInfoArray()
		{
			m_tick_info_array = null;
			m_array_size = 0;
		}

		private unsafe void DestroyNative()
		{
			// The block is freed with Module1.FreeMemory rather than delete, as with the other
			// array wrappers.
			Module1.FreeMemory(m_tick_info_array);
			m_tick_info_array = null;
		}

		private unsafe void FinalizeNative()
		{
			Module1.FreeMemory(m_tick_info_array);
			m_tick_info_array = null;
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

		private class TickInfoEnumerator : IEnumerator<TickInfo>
		{
			// Fields
			private TickInfoArray m_infos;
			private int m_index;

			// Constructors
			public TickInfoEnumerator(TickInfoArray infos)
			{
				m_infos = infos;
				m_index = -1;
			}

			public virtual bool MoveNext()
			{
				m_index += 1;
				// Length is read on every step, so enumeration follows the array's current size;
				// an empty array returns false on the first call.
				return (m_index < m_infos.Length);
			}

			TickInfo IEnumerator<TickInfo>.Current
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
					return ((IEnumerator<TickInfo>)this).Current;
				}
			}

			public virtual void Reset()
			{
				m_index = -1;
			}

			/// <summary>
			/// There is nothing to release, because the enumerator holds only a managed reference
			/// and an index.
			/// </summary>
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
