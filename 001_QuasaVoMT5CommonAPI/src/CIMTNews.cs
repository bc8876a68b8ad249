using System;


namespace QuasaVo.MT5CommonAPI
{
	/// <summary>Interface of the news record access object</summary>
	public partial class CIMTNews : IDisposable
	{
		/// <summary>news flags</summary>
		public enum EnNewsFlags
		{
			/// <summary>
			/// These values are bit flags and combine with |. NONE means no bit is set.
			/// </summary>
			NEWS_FLAGS_NONE = 0,
			/// <summary>priority message</summary>
			NEWS_FLAGS_PRIORITY = 1,
			/// <summary>message already read</summary>
			NEWS_FLAGS_READ = 2,
			/// <summary>no body for message exist</summary>
			NEWS_FLAGS_NOBODY = 4,
			/// <summary>this is calendar message</summary>
			NEWS_FLAGS_CALENDAR = 8,
			/// <summary>
			/// NEWS_FLAGS_FIRST is the lowest bit, and NEWS_FLAGS_ALL is 15 = 1|2|4|8, every flag
			/// above.
			/// </summary>
			NEWS_FLAGS_FIRST = 1,
			NEWS_FLAGS_ALL = 15
		}

		private void DestroyNative()
		{
			Release();
		}
		public unsafe CIMTNews(IMTNews* ptr)
		{
			this.m_this = ptr;
		}
		public unsafe IMTNews* GetNative()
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
		private unsafe IMTNews* m_this;
	}
}
