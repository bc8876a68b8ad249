/*
 * Base for group-configuration sinks that owns a native group sink pointer, starting null; Release
 * deletes it and nulls the field, so a second call does nothing.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public class ConGroupSinkHandle : IDisposable
	{
		protected unsafe CNativeConGroupSink* m_sink;

		public unsafe ConGroupSinkHandle()
		{
			this.m_sink = null;
		}

		public virtual unsafe void Release()
		{
			CNativeConGroupSink* sink = this.m_sink;
			if (sink != null)
			{
				Module1.delete((void*)sink, 48UL);
				this.m_sink = null;
			}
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
