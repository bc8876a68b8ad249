/*
 * Holds the native CManager pointer together with two pumping-related native pointers.
 * GetNativeManager exposes the manager to code that calls the native API directly. Dispose(bool)
 * chooses between the managed and the unmanaged release routine of this partial class.
 */
using System;
using Elviria.MT4Net;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    // ************************************************************************
    // *                               CManager                               *
    // ************************************************************************
    unsafe public partial class MT4Manager : IDisposable
    {
        CManager* manager;

        PumpingHandler* pumping_handler;

        PumpingDelegateHander* pumping_delegates;

        public CManager* GetNativeManager()
        {
            return manager;
        }

        /// <summary>
        /// Casts the enum to its int value and defers to the int overload. The same code therefore
        /// gets the same description in either form.
        /// </summary>
        public String ErrorDescription(RetCode code)
        {
            return ErrorDescription((int)code);
        }

        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
            else
            {
                ReleaseUnmanagedResources();
            }
        }

        /// <summary>
        /// Dispose method implementing IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
