/*
 * Public account-array API over AccountArrayHandle: each method forwards unchanged to the base
 * member of the same name and returns its MTRetCode, CIMTAccount, count or array, so behaviour on
 * bad positions or null arguments is whatever the base does.
 */
namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTAccountArray : AccountArrayHandle
	{
		/// <summary>
		/// The base dispose sits in a finally so it runs even if the try block throws.
		/// </summary>
		protected override void Dispose(bool fDisposing)
		{
			if (fDisposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
				// Returning here stops the disposing path from also calling the base with false.
				return;
			}
			// The finalizer path passes false, and the base then skips Release.
			base.Dispose(false);
		}

		public MTRetCode Assign(CIMTAccountArray source)
		{
			return base.Assign(source);
		}

		public MTRetCode Clear()
		{
			return base.Clear();
		}

		public MTRetCode Add(CIMTAccountArray source)
		{
			return base.Add(source);
		}

		public MTRetCode Add(CIMTAccount node)
		{
			return base.Add(node);
		}

		public MTRetCode AddCopy(CIMTAccountArray source)
		{
			return base.AddCopy(source);
		}

		public MTRetCode AddCopy(CIMTAccount node)
		{
			return base.AddCopy(node);
		}

		public MTRetCode Delete(uint pos)
		{
			return base.Delete(pos);
		}

		public CIMTAccount Detach(uint pos)
		{
			return base.Detach(pos);
		}

		public MTRetCode Update(uint pos, CIMTAccount node)
		{
			return base.Update(pos, node);
		}

		public MTRetCode UpdateCopy(uint pos, CIMTAccount node)
		{
			return base.UpdateCopy(pos, node);
		}

		public MTRetCode Shift(uint pos, int shift)
		{
			return base.Shift(pos, shift);
		}

		public uint Total()
		{
			return base.Total();
		}

		public CIMTAccount Next(uint index)
		{
			return base.Next(index);
		}

		public CIMTAccount[] ToArray()
		{
			return base.ToArray();
		}
	}
}
