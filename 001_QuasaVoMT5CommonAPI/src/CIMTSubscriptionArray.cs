/*
 * Gives the subscription array a public set of operations for copying, adding, deleting,
 * detaching, updating, shifting, counting and reading elements. Each method hands its arguments
 * straight to the same-named member of SubscriptionArrayBase and returns that result unchanged, so
 * all behaviour and return codes come from the base class.
 */
using System.Linq;

namespace QuasaVo.MT5CommonAPI
{
    using _Mut_ = CIMTSubscription;
    using _Imut_ = IMTSubscription;
    using _Array_ = IMTSubscriptionArray;
    using _Mut_array_ = CIMTSubscriptionArray;
    using System.Runtime.ExceptionServices;
    using System.Security;
    public partial class CIMTSubscriptionArray :SubscriptionArrayBase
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
		/// The position and the signed shift amount reach the base unchanged, and this layer does
		/// no range check of its own.
		/// </summary>
		public MTRetCode Shift(uint pos, int shift)
		{
			return base.Shift(pos, shift);
		}

		public uint Total()
		{
			return base.Total();
		}

		/// <summary>
		/// The index is not checked against Total here, so any out-of-range handling is left to the
		/// base.
		/// </summary>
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
