/*
 * Routes symbol configuration events from the base's AddNative, UpdateNative, DeleteNative and
 * SyncNative hooks to the virtual OnSymbolAdd, OnSymbolUpdate, OnSymbolDelete and OnSymbolSync
 * handlers, which do nothing unless overridden. Add, update and delete wrap the pointer in a new
 * CIMTConSymbol; sync carries no data.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public class CIMTConSymbolSink : ConSymbolSinkBase
	{
		public MTRetCode RegisterSink()
		{
			return this.RegisterNativeSink();
		}

		public unsafe IMTConSymbolSink* GetNative()
		{
			return (IMTConSymbolSink*)this.m_sink;
		}

		public virtual void OnSymbolAdd(CIMTConSymbol config)
		{
		}

		public virtual void OnSymbolUpdate(CIMTConSymbol config)
		{
		}

		public virtual void OnSymbolDelete(CIMTConSymbol config)
		{
		}

		public virtual void OnSymbolSync()
		{
		}

		protected unsafe override void AddNative(IMTConSymbol* config)
		{
			// A null pointer is ignored, so no handler runs and no wrapper is made.
			if (config != null)
			{
				try
				{
					this.OnSymbolAdd(new CIMTConSymbol(config));
				}
				catch (Exception ex)
				{
					// Logging to debug output instead of rethrowing keeps a failing handler from
					// ending the native callback with an exception.
					System.Diagnostics.Debug.WriteLine(ex.ToString());
				}
			}
		}

		protected unsafe override void UpdateNative(IMTConSymbol* config)
		{
			if (config != null)
			{
				try
				{
					this.OnSymbolUpdate(new CIMTConSymbol(config));
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine(ex.ToString());
				}
			}
		}

		protected unsafe override void DeleteNative(IMTConSymbol* config)
		{
			if (config != null)
			{
				try
				{
					this.OnSymbolDelete(new CIMTConSymbol(config));
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine(ex.ToString());
				}
			}
		}

		protected override void SyncNative()
		{
			try
			{
				this.OnSymbolSync();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.ToString());
			}
		}
	}
}
