/*
 * Owns a pointer to a native symbol sink, which starts as null and is freed through Release or
 * Dispose.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public class ConSymbolSinkHandle : IDisposable
	{
		protected unsafe CNativeConSymbolSink* m_sink;

		public unsafe ConSymbolSinkHandle()
		{
			m_sink = null;
		}

		public virtual unsafe void Release()
		{
			if (m_sink != null)
			{
				// Setting the field to null after the delete makes repeated Release or Dispose
				// calls skip the delete.
				Module1.delete(m_sink, 48); m_sink = null;
			}

			// Keeps this object reachable until the native delete has returned.
			GC.KeepAlive(this);
		}

		protected unsafe virtual void Dispose(bool releaseManaged)
		{
			if (releaseManaged)
			{
				Release();
			}
		}

		#region IDisposable Support
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
