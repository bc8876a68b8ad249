/*
 * Wraps raw pointers to native ECN and subscription interfaces in managed partial classes that all
 * follow one pattern. The constructor stores the pointer, GetNative hands that same pointer back
 * to code that must call the native interface directly, and both disposal paths end in Release.
 * Dispose() runs Dispose(true), which calls Release, and then tells the runtime not to finalize
 * the object. Nested enums give named numeric codes for matching states, order flags, data levels,
 * tick history depth and subscription settings. Most enums have FIRST and LAST aliases that mark
 * their range.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTECNHistoryMatching : System.IDisposable
	{
		/// <summary>
		/// The constructor sets this as given, with no null check, and GetNative returns it
		/// unchanged.
		/// </summary>
		private unsafe IMTECNHistoryMatching* m_this;

		public unsafe CIMTECNHistoryMatching(IMTECNHistoryMatching* ptr)
		{
			m_this = ptr;
		}

		/// <summary>
		/// This is the finalization-side path to Release. It calls Release directly instead of
		/// going through the disposing flag that Dispose(bool) checks.
		/// </summary>
		private void FinalizeNative()
		{
			Release();
		}

		/// <summary>
		/// Callers that keep this pointer past Dispose hold a pointer that has already been passed
		/// to Release.
		/// </summary>
		public unsafe IMTECNHistoryMatching* GetNative()
		{
			return m_this;
		}

		/// <summary>
		/// Only the disposing path calls Release; with false this does nothing.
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
			Dispose(true);
			// Release has already run through Dispose(true), so this asks the runtime not to run a
			// finalizer for this object as well.
			System.GC.SuppressFinalize(this);
		}
	}

	public partial class CIMTECNMatching : System.IDisposable
	{
		/// <summary>
		/// Matching states run from 0 to 6 with no gaps. ORDER_STATE_FIRST and ORDER_STATE_LAST
		/// alias NONE and DONE_PARTIAL, so a value v is in range when 0 &lt;= v &lt;= 6. For
		/// example, 5 (DONE) passes and 7 fails. Unlike the subscription enums, this one keeps the
		/// default int type.
		/// </summary>
		public enum ENCMatchingState
		{
			ORDER_STATE_NONE = 0,
			ORDER_STATE_TAKEN = 1,
			ORDER_STATE_PARTIAL = 2,
			ORDER_STATE_CANCELED = 3,
			ORDER_STATE_EXPIRED = 4,
			ORDER_STATE_DONE = 5,
			ORDER_STATE_DONE_PARTIAL = 6,
			ORDER_STATE_FIRST = 0,
			ORDER_STATE_LAST = 6
		}

		/// <summary>
		/// ORDER_FLAGS_ALL equals ORDER_FLAGS_MISSING (1), so the full mask is a single bit.
		/// Masking any value with ALL keeps only bit 0; for example, 3 &amp; 1 = 1.
		/// </summary>
		public enum EnECNMatchingOrderFlags
		{
			ORDER_FLAGS_NONE = 0,
			ORDER_FLAGS_MISSING = 1,
			ORDER_FLAGS_ALL = 1
		}

		private unsafe IMTECNMatching* m_this;

		public unsafe CIMTECNMatching(IMTECNMatching* ptr)
		{
			// A null pointer is accepted and stored as is.
			m_this = ptr;
		}

		private void FinalizeNative()
		{
			Release();
		}

		public unsafe IMTECNMatching* GetNative()
		{
			return m_this;
		}

		/// <summary>
		/// This method is virtual, so a derived wrapper can add its own cleanup. An override that
		/// does not call this base method skips Release.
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
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	public partial class CIMTECNProvider : System.IDisposable
	{
		/// <summary>
		/// This has the same ownership as the other wrappers: it is set once by the constructor and
		/// passed to Release on disposal.
		/// </summary>
		private unsafe IMTECNProvider* m_this;

		public unsafe CIMTECNProvider(IMTECNProvider* ptr)
		{
			m_this = ptr;
		}

		private void FinalizeNative()
		{
			Release();
		}

		public unsafe IMTECNProvider* GetNative()
		{
			return m_this;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Release();
			}
		}

		public void Dispose()
		{
			// Dispose(true) must come before SuppressFinalize so that Release has been reached by
			// the time finalization is turned off.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	public partial class CIMTConSubscriptionNews : System.IDisposable
	{
		private unsafe IMTConSubscriptionNews* m_this;

		public unsafe CIMTConSubscriptionNews(IMTConSubscriptionNews* ptr)
		{
			m_this = ptr;
		}

		private void FinalizeNative()
		{
			Release();
		}

		/// <summary>
		/// This returns the stored pointer without touching it. Repeated calls give the same value.
		/// </summary>
		public unsafe IMTConSubscriptionNews* GetNative()
		{
			return m_this;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	public partial class CIMTConSubscriptionSymbol : System.IDisposable
	{
		/// <summary>
		/// Because the type is unsigned, a level check needs only the upper bound v &lt;=
		/// LEVEL_LAST (2). Values 0 through 2 are DELAYED, LEVEL_1 and LEVEL_2.
		/// </summary>
		public enum EnLevel : uint
		{
			LEVEL_DELAYED = 0u,
			LEVEL_REALTIME_LEVEL_1 = 1u,
			LEVEL_REALTIME_LEVEL_2 = 2u,
			LEVEL_FIRST = 0u,
			LEVEL_LAST = 2u
		}

		/// <summary>
		/// History depths run from NONE (0) to ALL (10) without gaps. TICK_HISTORY_LAST -
		/// TICK_HISTORY_FIRST + 1 = 11 gives the count of named depths.
		/// </summary>
		public enum EnTickHistory : uint
		{
			TICK_HISTORY_NONE = 0u,
			TICK_HISTORY_LAST_DAY = 1u,
			TICK_HISTORY_LAST_WEEK = 2u,
			TICK_HISTORY_LAST_MONTH = 3u,
			TICK_HISTORY_LAST_3MONTHS = 4u,
			TICK_HISTORY_LAST_6MONTHS = 5u,
			TICK_HISTORY_LAST_YEAR = 6u,
			TICK_HISTORY_LAST_2YEARS = 7u,
			TICK_HISTORY_LAST_3YEARS = 8u,
			TICK_HISTORY_LAST_5YEARS = 9u,
			TICK_HISTORY_ALL = 10u,
			TICK_HISTORY_FIRST = 0u,
			TICK_HISTORY_LAST = 10u
		}

		private unsafe IMTConSubscriptionSymbol* m_this;

		public unsafe CIMTConSubscriptionSymbol(IMTConSubscriptionSymbol* ptr)
		{
			m_this = ptr;
		}

		private void FinalizeNative()
		{
			Release();
		}

		public unsafe IMTConSubscriptionSymbol* GetNative()
		{
			return m_this;
		}

		protected virtual void Dispose(bool disposing)
		{
			// With disposing false, nothing is released here. Only Dispose() passes true.
			if (disposing)
			{
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	public partial class CIMTConSubscription : System.IDisposable
	{
		/// <summary>
		/// CONTROL_FIRST and CONTROL_LAST span 0 to 3, which covers all four modes.
		/// </summary>
		public enum EnControlMode : uint
		{
			CONTROL_FULL = 0u,
			CONTROL_UNSUBCRIBE = 1u,
			CONTROL_VIEW = 2u,
			CONTROL_HIDDEN = 3u,
			CONTROL_FIRST = 0u,
			CONTROL_LAST = 3u
		}

		/// <summary>
		/// These are bit flags. FLAG_ALL (3) is FLAG_ENABLE (1) | FLAG_AUTO_PROLONG (2), so value
		/// &amp; ~FLAG_ALL is nonzero exactly when an undefined bit is set. For example, 5 &amp; ~3
		/// = 4.
		/// </summary>
		public enum EnFlags : uint
		{
			FLAG_NONE = 0u,
			FLAG_ENABLE = 1u,
			FLAG_AUTO_PROLONG = 2u,
			FLAG_ALL = 3u
		}

		/// <summary>
		/// The codes are not contiguous: 0 to 5 are fixed periods and CUSTOM is 100. A FIRST..LAST
		/// range test alone therefore also admits the unnamed values 6 to 99.
		/// </summary>
		public enum EnFreePeriod : uint
		{
			FREE_PERIOD_NONE = 0u,
			FREE_PERIOD_DAY = 1u,
			FREE_PERIOD_WEEK = 2u,
			FREE_PERIOD_MONTH = 3u,
			FREE_PERIOD_QUARTER = 4u,
			FREE_PERIOD_YEAR = 5u,
			FREE_PERIOD_CUSTOM = 100u,
			FREE_PERIOD_FIRST = 0u,
			FREE_PERIOD_LAST = 100u
		}

		/// <summary>
		/// There are two numbered blocks: 0 to 9 for general images and 1000 upward for exchange
		/// images. IMAGE_LAST (1141) equals the last exchange. The values 10 to 999 and 1066 have
		/// no name, so a test of 0 &lt;= v &lt;= 1141 does not prove that v is a defined image.
		/// </summary>
		public enum EnImageType : uint
		{
			IMAGE_CUSTOM = 0u,
			IMAGE_DEFAULT = 1u,
			IMAGE_STOCK_EXCHANGE = 2u,
			IMAGE_AUDIT = 3u,
			IMAGE_REPORT = 4u,
			IMAGE_PERSONAL_MANAGER = 5u,
			IMAGE_DOCUMENTS_DELIVERY = 6u,
			IMAGE_DOCUMENTS_STORING = 7u,
			IMAGE_TRANSFER = 8u,
			IMAGE_CONVERSION = 9u,
			IMAGE_NASDAQ = 1000u,
			IMAGE_TMX_GROUP = 1001u,
			IMAGE_CANADIAN_SECURITIES_EXCHANGE = 1002u,
			IMAGE_CBOE = 1003u,
			IMAGE_CBOE_FUTURES_EXCHANGE = 1004u,
			IMAGE_MEXICAN_DERIVATIVES = 1005u,
			IMAGE_FUND_SERV = 1006u,
			IMAGE_CME_CBOT = 1007u,
			IMAGE_CME = 1008u,
			IMAGE_GLOBAL_OTC = 1009u,
			IMAGE_ICE_FUTURES = 1010u,
			IMAGE_IEX_GROUP = 1011u,
			IMAGE_ISE_OPTIONS = 1012u,
			IMAGE_NYSE = 1013u,
			IMAGE_ONE_CHICAGO = 1014u,
			IMAGE_OTC_MARKETS = 1015u,
			IMAGE_BOND_RATINGS = 1016u,
			IMAGE_US_REG_NMS = 1017u,
			IMAGE_BOVESPA = 1018u,
			IMAGE_VIENNA_STOCK_EXCHANGE = 1019u,
			IMAGE_EURONEXT = 1020u,
			IMAGE_GERMAN_ETFS = 1021u,
			IMAGE_BOLSA_DE_MADRID = 1022u,
			IMAGE_STOXX = 1023u,
			IMAGE_MEFF = 1024u,
			IMAGE_BORSA_ITALIANA = 1025u,
			IMAGE_EUREX = 1026u,
			IMAGE_MOSCOW_EXCHANGE = 1027u,
			IMAGE_NORDIC_DERIVATIVES_EXCHANGE = 1028u,
			IMAGE_OSLO_STOCK_EXCHANGE = 1029u,
			IMAGE_PRAGUE_STOCK_EXCHANGE = 1030u,
			IMAGE_SIX_GROUP = 1031u,
			IMAGE_XETRA = 1032u,
			IMAGE_BOERSE_STUTTGART = 1033u,
			IMAGE_TURQUOISE = 1034u,
			IMAGE_LONDON_STOCK_EXCHANGE = 1035u,
			IMAGE_WARSAW_STOCK_EXCHANGE = 1036u,
			IMAGE_BUDAPEST_STOCK_EXCHANGE = 1037u,
			IMAGE_BATS_CHI_X_EUROPE = 1038u,
			IMAGE_LONDON_METAL_EXCHANGE = 1039u,
			IMAGE_EUROPEAN_MUTUAL_FUNDS = 1040u,
			IMAGE_TEL_AVIV_STOCK_EXCHANGE = 1041u,
			IMAGE_JOHANNESBURG_STOCK_EXCHANGE = 1042u,
			IMAGE_HANG_SENG_BANK = 1043u,
			IMAGE_CHI_X_AUSTRALIA = 1044u,
			IMAGE_HKEX = 1045u,
			IMAGE_JPX = 1046u,
			IMAGE_SHANGHAI_STOCK_EXCHANGE = 1047u,
			IMAGE_SHENZHEN_STOCK_EXCHANGE = 1048u,
			IMAGE_SINGAPORE_EXCHANGE = 1049u,
			IMAGE_AUSTRALIAN_STOCK_EXCHANGE = 1050u,
			IMAGE_KOREA_STOCK_EXCHANGE = 1051u,
			IMAGE_A2X_MARKETS = 1052u,
			IMAGE_ASCE = 1053u,
			IMAGE_ALTX_EAST_AFRICA_EXCHANGE = 1054u,
			IMAGE_AMMAN_STOCK_EXCHANGE = 1055u,
			IMAGE_ARMENIA_SECURITIES_EXCHANGE = 1056u,
			IMAGE_ATHENS_STOCK_EXCHANGE = 1057u,
			IMAGE_BAKU_STOCK_EXCHANGE = 1058u,
			IMAGE_BANJA_LUKA_STOCK_EXCHANGE = 1059u,
			IMAGE_BERMUDA_STOCK_EXCHANGE = 1060u,
			IMAGE_BOLIVIA_STOCK_EXCHANGE = 1061u,
			IMAGE_BVRD = 1062u,
			IMAGE_BOLSAS_Y_MERCADOS_ESPANOLES = 1063u,
			IMAGE_BOMBAY_STOCK_EXCHANGE = 1064u,
			IMAGE_BORSA_ISTANBUL = 1065u,
			IMAGE_BOTSWANA_STOCK_EXCHANGE = 1067u,
			IMAGE_BOURSA_KUWAIT = 1068u,
			IMAGE_BVMAC = 1069u,
			IMAGE_BOURSE_DE_TUNIS = 1070u,
			IMAGE_BRVM = 1071u,
			IMAGE_BRAZIL_STOCK_EXCHANGE = 1072u,
			IMAGE_BUCHAREST_STOCK_EXCHANGE = 1073u,
			IMAGE_BUENOS_AIRES_STOCK_EXCHANGE = 1074u,
			IMAGE_BULGARIAN_STOCK_EXCHANGE = 1075u,
			IMAGE_BURSA_MALAYSIA = 1076u,
			IMAGE_CALCUTTA_STOCK_EXCHANGE = 1077u,
			IMAGE_CARACAS_STOCK_EXCHANGE = 1078u,
			IMAGE_CASABLANCA_STOCK_EXCHANGE = 1079u,
			IMAGE_COLOMBIA_STOCK_EXCHANGE = 1080u,
			IMAGE_COLOMBO_STOCK_EXCHANGE = 1081u,
			IMAGE_CYPRUS_STOCK_EXCHANGE = 1082u,
			IMAGE_DALIAN_COMMODITY_EXCHANGE = 1083u,
			IMAGE_DAMASCUS_SECURITIES_EXCHANGE = 1084u,
			IMAGE_DAR_ES_SALAAM_STOCK_EXCHANGE = 1085u,
			IMAGE_DEUTSCHE_BOERSE = 1086u,
			IMAGE_DHAKA_STOCK_EXCHANGE = 1087u,
			IMAGE_DOHA_SECURITIES_MARKET = 1088u,
			IMAGE_DOUALA_STOCK_EXCHANGE = 1089u,
			IMAGE_DUBAI_FINANCIAL_MARKET = 1090u,
			IMAGE_DUTCH_CARIBBEAN_SECURITIES_EXCHANGE = 1091u,
			IMAGE_EGYPTIAN_EXCHANGE = 1092u,
			IMAGE_ESWATINI_STOCK_MARKET = 1093u,
			IMAGE_FRANKFURT_STOCK_EXCHANGE = 1094u,
			IMAGE_GEORGIAN_STOCK_EXCHANGE = 1095u,
			IMAGE_GHANA_STOCK_EXCHANGE = 1096u,
			IMAGE_INDONESIA_STOCK_EXCHANGE = 1097u,
			IMAGE_IRAN_FARA_BOURSE = 1098u,
			IMAGE_IRAN_MERCANTILE_EXCHANGE = 1099u,
			IMAGE_ISLAMABAD_STOCK_EXCHANGE = 1100u,
			IMAGE_JAMAICA_STOCK_EXCHANGE = 1101u,
			IMAGE_KAZAKHSTAN_STOCK_EXCHANGE = 1102u,
			IMAGE_KHARTOUM_STOCK_EXCHANGE = 1103u,
			IMAGE_LAHORE_STOCK_EXCHANGE = 1104u,
			IMAGE_LIBYAN_STOCK_MARKET = 1105u,
			IMAGE_LJUBLJANA_STOCK_EXCHANGE = 1106u,
			IMAGE_LUSAKA_STOCK_EXCHANGE = 1107u,
			IMAGE_LUXEMBOURG_STOCK_EXCHANGE = 1108u,
			IMAGE_MALAWI_STOCK_EXCHANGE = 1109u,
			IMAGE_MIAMI_INTERNATIONAL_SECURITIES_EXCHANGE = 1110u,
			IMAGE_MONGOLIAN_STOCK_EXCHANGE = 1111u,
			IMAGE_MULTI_COMMODITY_EXCHANGE = 1112u,
			IMAGE_MUSCAT_SECURITIES_MARKET = 1113u,
			IMAGE_NAIROBI_SECURITIES_EXCHANGE = 1114u,
			IMAGE_NCDEX = 1115u,
			IMAGE_NATIONAL_STOCK_EXCHANGE = 1116u,
			IMAGE_NEO_EXCHANGE = 1117u,
			IMAGE_NEPAL_STOCK_EXCHANGE = 1118u,
			IMAGE_NEW_ZEALAND_EXCHANGE = 1119u,
			IMAGE_NIGERIAN_STOCK_EXCHANGE = 1120u,
			IMAGE_NXCHANGE = 1121u,
			IMAGE_PAKISTAN_STOCK_EXCHANGE = 1122u,
			IMAGE_PALESTINE_SECURITIES_EXCHANGE = 1123u,
			IMAGE_PFTS_UKRAINE_STOCK_EXCHANGE = 1124u,
			IMAGE_PHILIPPINE_DEALING_EXCHANGE = 1125u,
			IMAGE_PHILIPPINE_STOCK_EXCHANGE = 1126u,
			IMAGE_SAINT_PETERSBURG_STOCK_EXCHANGE = 1127u,
			IMAGE_SVGEX = 1128u,
			IMAGE_SANTIAGO_STOCK_EXCHANGE_MILA = 1129u,
			IMAGE_STOCK_EXCHANGE_OF_MAURITIUS = 1130u,
			IMAGE_STOCK_EXCHANGE_OF_THAILAND = 1131u,
			IMAGE_TADAWUL = 1132u,
			IMAGE_TAIWAN_STOCK_EXCHANGE = 1133u,
			IMAGE_TEHRAN_STOCK_EXCHANGE = 1134u,
			IMAGE_TIRANA_STOCK_EXCHANGE = 1135u,
			IMAGE_TOKYO_STOCK_EXCHANGE = 1136u,
			IMAGE_UGANDA_SECURITIES_EXCHANGE = 1137u,
			IMAGE_UKRAINIAN_EXCHANGE = 1138u,
			IMAGE_ZAGREB_STOCK_EXCHANGE = 1139u,
			IMAGE_ZIMBABWE_STOCK_EXCHANGE = 1140u,
			IMAGE_BALTIC_EXCHANGE = 1141u,
			IMAGE_FIRST = 0u,
			IMAGE_LAST = 1141u
		}

		/// <summary>
		/// This has the same layout as EnFreePeriod: 0 to 5, then CUSTOM at 100, with LAST also at
		/// 100. A check of v &lt;= 100 therefore accepts unnamed values 6 to 99.
		/// </summary>
		public enum EnPeriod : uint
		{
			PERIOD_ONCE = 0u,
			PERIOD_DAILY = 1u,
			PERIOD_WEEKLY = 2u,
			PERIOD_MONTHLY = 3u,
			PERIOD_QUARTERLY = 4u,
			PERIOD_ANNUAL = 5u,
			PERIOD_CUSTOM = 100u,
			PERIOD_FIRST = 0u,
			PERIOD_LAST = 100u
		}

		/// <summary>
		/// The two values are entry kinds, and both bound aliases point at them. That makes 0 &lt;=
		/// v &lt;= 1 a complete validity check.
		/// </summary>
		public enum EnType : uint
		{
			TYPE_SUBSCRIPTION = 0u,
			TYPE_FOLDER = 1u,
			TYPE_FIRST = 0u,
			TYPE_LAST = 1u
		}

		private unsafe IMTConSubscription* m_this;

		public unsafe CIMTConSubscription(IMTConSubscription* ptr)
		{
			m_this = ptr;
		}

		private void FinalizeNative()
		{
			Release();
		}

		public unsafe IMTConSubscription* GetNative()
		{
			return m_this;
		}

		protected virtual void Dispose(bool disposing)
		{
			// With disposing false, nothing is released here. Only Dispose() passes true.
			if (disposing)
			{
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	public partial class CIMTSubscription : System.IDisposable
	{
		private unsafe IMTSubscription* m_this;

		/// <summary>
		/// The pointer is stored without validation. Every later call that goes through GetNative
		/// sees exactly this value.
		/// </summary>
		public unsafe CIMTSubscription(IMTSubscription* ptr)
		{
			m_this = ptr;
		}

		private void FinalizeNative()
		{
			Release();
		}

		public unsafe IMTSubscription* GetNative()
		{
			return m_this;
		}

		protected virtual void Dispose(bool disposing)
		{
			// With disposing false, Release is not reached from this method.
			if (disposing)
			{
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// This runs only after Dispose(true) has returned, so the runtime is told to skip
			// finalization once Release has been called.
			System.GC.SuppressFinalize(this);
		}
	}
}
