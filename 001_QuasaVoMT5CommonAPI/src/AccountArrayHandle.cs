/*
 * Holds a native account-array pointer passed to the constructor and returns it raw from
 * GetNative; Dispose calls Release through Dispose(true) and then suppresses finalization.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public partial class AccountArrayHandle : IDisposable
	{
		protected unsafe IMTAccountArray* m_this;

		public unsafe AccountArrayHandle(IMTAccountArray* ptr)
		{
			this.m_this = ptr;
		}

		public unsafe IMTAccountArray* GetNative()
		{
			return this.m_this;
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
