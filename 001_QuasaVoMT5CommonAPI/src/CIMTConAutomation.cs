/*
 * Wraps a native IMTConAutomation pointer. The constructor stores the pointer, GetNative hands it
 * back unchanged, and both Destroy and Dispose(true) call Release. The nested enums give the
 * numeric codes used with it: plain flag values, day, month and weekday bitmasks, and trigger
 * codes grouped in blocks of one thousand.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTConAutomation : IDisposable
	{
		/// <summary>
		/// Set only by the constructor and returned unchanged by GetNative; nothing here checks it
		/// for null.
		/// </summary>
		private unsafe IMTConAutomation* m_this;

		public unsafe CIMTConAutomation(IMTConAutomation* ptr)
		{
			this.m_this = ptr;
		}

		private void Destroy()
		{
			this.Release();
		}

		public unsafe IMTConAutomation* GetNative()
		{
			return this.m_this;
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only an explicit Dispose call, with disposing true, reaches Release; a call with
			// false returns without touching the native object.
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
			FLAG_FOLDER,
			/// <summary>
			/// FLAG_ALL is 3, which is FLAG_ENABLED (1) OR FLAG_FOLDER (2).
			/// </summary>
			FLAG_ALL = 3u
		}

		public enum EnTriggerMonthDays : uint
		{
			/// <summary>
			/// Day n takes bit n-1, so days 1 and 15 together are 1|16384 = 16385; ALL, 2147483647,
			/// sets bits 0 through 30, one bit per day.
			/// </summary>
			TRIGGER_MONTHDAY_1 = 1u,
			TRIGGER_MONTHDAY_2 = 2u,
			TRIGGER_MONTHDAY_3 = 4u,
			TRIGGER_MONTHDAY_4 = 8u,
			TRIGGER_MONTHDAY_5 = 16u,
			TRIGGER_MONTHDAY_6 = 32u,
			TRIGGER_MONTHDAY_7 = 64u,
			TRIGGER_MONTHDAY_8 = 128u,
			TRIGGER_MONTHDAY_9 = 256u,
			TRIGGER_MONTHDAY_10 = 512u,
			TRIGGER_MONTHDAY_11 = 1024u,
			TRIGGER_MONTHDAY_12 = 2048u,
			TRIGGER_MONTHDAY_13 = 4096u,
			TRIGGER_MONTHDAY_14 = 8192u,
			TRIGGER_MONTHDAY_15 = 16384u,
			TRIGGER_MONTHDAY_16 = 32768u,
			TRIGGER_MONTHDAY_17 = 65536u,
			TRIGGER_MONTHDAY_18 = 131072u,
			TRIGGER_MONTHDAY_19 = 262144u,
			TRIGGER_MONTHDAY_20 = 524288u,
			TRIGGER_MONTHDAY_21 = 1048576u,
			TRIGGER_MONTHDAY_22 = 2097152u,
			TRIGGER_MONTHDAY_23 = 4194304u,
			TRIGGER_MONTHDAY_24 = 8388608u,
			TRIGGER_MONTHDAY_25 = 16777216u,
			TRIGGER_MONTHDAY_26 = 33554432u,
			TRIGGER_MONTHDAY_27 = 67108864u,
			TRIGGER_MONTHDAY_28 = 134217728u,
			TRIGGER_MONTHDAY_29 = 268435456u,
			TRIGGER_MONTHDAY_30 = 536870912u,
			TRIGGER_MONTHDAY_31 = 1073741824u,
			TRIGGER_MONTHDAY_NONE = 0u,
			TRIGGER_MONTHDAY_ALL = 2147483647u,
			TRIGGER_MONTHDAY_FIRST = 1u,
			TRIGGER_MONTHDAY_LAST = 1073741824u
		}

		public enum EnTriggerMonths : uint
		{
			/// <summary>
			/// January is bit 0 and December bit 11; ALL, 4095, is the twelve low bits set.
			/// </summary>
			TRIGGER_MONTHS_JAN = 1u,
			TRIGGER_MONTHS_FEB = 2u,
			TRIGGER_MONTHS_MAR = 4u,
			TRIGGER_MONTHS_APR = 8u,
			TRIGGER_MONTHS_MAY = 16u,
			TRIGGER_MONTHS_JUN = 32u,
			TRIGGER_MONTHS_JUL = 64u,
			TRIGGER_MONTHS_AUG = 128u,
			TRIGGER_MONTHS_SEP = 256u,
			TRIGGER_MONTHS_OCT = 512u,
			TRIGGER_MONTHS_NOV = 1024u,
			TRIGGER_MONTHS_DEC = 2048u,
			TRIGGER_MONTHS_NONE = 0u,
			TRIGGER_MONTHS_ALL = 4095u,
			TRIGGER_MONTHS_FIRST = 1u,
			TRIGGER_MONTHS_LAST = 2048u
		}

		public enum EnTriggerWeekdays : uint
		{
			/// <summary>
			/// Sunday is bit 0 and Saturday bit 6; ALL, 127, sets all seven bits.
			/// </summary>
			TRIGGER_WEEKDAY_SUN = 1u,
			TRIGGER_WEEKDAY_MON = 2u,
			TRIGGER_WEEKDAY_TUE = 4u,
			TRIGGER_WEEKDAY_WED = 8u,
			TRIGGER_WEEKDAY_THU = 16u,
			TRIGGER_WEEKDAY_FRI = 32u,
			TRIGGER_WEEKDAY_SAT = 64u,
			TRIGGER_WEEKDAY_NONE = 0u,
			TRIGGER_WEEKDAY_ALL = 127u,
			TRIGGER_WEEKDAY_FIRST = 1u,
			TRIGGER_WEEKDAY_LAST = 64u
		}

		/// <summary>
		/// A member with no explicit value is the previous member plus one, so each group starts
		/// just after the prior LAST: TRIGGER_CONNECTIONS_LOGIN follows TRIGGER_SCHEDULE_LAST
		/// (1000) and is 1001, and LOGOUT is 1003. Inserting or reordering members shifts these
		/// numbers.
		/// </summary>
		public enum EnTriggers : uint
		{
			TRIGGER_SCHEDULE_SCHEDULE,
			TRIGGER_SCHEDULE_ACCOUNTS,
			TRIGGER_SCHEDULE_POSITIONS,
			TRIGGER_SCHEDULE_ORDERS,
			/// <summary>
			/// Schedule triggers take 0 to 3 within the 0 to 1000 block.
			/// </summary>
			TRIGGER_SCHEDULE_FIRST = 0u,
			TRIGGER_SCHEDULE_LAST = 1000u,
			TRIGGER_CONNECTIONS_LOGIN,
			TRIGGER_CONNECTIONS_LOGIN_FIRST,
			TRIGGER_CONNECTIONS_LOGOUT,
			TRIGGER_CONNECTIONS_FIRST = 1001u,
			TRIGGER_CONNECTIONS_LAST = 2000u,
			TRIGGER_ACCOUNT_CREATE,
			TRIGGER_ACCOUNT_FIRST = 2001u,
			TRIGGER_ACCOUNT_LAST = 3000u,
			TRIGGER_FINANCE_DEPOSIT_IN,
			TRIGGER_FINANCE_DEPOSIT_IN_FIRST,
			TRIGGER_FINANCE_DEPOSIT_OUT,
			TRIGGER_FINANCE_DEPOSIT_OUT_FIRST,
			TRIGGER_FINANCE_CREDIT_IN,
			TRIGGER_FINANCE_CREDIT_IN_FIRST,
			TRIGGER_FINANCE_CREDIT_OUT,
			TRIGGER_FINANCE_FIRST = 3001u,
			TRIGGER_FINANCE_LAST = 4000u,
			TRIGGER_TRADE_MARGIN_CALL,
			TRIGGER_TRADE_STOP_OUT,
			TRIGGER_TRADE_POSITION_OPEN,
			TRIGGER_TRADE_POSITION_INCREASE,
			TRIGGER_TRADE_POSITION_DECREASE,
			TRIGGER_TRADE_POSITION_CLOSE,
			TRIGGER_TRADE_POSITION_REVERSE,
			TRIGGER_TRADE_FIRST = 4001u,
			TRIGGER_TRADE_LAST = 5000u,
			TRIGGER_PRICES_GAP_STARTED,
			TRIGGER_PRICES_GAP_FINISHED,
			TRIGGER_PRICES_FIRST = 5001u,
			TRIGGER_PRICES_LAST = 6000u,
			TRIGGER_PLATFORM_MONITOR,
			TRIGGER_PLATFORM_CONNECT,
			TRIGGER_PLATFORM_DISCONNECT,
			TRIGGER_PLATFORM_FAILOVER,
			TRIGGER_PLATFORM_FIRST = 6001u,
			TRIGGER_PLATFORM_LAST = 7000u,
			TRIGGER_EXTERNAL_API,
			TRIGGER_EXTERNAL_FIRST = 7001u,
			TRIGGER_EXTERNAL_LAST = 8000u,
			TRIGGER_MESSAGE_CLIENT_SEND,
			TRIGGER_MESSAGE_CLIENT_READ,
			TRIGGER_MESSAGE_FIRST = 8001u,
			TRIGGER_MESSAGE_LAST = 9000u,
			/// <summary>
			/// TRIGGER_FIRST and TRIGGER_LAST span every group, 0 through 9000.
			/// </summary>
			TRIGGER_FIRST = 0u,
			TRIGGER_LAST = 9000u
		}
	}
}
