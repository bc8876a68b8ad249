/*
 * Wraps a native IMTConParam pointer that the constructor keeps and GetNative returns, and reaches
 * Release through Dispose(true) or Destroy. ParamType numbers eight kinds, from string through
 * symbols.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTConParam : IDisposable
	{
		private unsafe IMTConParam* m_this;

		public unsafe CIMTConParam(IMTConParam* ptr)
		{
			this.m_this = ptr;
		}

		private void Destroy()
		{
			this.Release();
		}

		public unsafe IMTConParam* GetNative()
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

		public enum ParamType
		{
			TYPE_STRING,
			TYPE_INT,
			TYPE_FLOAT,
			TYPE_TIME,
			TYPE_DATE,
			TYPE_DATETIME,
			TYPE_GROUPS,
			TYPE_SYMBOLS,
			/// <summary>
			/// TYPE_FIRST and TYPE_LAST give the valid range, 0 to 7.
			/// </summary>
			TYPE_FIRST = 0,
			TYPE_LAST = 7
		}
	}
}
