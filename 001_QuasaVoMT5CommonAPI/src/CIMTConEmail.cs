/*
 * Wraps a native IMTConEmail pointer that the constructor stores and GetNative returns;
 * Dispose(true) and Destroy both call Release.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTConEmail : IDisposable
	{
		private unsafe IMTConEmail* m_this;

		public unsafe CIMTConEmail(IMTConEmail* ptr)
		{
			this.m_this = ptr;
		}

		private void Destroy()
		{
			this.Release();
		}

		public unsafe IMTConEmail* GetNative()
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

		public enum EnFlags : uint
		{
			FLAG_NONE,
			FLAG_ENABLED,
			FLAG_DEFAULT,
			/// <summary>
			/// FLAG_FIRST is 1, which skips FLAG_NONE; FLAG_ALL is 3, ENABLED and DEFAULT combined.
			/// </summary>
			FLAG_FIRST = 1u,
			FLAG_ALL = 3u
		}
	}
}
