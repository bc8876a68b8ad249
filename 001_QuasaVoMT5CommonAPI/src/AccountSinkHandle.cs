/*
 * Owns a native account sink pointer that starts null; Release deletes it through Module1.delete
 * and nulls the field, so later Release or Dispose calls do nothing more.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public class AccountSinkHandle : IDisposable
	{
		protected unsafe CNativeAccountSink* m_sink;

		public unsafe AccountSinkHandle()
		{
			this.m_sink = null;
		}

		public virtual unsafe void Release()
		{
			CNativeAccountSink* sink = this.m_sink;
			if (sink != null)
			{
				Module1.delete((void*)this.m_sink, 40UL);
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
