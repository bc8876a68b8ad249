/*
 * Wraps a pointer to a native MT4.ExposureValue struct, as one element of what ExposureValueArray
 * enumerates. Currency exposes the text at the struct's start, and ToAPI returns the raw pointer
 * for native calls. Both dispose paths release the struct through Module1.delete and clear the
 * field.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    public partial class ExposureValue : IDisposable
    {
        unsafe private MT4.ExposureValue* m_exposure_value;

        unsafe public String Currency
        {
            // Builds a new string from the bytes at offset zero up to the first zero byte, so
            // repeated reads allocate again. The property is read-only.
            get { return new String((sbyte*)m_exposure_value); }
        }

        unsafe public MT4.ExposureValue* ToAPI()
        {
            return m_exposure_value;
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

        unsafe private void ReleaseManagedResources()
        {
            Module1.delete(m_exposure_value);
            m_exposure_value = null;
        }

        /// <summary>
        /// Release unmanaged ressources.
        /// </summary>
        unsafe private void ReleaseUnmanagedResources()
        {
            Module1.delete(m_exposure_value);
            m_exposure_value = null;
        }
    }
}
