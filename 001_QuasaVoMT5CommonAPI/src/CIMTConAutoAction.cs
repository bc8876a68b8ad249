/*
 * Wraps a raw native IMTConAutoAction pointer in a disposable managed object and defines the
 * numeric action codes. The pointer is stored at construction and handed back unchanged by
 * GetNative. It is released through Release when the object is disposed or Destroy is called.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTConAutoAction : IDisposable
	{
		/// <summary>
		/// Codes are grouped in ranges bounded by FIRST and LAST members, so a category test is a
		/// range check. For example, 2003 lies between ACTION_FINANCE_FIRST 2001 and
		/// ACTION_FINANCE_LAST 3000, which makes it a finance action.
		/// </summary>
		public enum EnActions : uint
		{
			ACTION_MESSAGE_PUSH = 0u,
			ACTION_MESSAGE_INTERNAL = 1u,
			ACTION_MESSAGE_SMS = 2u,
			ACTION_MESSAGE_EMAIL = 3u,
			/// <summary>
			/// Bound members share values with real actions; ACTION_MESSAGE_FIRST and
			/// ACTION_MESSAGE_PUSH are both 0. Converting 0 back to a name may therefore give
			/// either one.
			/// </summary>
			ACTION_MESSAGE_FIRST = 0u,
			ACTION_MESSAGE_LAST = 1000u,
			ACTION_ACCOUNT_DISABLE = 1001u,
			ACTION_ACCOUNT_ENABLE = 1002u,
			ACTION_ACCOUNT_DISABLE_TRADE = 1003u,
			ACTION_ACCOUNT_ENABLE_TRADE = 1004u,
			ACTION_ACCOUNT_DISABLE_EXPERT = 1005u,
			ACTION_ACCOUNT_ENABLE_EXPERT = 1006u,
			ACTION_ACCOUNT_DISABLE_TRAILING = 1007u,
			ACTION_ACCOUNT_ENABLE_TRAILING = 1008u,
			ACTION_ACCOUNT_FORCE_CHANGE_PASS = 1009u,
			ACTION_ACCOUNT_CHANGE_GROUP = 1010u,
			ACTION_ACCOUNT_CHANGE_COLOR = 1011u,
			ACTION_ACCOUNT_ARCHIVE = 1012u,
			ACTION_ACCOUNT_COMMENT = 1013u,
			ACTION_ACCOUNT_CLIENT_COMMENT = 1014u,
			ACTION_ACCOUNT_LEVERAGE = 1015u,
			ACTION_ACCOUNT_FIRST = 1001u,
			ACTION_ACCOUNT_LAST = 2000u,
			ACTION_FINANCE_DEPOSIT = 2001u,
			ACTION_FINANCE_BONUS = 2002u,
			ACTION_FINANCE_CREDIT = 2003u,
			ACTION_FINANCE_DEPOSIT_PAYOFF = 2004u,
			ACTION_FINANCE_CREDIT_PAYOFF = 2005u,
			ACTION_FINANCE_FIRST = 2001u,
			ACTION_FINANCE_LAST = 3000u,
			ACTION_TRADE_CLOSE_POSITIONS = 3001u,
			ACTION_TRADE_CLOSE_ORDERS = 4000u,
			ACTION_TRADE_FIRST = 3001u,
			ACTION_TRADE_LAST = 5000u,
			ACTION_CONFIG_GROUP_UPDATE = 5001u,
			ACTION_CONFIG_SYMBOL_UPDATE = 5002u,
			ACTION_CONFIG_SYMBOL_MOVE = 5003u,
			ACTION_CONFIG_ROUTING_UPDATE = 5004u,
			ACTION_CONFIG_SERVER_UPDATE = 5005u,
			ACTION_CONFIG_GATEWAY_UPDATE = 5006u,
			ACTION_CONFIG_DATAFEED_UPDATE = 5007u,
			ACTION_CONFIG_FIRST = 5001u,
			ACTION_CONFIG_LAST = 6000u,
			ACTION_PLATFORM_RESTART_SERVER = 6001u,
			ACTION_PLATFORM_RESTART_FEED = 6002u,
			ACTION_PLATFORM_RESTART_GATEWAY = 6003u,
			ACTION_PLATFORM_SYNC_HISTORY = 6004u,
			ACTION_PLATFORM_FIRST = 6001u,
			ACTION_PLATFORM_LAST = 7000u,
			ACTION_EXTERNAL_APPLICATION = 7001u,
			ACTION_EXTERNAL_PLUGIN = 7002u,
			ACTION_EXTERNAL_HTTP_REQUEST = 7003u,
			ACTION_EXTERNAL_FINTEZA_EVENT = 7004u,
			ACTION_EXTERNAL_FIRST = 7001u,
			ACTION_EXTERNAL_LAST = 8000u,
			ACTION_FIRST = 0u,
			ACTION_LAST = 8000u
		}

		/// <summary>
		/// Set only by the constructor, with no null check.
		/// </summary>
		private unsafe IMTConAutoAction* m_this;

		public unsafe CIMTConAutoAction(IMTConAutoAction* ptr)
		{
			m_this = ptr;
		}

		private void Destroy()
		{
			Release();
		}

		/// <summary>
		/// Returns the stored pointer itself, so native calls made with it act on the same object
		/// this wrapper releases.
		/// </summary>
		public unsafe IMTConAutoAction* GetNative()
		{
			return m_this;
		}

		/// <summary>
		/// As in CIMTConAutoParam, Release runs only when disposing is true.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// Tells the garbage collector not to finalize this object, because cleanup has already
			// run.
			GC.SuppressFinalize(this);
		}
	}
}
