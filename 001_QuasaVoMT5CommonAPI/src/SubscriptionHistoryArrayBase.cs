/*
 * Wraps a native subscription history array pointer and exposes it through GetNative.
 * Dispose(true) calls Release and suppresses finalization.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    using R_Mut = QuasaVo.MT5CommonAPI.CIMTSubscriptionHistory;
    using R_Imut = QuasaVo.MT5CommonAPI.IMTSubscriptionHistory;
    using C_AR_Imut = QuasaVo.MT5CommonAPI.IMTSubscriptionHistoryArray;
    using System.Diagnostics.Contracts;

    public partial class SubscriptionHistoryArrayBase : IDisposable
	{
		protected unsafe IMTSubscriptionHistoryArray* m_this;

		/// <summary>
		/// The pointer is stored as given, with no null check, and GetNative returns that same
		/// pointer.
		/// </summary>
		public unsafe SubscriptionHistoryArrayBase(IMTSubscriptionHistoryArray* ptr)
		{
			m_this = ptr;
		}

		public unsafe IMTSubscriptionHistoryArray* GetNative()
		{
			return m_this;
		}

		protected unsafe virtual void Dispose(bool releaseManaged)
		{
			if (releaseManaged)
			{
				// Release runs only when releaseManaged is true, which the public Dispose always
				// passes.
				Release();
			}
		}

		#region IDisposable Support
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
