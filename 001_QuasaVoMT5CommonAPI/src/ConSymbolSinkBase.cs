/*
 * Defines callback delegate types and fields for added, updated and deleted symbol configuration
 * records, for a clean by id and for a sync. Each callback has a matching empty virtual handler
 * that a derived class overrides. The base handlers do nothing.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class ConSymbolSinkBase : ConSymbolSinkHandle
	{
		unsafe delegate void AddDelegate(IMTConSymbol* record);

		unsafe delegate void UpdateDelegate(IMTConSymbol* record);

		unsafe delegate void DeleteDelegate(IMTConSymbol* record);

		delegate void CleanDelegate(ulong id);

		delegate void SyncDelegate();

		private AddDelegate m_add;

		private UpdateDelegate m_update;

		private DeleteDelegate m_delete;

		private CleanDelegate m_clean;

		private SyncDelegate m_sync;

		/// <summary>
		/// Does nothing here, so a derived class that doesn't override it ignores added records.
		/// </summary>
		protected virtual unsafe void AddNative(IMTConSymbol* record)
		{

		}

		protected virtual unsafe void UpdateNative(IMTConSymbol* record)
		{

		}

		protected virtual unsafe void DeleteNative(IMTConSymbol* record)
		{

		}

		protected virtual void CleanNative(UInt64 id)
		{

		}

		protected virtual void SyncNative()
		{
		}
	}
}
