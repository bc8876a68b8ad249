/*
 * Routes group configuration events from the ConGroupSinkBase hooks to the virtual OnGroupAdd,
 * OnGroupUpdate, OnGroupDelete and OnGroupSync handlers, which do nothing unless overridden; add,
 * update and delete wrap the pointer in a new CIMTConGroup. CleanNative is not overridden, so
 * clean events stop at the empty base hook.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public class CIMTConGroupSink : ConGroupSinkBase
	{
		public MTRetCode RegisterSink()
		{
			return this.RegisterNativeSink();
		}

		public unsafe IMTConGroupSink* GetNative()
		{
			return (IMTConGroupSink*)this.m_sink;
		}

		public virtual void OnGroupAdd(CIMTConGroup config)
		{
		}

		public virtual void OnGroupUpdate(CIMTConGroup config)
		{
		}

		public virtual void OnGroupDelete(CIMTConGroup config)
		{
		}

		public virtual void OnGroupSync()
		{
		}

		protected unsafe override void AddNative(IMTConGroup* config)
		{
			// A null pointer skips the handler, so overrides never see a wrapper around null.
			if (config != null)
			{
				try
				{
					this.OnGroupAdd(new CIMTConGroup(config));
				}
				catch (Exception ex)
				{
					// Handler exceptions are only written to debug output and not rethrown.
					System.Diagnostics.Debug.WriteLine(ex.ToString());
				}
			}
		}

		protected unsafe override void UpdateNative(IMTConGroup* config)
		{
			if (config != null)
			{
				try
				{
					this.OnGroupUpdate(new CIMTConGroup(config));
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine(ex.ToString());
				}
			}
		}

		protected unsafe override void DeleteNative(IMTConGroup* config)
		{
			if (config != null)
			{
				try
				{
					this.OnGroupDelete(new CIMTConGroup(config));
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
				this.OnGroupSync();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.ToString());
			}
		}
	}
}
