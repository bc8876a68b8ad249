/*
 * Wraps a caller-supplied native mail pointer, exposes it through GetNative, and calls Release
 * when Dispose is called.
 */
using System;


namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTMail : IDisposable
	{
		private void DestroyNative()
		{
			Release();
		}
		/// <summary>
		/// Stores the pointer as given; null is not checked.
		/// </summary>
		public unsafe CIMTMail(IMTMail* ptr)
		{
			this.m_this = ptr;
		}
		public unsafe IMTMail* GetNative()
		{
			return this.m_this;
		}
		protected unsafe virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.Release();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private unsafe IMTMail* m_this;
	}
}
