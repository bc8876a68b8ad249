using System;
using SysUtil;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Class to work with array of ::IMTConParam poitners </summary>
    public partial class ParamArrayWrapper : IDisposable
    {
        /// <summary> Pointer to native array object </summary>
        protected unsafe IMTConParamArray* m_this;

        //--- ctor
        public unsafe ParamArrayWrapper(IMTConParamArray* ptr)
        {
            // The pointer is stored as given, with no null check and no copy.
            m_this = ptr;
        }

        //--- Queries for a pointer object 
        public unsafe IMTConParamArray* GetNative()
        {
            return m_this;
        }

        /// <summary>
        /// Releases only on an explicit Dispose; the false path does nothing.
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
            // The class declares no finalizer here, so suppressing finalization only skips any
            // finalizer a subclass might add.
            GC.SuppressFinalize(this);
        }
    }
} // namespace QuasaVo.MT5CommonAPI
