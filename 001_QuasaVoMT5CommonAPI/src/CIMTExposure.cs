/*
 * Wraps a caller-supplied native exposure pointer, returns it through GetNative, and calls Release
 * on explicit disposal.
 */
using System;



namespace QuasaVo.MT5CommonAPI
{
	/// <summary>trader client exposure</summary>
	public partial class CIMTExposure : IDisposable
	{
		private void DestroyNative()
		{
			Release();
		}
		public unsafe CIMTExposure(IMTExposure* ptr)
		{
			this.m_this = ptr;
		}
		public unsafe IMTExposure* GetNative()
		{
			return this.m_this;
		}
		/// <summary>
		/// Release runs only when disposing is true; a false call does nothing.
		/// </summary>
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
		private unsafe IMTExposure* m_this;
	}
}
