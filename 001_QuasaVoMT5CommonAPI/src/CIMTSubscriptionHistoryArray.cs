/*
 * Gives the subscription history array public operations to copy, add, delete, detach, update,
 * shift, count and read records. Each method passes its arguments straight to the same-named
 * member of SubscriptionHistoryArrayBase and returns that result as is, so the base class decides
 * what succeeds and which MTRetCode comes back.
 */
using System.Linq;

namespace QuasaVo.MT5CommonAPI
{
    using _Mut_ = CIMTSubscriptionHistory;
    using _Imut_ = IMTSubscriptionHistory;
    using _Array_ = IMTSubscriptionHistoryArray;
    using _Mut_array_ = CIMTSubscriptionHistoryArray;
    using System.Runtime.ExceptionServices;
    using System.Security;
    public partial class CIMTSubscriptionHistoryArray :SubscriptionHistoryArrayBase
	{
		public MTRetCode Assign(_Mut_array_ source)
		{
			return base.Assign(source);
		}

		public MTRetCode Clear()
		{
			return base.Clear();
		}

		public MTRetCode Add(_Mut_array_ source)
		{
			return base.Add(source);
		}

		public MTRetCode Add(_Mut_ node)
		{
			return base.Add(node);
		}

		public MTRetCode AddCopy(_Mut_array_ source)
		{
			return base.AddCopy(source);
		}

		public MTRetCode AddCopy(_Mut_ node)
		{
			return base.AddCopy(node);
		}

		public MTRetCode Delete(uint pos)
		{
			return base.Delete(pos);
		}

		/// <summary>
		/// The position goes to the base unchanged, and the record the base returns is handed back
		/// to the caller as is.
		/// </summary>
		public _Mut_ Detach(uint pos)
		{
			return base.Detach(pos);
		}

		public MTRetCode Update(uint pos, _Mut_ node)
		{
			return base.Update(pos, node);
		}

		public MTRetCode UpdateCopy(uint pos, _Mut_ node)
		{
			return base.UpdateCopy(pos, node);
		}

		/// <summary>
		/// The position and the signed shift both reach the base with no range check at this level.
		/// </summary>
		public MTRetCode Shift(uint pos, int shift)
		{
			return base.Shift(pos, shift);
		}

		public uint Total()
		{
			return base.Total();
		}

		public _Mut_ Next(uint index)
		{
			return base.Next(index);
		}

		public _Mut_[] ToArray()
		{
			return base.ToArray();
		}
	}
}
