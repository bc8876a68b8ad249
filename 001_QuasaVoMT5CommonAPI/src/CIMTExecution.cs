using System;


namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTExecution : IDisposable
	{
		/// <summary>trade execution types</summary>
		public enum EnTradeExecutions
		{
			/// <summary>
			/// Each group has FIRST and LAST aliases so a value can be classified by an inclusive
			/// range test. FIRST shares its value with the group's first member, so Enum.ToString
			/// may return either name.
			/// </summary>
			TE_ORDER_FIRST = 0,
			/// <summary>new order send request (can be filled by the gateway)</summary>
			TE_ORDER_NEW_REQUEST = 0,
			/// <summary>new order (put or need to put in market)</summary>
			TE_ORDER_NEW = 1,
			/// <summary>order fill by broker</summary>
			TE_ORDER_FILL = 2,
			/// <summary>order rejection by broker</summary>
			TE_ORDER_REJECT = 3,
			/// <summary>modify request</summary>
			TE_ORDER_MODIFY_REQUEST = 4,
			/// <summary>modify order</summary>
			TE_ORDER_MODIFY = 5,
			/// <summary>modify order rejection</summary>
			TE_ORDER_MODIFY_REJECT = 6,
			/// <summary>order cancelation request</summary>
			TE_ORDER_CANCEL_REQUEST = 7,
			/// <summary>order cancelation report</summary>
			TE_ORDER_CANCEL = 8,
			/// <summary>order cancelation rejection report</summary>
			TE_ORDER_CANCEL_REJECT = 9,
			/// <summary>position modification, order changes to position id</summary>
			TE_ORDER_CHANGE_ID = 10,
			/// <summary>order close by counter order</summary>
			TE_ORDER_CLOSE_BY = 11,
			TE_ORDER_LAST = 11,
			TE_DEAL_FIRST = 50,
			TE_DEAL_CANCEL = 50,
			TE_DEAL_CORRECT = 51,
			/// <summary>external deal (special symbol)</summary>
			TE_DEAL_EXTERNAL = 52,
			TE_DEAL_REPO = 53,
			TE_DEAL_COMMISSION = 54,
			TE_DEAL_LAST = 54,
			TE_EOS_FIRST = 100,
			/// <summary>reserved for compatibility with old version</summary>
			TE_EOS_CANCEL_DAILY_ORDERS = 100,
			TE_EOS_VARIATION_MARGIN = 101,
			/// <summary>reserved for compatibility with old version</summary>
			TE_EOS_RECALC_DEALS = 102,
			TE_EOS_SETTLEMENT = 103,
			TE_EOS_TRANSFER = 104,
			/// <summary>reserved for compatibility with old version</summary>
			TE_EOS_CANCEL_ALL_ORDERS = 105,
			TE_EOS_ROLLOVER = 106,
			TE_EOS_LAST = 106,
			TE_BALANCE_FIRST = 150,
			TE_BALANCE_CHANGE = 150,
			TE_BALANCE_CORRECT = 151,
			/// <summary>reserved for compatibility with old version</summary>
			TE_BALANCE_UNBLOCK_PROFIT = 152,
			TE_BALANCE_LAST = 152,
			/// <summary>
			/// TE_POSITION_FIRST is 200 and no other member has that value, so the only position
			/// execution is 201.
			/// </summary>
			TE_POSITION_FIRST = 200,
			TE_POSITION_CHANGE_ID = 201,
			TE_POSITION_LAST = 201,
			/// <summary>
			/// TE_FIRST to TE_LAST spans the gaps between groups (12-49, 55-99, 107-149, 153-199),
			/// so a value inside this range is not necessarily a defined member.
			/// </summary>
			TE_FIRST = 0,
			TE_LAST = 201
		}

		/// <summary>Notification flags</summary>
		public enum EnFlags
		{
			/// <summary>
			/// TE_FLAG_ALL equals TE_FLAG_BROADCAST because that is the only flag.
			/// </summary>
			TE_FLAG_NONE = 0,
			TE_FLAG_BROADCAST = 1,
			TE_FLAG_ALL = 1
		}
		private void DestroyNative()
		{
			Release();
		}
		public unsafe CIMTExecution(IMTExecution* ptr)
		{
			this.m_this = ptr;
		}
		public unsafe IMTExecution* GetNative()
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
		private unsafe IMTExecution* m_this;
	}
}
