/*
 * Passes order-book updates to a subclass: the native callback copies the MTBook at the given
 * pointer into a managed MTBook with Marshal.PtrToStructure and hands that copy to the virtual
 * OnBook.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTBookSink : BookSinkHandle
	{
		private CIMTBookSink.BookDelegate m_book;

		public MTRetCode RegisterSink()
		{
			return this.RegisterNativeSink();
		}

		public unsafe IMTBookSink* GetNative()
		{
			return (IMTBookSink*)this.m_sink;
		}

		public virtual void OnBook(MTBook book)
		{
		}

		private unsafe void BookNative(global::MTBook* book)
		{
			try
			{
				this.OnBook((MTBook)Marshal.PtrToStructure(new IntPtr((void*)book), typeof(MTBook)));
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.ToString());
			}
		}

		private unsafe delegate void BookDelegate(global::MTBook* book);
	}
}
