/*
 * Owns a native book sink pointer that starts null; Release deletes it once and resets it to null.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public class BookSinkHandle : IDisposable
	{
		protected unsafe CNativeBookSink* m_sink;

		public unsafe BookSinkHandle()
		{
			this.m_sink = null;
		}

		public virtual unsafe void Release()
		{
			CNativeBookSink* sink = this.m_sink;
			if (sink != null)
			{
				Module1.delete((void*)this.m_sink, 16UL);
				this.m_sink = null;
			}
			// Keeps this object reachable until the native delete has returned.
			GC.KeepAlive(this);
		}

		protected virtual void Dispose(bool fDisposing)
		{
			if (fDisposing)
			{
				this.Release();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
