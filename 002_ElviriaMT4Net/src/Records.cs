/*
 * Wraps native MT4 record structs in disposable managed classes. Single-record wrappers hold one
 * struct pointer and free it with Native.delete. Array wrappers hold a contiguous block plus an
 * element count and free it with Native.FreeMemory. Memory is released either by Dispose, which
 * then suppresses finalization, or by the finalizer, and both paths null the pointer afterwards.
 * Array wrappers are walked by a private nested enumerator that visits indexes 0 to Length-1
 * through the array's indexer. Scalar and string accessors read the first bytes of the live native
 * struct, so they are only usable until the wrapper releases it.
 */
using MT4;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Resources;
using System.Runtime.Versioning;
using System.Runtime.ExceptionServices;

namespace Elviria.MT4Net {
	public partial class ConPluginParamArray : IEnumerable<ConPluginParam>, IDisposable {
		/// <summary>
		/// Start of a native block of ConPluginParam structs owned by this wrapper. It is released
		/// with Native.FreeMemory, not Native.delete.
		/// </summary>
		private unsafe MT4.ConPluginParam* m_con_plugin_params;
		/// <summary>
		/// Element count for the block; Length reports it and the enumerator stops when its index
		/// reaches it.
		/// </summary>
		private int m_array_size;
		public virtual IEnumerator<ConPluginParam> GetEnumerator() {
			// Each call returns a new enumerator positioned before the first element, so separate
			// loops over the same array never share a position.
			return new ConPluginParamEnumerator(this);
		}
		/// <summary>
		/// Non-generic enumeration is routed through this virtual method, so a subclass overriding
		/// GetEnumerator changes both the generic and the non-generic path.
		/// </summary>
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		/// <summary>
		/// Explicit implementation: callers holding a plain IEnumerable reach GetEnumerator through
		/// EnumerableEnumerator.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// Builds an empty wrapper with a null pointer and zero length, so the first MoveNext
		/// returns false and no native memory is owned yet.
		/// </summary>
		public unsafe ConPluginParamArray() {
			this.m_con_plugin_params = null;
			this.m_array_size = 0;
		}
		/// <summary>
		/// Dispose path. Nulling the field afterwards means a repeated Dispose hands null to
		/// Native.FreeMemory rather than the already freed address.
		/// </summary>
		private unsafe void ReleaseOnDispose() {
			Native.FreeMemory(this.m_con_plugin_params);
			this.m_con_plugin_params = null;
		}
		/// <summary>
		/// Finalizer path; it does the same release, because the garbage collector never frees the
		/// unmanaged block by itself.
		/// </summary>
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_con_plugin_params);
			this.m_con_plugin_params = null;
		}
		/// <summary>
		/// Both branches free the same block and the flag only selects the helper; the U1 attribute
		/// marshals the flag as a single byte.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		/// <summary>
		/// SuppressFinalize runs after the release so the finalizer cannot free the block a second
		/// time.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Runs only when Dispose was never called, freeing the block on the finalizer thread.
		/// </summary>
		~ConPluginParamArray() {
			this.Dispose(false);
		}
		/// <summary>
		/// Forward-only cursor over a ConPluginParamArray. It keeps a reference to the array, not a
		/// copy, and rereads Length on every step.
		/// </summary>
		private class ConPluginParamEnumerator : IEnumerator<ConPluginParam> {
			private ConPluginParamArray m_infos;
			private int m_index;
			public ConPluginParamEnumerator(ConPluginParamArray infos) {
				this.m_infos = infos;
				// An index of -1 means before the first element; Current is meaningful only after
				// MoveNext has returned true.
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				// Increments before comparing. With Length 2, the first two calls move to 0 and 1
				// and return true, and the third moves to 2 and returns false.
				this.m_index++;
				return this.m_index < this.m_infos.Length;
			}
			ConPluginParam IEnumerator<ConPluginParam>.Current {
				get {
					// Fetches the element at the current index through the array's indexer each
					// time it is read.
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					// Forwards to the typed Current, so both views yield the same element.
					return ((IEnumerator<ConPluginParam>)this).Current;
				}
			}
			/// <summary>
			/// Returns to the before-first position so the same enumerator can walk the array again
			/// from index 0.
			/// </summary>
			public virtual void Reset() {
				this.m_index = -1;
			}
			/// <summary>
			/// Nothing to release: the enumerator owns no native memory, and disposing it leaves
			/// the array and its block untouched.
			/// </summary>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class GroupMargin : IDisposable {
		/// <summary>
		/// Pointer to one ConGroupMargin struct owned by this wrapper and freed with Native.delete.
		/// </summary>
		private unsafe MT4.ConGroupMargin* m_group_margin;
		public unsafe string Symbol {
			get {
				// Decodes the bytes at the very start of the struct, up to the first zero byte, as
				// an 8-bit string. Symbol is therefore the text held by the struct's first field,
				// and each read builds a new string.
				return new string((sbyte*)this.m_group_margin);
			}
		}
		private unsafe void ReleaseOnDispose() {
			// Clearing the field after delete keeps a later call from passing the freed address
			// again.
			Native.delete(this.m_group_margin);
			this.m_group_margin = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_group_margin);
			this.m_group_margin = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			// Releases the struct at once; SuppressFinalize then keeps the finalizer from deleting
			// it a second time.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~GroupMargin() {
			// Fallback release for a GroupMargin that was never disposed.
			this.Dispose(false);
		}
	}
	public partial class GroupMarginArray : IEnumerable<GroupMargin>, IDisposable {
		/// <summary>
		/// Contiguous block of m_array_size ConGroupMargin structs, released as one allocation by
		/// Native.FreeMemory.
		/// </summary>
		private unsafe MT4.ConGroupMargin* m_group_margin_array;
		private int m_array_size;
		public virtual IEnumerator<GroupMargin> GetEnumerator() {
			return new GroupMarginEnumerator(this);
		}
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// Starts with no block and Length 0.
		/// </summary>
		public unsafe GroupMarginArray() {
			this.m_group_margin_array = null;
			this.m_array_size = 0;
		}
		private unsafe void ReleaseOnDispose() {
			// FreeMemory matches how array blocks are released throughout this file; the
			// single-record wrappers use delete instead.
			Native.FreeMemory(this.m_group_margin_array);
			this.m_group_margin_array = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_group_margin_array);
			this.m_group_margin_array = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~GroupMarginArray() {
			this.Dispose(false);
		}
		/// <summary>
		/// Uses the same cursor logic as the other array enumerators: start at -1, advance, then
		/// compare against Length.
		/// </summary>
		private class GroupMarginEnumerator : IEnumerator<GroupMargin> {
			private GroupMarginArray m_infos;
			private int m_index;
			public GroupMarginEnumerator(GroupMarginArray infos) {
				this.m_infos = infos;
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				// With Length 0, the first call moves to 0 and returns false, so a foreach body
				// never runs.
				this.m_index++;
				return this.m_index < this.m_infos.Length;
			}
			GroupMargin IEnumerator<GroupMargin>.Current {
				get {
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					return ((IEnumerator<GroupMargin>)this).Current;
				}
			}
			public virtual void Reset() {
				this.m_index = -1;
			}
			/// <summary>
			/// Empty because the cursor owns nothing native.
			/// </summary>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class DailyReport : IDisposable {
		/// <summary>
		/// Pointer to one DailyReport struct owned by this wrapper and freed with Native.delete.
		/// </summary>
		private unsafe MT4.DailyReport* m_daily_report;
		public unsafe int Login {
			get {
				// Reinterprets the first four bytes of the struct as an int; there is no cached
				// copy, so each read sees the current native value.
				return *(int*)this.m_daily_report;
			}
			// Writes straight into the struct, so the change is visible to any code holding the
			// pointer from ToAPI.
			set {
				*(int*)this.m_daily_report = value;
			}
		}
		private unsafe void ReleaseOnDispose() {
			Native.delete(this.m_daily_report);
			this.m_daily_report = null;
		}
		/// <summary>
		/// Returns the owned pointer itself. Ownership stays with the wrapper, so the pointer is
		/// freed by Dispose or the finalizer and must not be used afterwards.
		/// </summary>
		public unsafe MT4.DailyReport* ToAPI() {
			return this.m_daily_report;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_daily_report);
			this.m_daily_report = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		/// <summary>
		/// Deterministic release; after this, Login and ToAPI refer to a null pointer.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~DailyReport() {
			this.Dispose(false);
		}
	}
	public partial class DailyReportArray : IEnumerable<DailyReport>, IDisposable {
		/// <summary>
		/// Block of m_array_size DailyReport structs, freed as a whole with Native.FreeMemory.
		/// </summary>
		private unsafe MT4.DailyReport* m_daily_report_array;
		private int m_array_size;
		public virtual IEnumerator<DailyReport> GetEnumerator() {
			return new DailyReportEnumerator(this);
		}
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// Empty until the block and count are assigned.
		/// </summary>
		public unsafe DailyReportArray() {
			this.m_daily_report_array = null;
			this.m_array_size = 0;
		}
		/// <summary>
		/// Frees the block; the count is left unchanged.
		/// </summary>
		private unsafe void ReleaseOnDispose() {
			Native.FreeMemory(this.m_daily_report_array);
			this.m_daily_report_array = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_daily_report_array);
			this.m_daily_report_array = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~DailyReportArray() {
			this.Dispose(false);
		}
		private class DailyReportEnumerator : IEnumerator<DailyReport> {
			private DailyReportArray m_infos;
			private int m_index;
			public DailyReportEnumerator(DailyReportArray infos) {
				this.m_infos = infos;
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				this.m_index++;
				// With Length 3 this yields indexes 0, 1 and 2, then returns false at 3 and on
				// every later call.
				return this.m_index < this.m_infos.Length;
			}
			DailyReport IEnumerator<DailyReport>.Current {
				get {
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					return ((IEnumerator<DailyReport>)this).Current;
				}
			}
			/// <summary>
			/// Resetting to -1 lets the next MoveNext start again at index 0.
			/// </summary>
			public virtual void Reset() {
				this.m_index = -1;
			}
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class ConGroup : IDisposable {
		/// <summary>
		/// Pointer to one ConGroup struct owned by this wrapper and freed with Native.delete.
		/// </summary>
		private unsafe MT4.ConGroup* m_con_group;
		public unsafe string Name {
			get {
				// Reads the group name from the start of the struct as a zero-terminated 8-bit
				// string.
				return new string((sbyte*)this.m_con_group);
			}
		}
		private unsafe void ReleaseOnDispose() {
			Native.delete(this.m_con_group);
			this.m_con_group = null;
		}
		/// <summary>
		/// Exposes the owned pointer without transferring ownership; it becomes invalid once this
		/// wrapper is disposed or finalized.
		/// </summary>
		public unsafe MT4.ConGroup* ToAPI() {
			return this.m_con_group;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_con_group);
			this.m_con_group = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~ConGroup() {
			this.Dispose(false);
		}
	}
	public partial class ConGroupArray : IEnumerable<ConGroup>, IDisposable {
		/// <summary>
		/// Block of m_array_size ConGroup structs released by Native.FreeMemory.
		/// </summary>
		private unsafe MT4.ConGroup* m_con_group_array;
		private int m_array_size;
		public virtual IEnumerator<ConGroup> GetEnumerator() {
			return new ConGroupEnumerator(this);
		}
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// An empty group array enumerates nothing.
		/// </summary>
		public unsafe ConGroupArray() {
			this.m_con_group_array = null;
			this.m_array_size = 0;
		}
		private unsafe void ReleaseOnDispose() {
			Native.FreeMemory(this.m_con_group_array);
			this.m_con_group_array = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_con_group_array);
			this.m_con_group_array = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~ConGroupArray() {
			this.Dispose(false);
		}
		/// <summary>
		/// Cursor over ConGroupArray that yields elements through the array's indexer.
		/// </summary>
		private class ConGroupEnumerator : IEnumerator<ConGroup> {
			private ConGroupArray m_infos;
			private int m_index;
			public ConGroupEnumerator(ConGroupArray infos) {
				this.m_infos = infos;
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				this.m_index++;
				// True while the advanced index is still below Length.
				return this.m_index < this.m_infos.Length;
			}
			ConGroup IEnumerator<ConGroup>.Current {
				get {
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					return ((IEnumerator<ConGroup>)this).Current;
				}
			}
			public virtual void Reset() {
				this.m_index = -1;
			}
			/// <summary>
			/// No native state, so disposing the cursor does not affect the array.
			/// </summary>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class SymbolInfo : IDisposable {
		/// <summary>
		/// Pointer to one SymbolInfo struct, owned here and freed with Native.delete.
		/// </summary>
		private unsafe MT4.SymbolInfo* m_symbol_info;
		public unsafe string Symbol {
			get {
				// Symbol comes from the leading bytes of the struct, read up to the first zero
				// byte.
				return new string((sbyte*)this.m_symbol_info);
			}
		}
		private unsafe void ReleaseOnDispose() {
			Native.delete(this.m_symbol_info);
			this.m_symbol_info = null;
		}
		/// <summary>
		/// Raw pointer for native calls; it is valid only while this wrapper has not released it.
		/// </summary>
		public unsafe MT4.SymbolInfo* ToAPI() {
			return this.m_symbol_info;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_symbol_info);
			this.m_symbol_info = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~SymbolInfo() {
			this.Dispose(false);
		}
	}
	public partial class SymbolInfoArray : IEnumerable<SymbolInfo>, IDisposable {
		/// <summary>
		/// Block of m_array_size SymbolInfo structs freed with Native.FreeMemory.
		/// </summary>
		private unsafe MT4.SymbolInfo* m_symbol_info_array;
		private int m_array_size;
		public virtual IEnumerator<SymbolInfo> GetEnumerator() {
			return new SymbolInfoEnumerator(this);
		}
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// Starts empty with no native block.
		/// </summary>
		public unsafe SymbolInfoArray() {
			this.m_symbol_info_array = null;
			this.m_array_size = 0;
		}
		private unsafe void ReleaseOnDispose() {
			Native.FreeMemory(this.m_symbol_info_array);
			this.m_symbol_info_array = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_symbol_info_array);
			this.m_symbol_info_array = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~SymbolInfoArray() {
			this.Dispose(false);
		}
		/// <summary>
		/// Before-first cursor over SymbolInfoArray.
		/// </summary>
		private class SymbolInfoEnumerator : IEnumerator<SymbolInfo> {
			private SymbolInfoArray m_infos;
			private int m_index;
			public SymbolInfoEnumerator(SymbolInfoArray infos) {
				this.m_infos = infos;
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				this.m_index++;
				// Advances and then bounds-checks against the live Length.
				return this.m_index < this.m_infos.Length;
			}
			SymbolInfo IEnumerator<SymbolInfo>.Current {
				get {
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					return ((IEnumerator<SymbolInfo>)this).Current;
				}
			}
			public virtual void Reset() {
				this.m_index = -1;
			}
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class ConSymbol : IDisposable {
		/// <summary>
		/// Pointer to one ConSymbol struct, owned here and freed with Native.delete.
		/// </summary>
		private unsafe MT4.ConSymbol* m_con_symbol;
		public unsafe string Symbol {
			get {
				// Symbol is decoded from the first field of the struct as a zero-terminated 8-bit
				// string.
				return new string((sbyte*)this.m_con_symbol);
			}
		}
		private unsafe void ReleaseOnDispose() {
			Native.delete(this.m_con_symbol);
			this.m_con_symbol = null;
		}
		/// <summary>
		/// Pointer handed to native code; the wrapper keeps ownership and deletes it on release.
		/// </summary>
		public unsafe MT4.ConSymbol* ToAPI() {
			return this.m_con_symbol;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_con_symbol);
			this.m_con_symbol = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~ConSymbol() {
			this.Dispose(false);
		}
	}
	public partial class ConSymbolArray : IEnumerable<ConSymbol>, IDisposable {
		/// <summary>
		/// Block of m_array_size ConSymbol structs freed with Native.FreeMemory.
		/// </summary>
		private unsafe MT4.ConSymbol* m_con_symbol_array;
		private int m_array_size;
		public virtual IEnumerator<ConSymbol> GetEnumerator() {
			return new ConSymbolEnumerator(this);
		}
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// Empty until filled.
		/// </summary>
		public unsafe ConSymbolArray() {
			this.m_con_symbol_array = null;
			this.m_array_size = 0;
		}
		private unsafe void ReleaseOnDispose() {
			Native.FreeMemory(this.m_con_symbol_array);
			this.m_con_symbol_array = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_con_symbol_array);
			this.m_con_symbol_array = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~ConSymbolArray() {
			this.Dispose(false);
		}
		/// <summary>
		/// Cursor over ConSymbolArray, starting before index 0.
		/// </summary>
		private class ConSymbolEnumerator : IEnumerator<ConSymbol> {
			private ConSymbolArray m_infos;
			private int m_index;
			public ConSymbolEnumerator(ConSymbolArray infos) {
				this.m_infos = infos;
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				this.m_index++;
				// False once the index reaches Length, and false on every later call as the index
				// keeps growing.
				return this.m_index < this.m_infos.Length;
			}
			ConSymbol IEnumerator<ConSymbol>.Current {
				get {
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					return ((IEnumerator<ConSymbol>)this).Current;
				}
			}
			public virtual void Reset() {
				this.m_index = -1;
			}
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class MarginLevel : IDisposable {
		/// <summary>
		/// Pointer to one MarginLevel struct, owned here and freed with Native.delete.
		/// </summary>
		private unsafe MT4.MarginLevel* m_margin_level;
		public unsafe int Login {
			get {
				// The first four bytes of the struct, read as an int.
				return *(int*)this.m_margin_level;
			}
			// Assigns the int in native memory in place.
			set {
				*(int*)this.m_margin_level = value;
			}
		}
		private unsafe void ReleaseOnDispose() {
			Native.delete(this.m_margin_level);
			this.m_margin_level = null;
		}
		/// <summary>
		/// Shares the owned pointer; it must not outlive this wrapper.
		/// </summary>
		public unsafe MT4.MarginLevel* ToAPI() {
			return this.m_margin_level;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_margin_level);
			this.m_margin_level = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~MarginLevel() {
			this.Dispose(false);
		}
	}
	public partial class MarginLevelArray : IEnumerable<MarginLevel>, IDisposable {
		/// <summary>
		/// Block of m_array_size MarginLevel structs freed with Native.FreeMemory.
		/// </summary>
		private unsafe MT4.MarginLevel* m_margin_level_array;
		private int m_array_size;
		public virtual IEnumerator<MarginLevel> GetEnumerator() {
			return new MarginLevelEnumerator(this);
		}
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// Null pointer and zero count until filled.
		/// </summary>
		public unsafe MarginLevelArray() {
			this.m_margin_level_array = null;
			this.m_array_size = 0;
		}
		private unsafe void ReleaseOnDispose() {
			Native.FreeMemory(this.m_margin_level_array);
			this.m_margin_level_array = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_margin_level_array);
			this.m_margin_level_array = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~MarginLevelArray() {
			this.Dispose(false);
		}
		/// <summary>
		/// Cursor over MarginLevelArray.
		/// </summary>
		private class MarginLevelEnumerator : IEnumerator<MarginLevel> {
			private MarginLevelArray m_infos;
			private int m_index;
			public MarginLevelEnumerator(MarginLevelArray infos) {
				this.m_infos = infos;
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				this.m_index++;
				// Advance, then compare with Length; Length 1 yields index 0 only.
				return this.m_index < this.m_infos.Length;
			}
			MarginLevel IEnumerator<MarginLevel>.Current {
				get {
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					return ((IEnumerator<MarginLevel>)this).Current;
				}
			}
			public virtual void Reset() {
				this.m_index = -1;
			}
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class SymbolSummary : IDisposable {
		/// <summary>
		/// Pointer to one SymbolSummary struct, owned here and freed with Native.delete.
		/// </summary>
		private unsafe MT4.SymbolSummary* m_symbol_summary;
		public unsafe string Symbol {
			get {
				// Reads the symbol text at offset zero of the struct.
				return new string((sbyte*)this.m_symbol_summary);
			}
		}
		private unsafe void ReleaseOnDispose() {
			Native.delete(this.m_symbol_summary);
			this.m_symbol_summary = null;
		}
		/// <summary>
		/// Returns the owned pointer; it is freed together with this wrapper.
		/// </summary>
		public unsafe MT4.SymbolSummary* ToAPI() {
			return this.m_symbol_summary;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_symbol_summary);
			this.m_symbol_summary = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~SymbolSummary() {
			this.Dispose(false);
		}
	}
	public partial class SymbolSummaryArray : IEnumerable<SymbolSummary>, IDisposable {
		/// <summary>
		/// Block of m_array_size SymbolSummary structs freed with Native.FreeMemory.
		/// </summary>
		private unsafe MT4.SymbolSummary* m_symbol_summary_array;
		private int m_array_size;
		public virtual IEnumerator<SymbolSummary> GetEnumerator() {
			return new SymbolSummaryEnumerator(this);
		}
		public virtual IEnumerator EnumerableEnumerator() {
			return this.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.EnumerableEnumerator();
		}
		public int Length {
			get {
				return this.m_array_size;
			}
		}
		/// <summary>
		/// Empty array: enumeration ends at once.
		/// </summary>
		public unsafe SymbolSummaryArray() {
			this.m_symbol_summary_array = null;
			this.m_array_size = 0;
		}
		private unsafe void ReleaseOnDispose() {
			Native.FreeMemory(this.m_symbol_summary_array);
			this.m_symbol_summary_array = null;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.FreeMemory(this.m_symbol_summary_array);
			this.m_symbol_summary_array = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		~SymbolSummaryArray() {
			this.Dispose(false);
		}
		/// <summary>
		/// Cursor over SymbolSummaryArray, starting at -1.
		/// </summary>
		private class SymbolSummaryEnumerator : IEnumerator<SymbolSummary> {
			private SymbolSummaryArray m_infos;
			private int m_index;
			public SymbolSummaryEnumerator(SymbolSummaryArray infos) {
				this.m_infos = infos;
				this.m_index = -1;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool MoveNext() {
				this.m_index++;
				// True while the index is below Length.
				return this.m_index < this.m_infos.Length;
			}
			SymbolSummary IEnumerator<SymbolSummary>.Current {
				get {
					return this.m_infos[this.m_index];
				}
			}
			public object Current {
				get {
					return ((IEnumerator<SymbolSummary>)this).Current;
				}
			}
			public virtual void Reset() {
				this.m_index = -1;
			}
			/// <summary>
			/// Nothing owned, so nothing to free.
			/// </summary>
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			}
			public void Dispose() {
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}

	public partial class OnlineRecord : IDisposable {
		/// <summary>
		/// Pointer to one OnlineRecord struct, owned here and freed with Native.delete.
		/// </summary>
		private unsafe MT4.OnlineRecord* m_online_record;
		public unsafe int Counter {
			get {
				// Counter is the first four bytes of the struct, read as an int.
				return *(int*)this.m_online_record;
			}
			// Writes the int into native memory, where the ToAPI pointer also sees it.
			set {
				*(int*)this.m_online_record = value;
			}
		}
		private unsafe void ReleaseOnDispose() {
			Native.delete(this.m_online_record);
			this.m_online_record = null;
		}
		/// <summary>
		/// Shares the owned pointer without giving up ownership.
		/// </summary>
		public unsafe MT4.OnlineRecord* ToAPI() {
			return this.m_online_record;
		}
		private unsafe void ReleaseOnFinalize() {
			Native.delete(this.m_online_record);
			this.m_online_record = null;
		}
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				this.ReleaseOnDispose();
			} else {
				this.ReleaseOnFinalize();
			}
		}
		/// <summary>
		/// Frees the record now and skips finalization.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Frees the record if Dispose was never called.
		/// </summary>
		~OnlineRecord() {
			this.Dispose(false);
		}
	}
}
