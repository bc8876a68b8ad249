/*
 * Wraps a native IMTConCommon pointer: the constructor stores it, GetNative returns it, and
 * Dispose(true) or Destroy calls Release; EnUpdateMode numbers three update settings.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTConCommon : IDisposable
	{
		private unsafe IMTConCommon* m_this;

		public unsafe CIMTConCommon(IMTConCommon* ptr)
		{
			this.m_this = ptr;
		}

		private void Destroy()
		{
			this.Release();
		}

		public unsafe IMTConCommon* GetNative()
		{
			return this.m_this;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}
			this.Release();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public enum EnUpdateMode
		{
			UPDATE_DISABLE,
			UPDATE_ENABLE,
			UPDATE_ENABLE_BETA,
			/// <summary>
			/// UPDATE_FIRST and UPDATE_LAST bound the valid range, 0 to 2.
			/// </summary>
			UPDATE_FIRST = 0,
			UPDATE_LAST = 2
		}
	}
}
