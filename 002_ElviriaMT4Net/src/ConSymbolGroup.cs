/*
 * Wraps native symbol-group records for managed callers. ConSymbolGroup owns one native struct and
 * exposes its leading text as Name. ConSymbolGroupArray owns a contiguous native block of such
 * structs plus its element count. Enumeration walks that block by index through a private
 * enumerator that reads Length and the array indexer. Both wrappers free their native memory in
 * Dispose and then null the pointer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
	public partial class ConSymbolGroup : IDisposable
	{
		// Fields
		private unsafe MT4.ConSymbolGroup* m_con_symbol_group;

		public unsafe string Name
		{
			get
			{
				// Reads bytes from the struct's first address up to the first zero byte, decoded
				// with the default ANSI code page, so the name text must sit at offset zero of the
				// native record.
				return new string((sbyte*)m_con_symbol_group);
			}
		}

		private unsafe void DestroyNative()
		{
			Module1.delete(m_con_symbol_group);
			m_con_symbol_group = null;
		}

		private unsafe void FinalizeNative()
		{
			Module1.delete(m_con_symbol_group);
			m_con_symbol_group = null;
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

	public partial class ConSymbolGroupArray : IEnumerable<ConSymbolGroup>, IDisposable
	{
		// Methods
		public virtual IEnumerator<ConSymbolGroup> GetEnumerator()
		{
			return new ConSymbolGroupArray.ConSymbolGroupEnumerator(this);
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
		// CPP_NAME: m_con_symbol_group_array.
		// CPP_INITIALIZER: 0.
		private unsafe MT4.ConSymbolGroup* m_con_symbol_group_array;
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
		public unsafe ConSymbolGroupArray()
		{
			m_con_symbol_group_array = null;
			m_array_size = 0;
		}

		private unsafe void DestroyNative()
		{
			// Whole arrays are released with Module1.FreeMemory, whereas single records go through
			// Module1.delete.
			Module1.FreeMemory(m_con_symbol_group_array);
			m_con_symbol_group_array = null;
		}

		private unsafe void FinalizeNative()
		{
			Module1.FreeMemory(m_con_symbol_group_array);
			m_con_symbol_group_array = null;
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

		private class ConSymbolGroupEnumerator : IEnumerator<ConSymbolGroup>
		{
			// Fields
			private ConSymbolGroupArray m_infos;
			private int m_index;

			// Constructors
			public ConSymbolGroupEnumerator(ConSymbolGroupArray infos)
			{
				m_infos = infos;
				m_index = -1;
			}

			public virtual bool MoveNext()
			{
				m_index += 1;
				// The index advances before the bound check. With Length 3 the calls return true
				// at 0, 1 and 2, then false at 3. An empty array, as built by the constructor,
				// ends on the first call because 0 < 0 fails.
				return (m_index < m_infos.Length);
			}

			ConSymbolGroup IEnumerator<ConSymbolGroup>.Current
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
					return ((IEnumerator<ConSymbolGroup>)this).Current;
				}
			}

			public virtual void Reset()
			{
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
