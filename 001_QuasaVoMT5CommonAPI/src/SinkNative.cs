using System;
using SysUtil;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Owner of the native automation sink object </summary>
    public class NativeAutomationHandle : IDisposable
    {
        /// <summary> Pointer to native MTAPISink object </summary>
        protected unsafe CNativeConAutomationSink* m_sink;

        //--- ctor
        public unsafe NativeAutomationHandle()
        {
           // The sink starts as null, so Release before any allocation is a no-op.
           m_sink = (CNativeConAutomationSink*)0;
        }

        /// <summary> Deletes the native sink object </summary>
        public virtual unsafe void Release()
        {
            // The pointer is read once into a local so the null check and the delete act on the
            // same value.
            CNativeConAutomationSink* sink = m_sink;
            if (sink != null)
            {
                // The size passed must match the one used when the native sink was allocated.
                NativeAllocator.Delete((void*)sink, 48UL);
                // Clearing the field makes repeated Release or Dispose calls harmless and avoids a
                // double delete.
                m_sink = (CNativeConAutomationSink*)0;
            }
            // Keeps this object reachable until the native delete has finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases only when called from Dispose; the false path does nothing.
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
            GC.SuppressFinalize(this);
        }
    }

    /// <summary> CIMTConAutomationSink native code class </summary>
    public class AutomationSinkBase : NativeAutomationHandle
    {
        /// <summary>
        /// These fields keep the callback delegates reachable for as long as this object lives.
        /// </summary>
        private AddDelegate m_add;
        private UpdateDelegate m_update;
        private DeleteDelegate m_delete;
        private CleanDelegate m_clean;
        private SyncDelegate m_sync;

        //--- callbacks' prototypes 
        unsafe delegate void AddDelegate(IMTConAutomation* record);
        /// <summary>
        /// CleanNative has no public handler in the derived sinks; the base implementation does
        /// nothing.
        /// </summary>
        delegate void CleanDelegate(UInt64 id);
        unsafe delegate void DeleteDelegate(IMTConAutomation* record);
        delegate void SyncDelegate();
        unsafe delegate void UpdateDelegate(IMTConAutomation* record);

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void AddNative(IMTConAutomation* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void UpdateNative(IMTConAutomation* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void DeleteNative(IMTConAutomation* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual void CleanNative(UInt64 id) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual void SyncNative() {}
    }

    /// <summary> Owner of the native common sink object </summary>
    public class NativeCommonHandle : IDisposable
    {
        /// <summary> Pointer to native MTAPISink object </summary>
        protected unsafe CNativeConCommonSink* m_sink;

        //--- ctor
        public unsafe NativeCommonHandle()
        {
           // The sink starts as null, so Release before any allocation is a no-op.
           m_sink = (CNativeConCommonSink*)0;
        }

        /// <summary> Deletes the native sink object </summary>
        public virtual unsafe void Release()
        {
            CNativeConCommonSink* sink = m_sink;
            if (sink != null)
            {
                // The size passed must match the one used when the native sink was allocated.
                NativeAllocator.Delete((void*)sink, 48UL);
                // Clearing the field makes repeated Release or Dispose calls harmless.
                m_sink = (CNativeConCommonSink*)0;
            }
            // Keeps this object reachable until the native delete has finished.
            GC.KeepAlive(this);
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
            GC.SuppressFinalize(this);
        }
    }

    /// <summary> CIMTConCommonSink native code class </summary>
    public class CommonSinkBase : NativeCommonHandle
    {
        /// <summary>
        /// These fields keep the callback delegates reachable for as long as this object lives.
        /// CIMTConCommonSink handles only update and sync.
        /// </summary>
        private AddDelegate m_add;
        private UpdateDelegate m_update;
        private DeleteDelegate m_delete;
        private CleanDelegate m_clean;
        private SyncDelegate m_sync;

        //--- callbacks' prototypes 
        unsafe delegate void AddDelegate(IMTConCommon* record);
        delegate void CleanDelegate(UInt64 id);
        unsafe delegate void DeleteDelegate(IMTConCommon* record);
        delegate void SyncDelegate();
        unsafe delegate void UpdateDelegate(IMTConCommon* record);

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void AddNative(IMTConCommon* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void UpdateNative(IMTConCommon* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void DeleteNative(IMTConCommon* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual void CleanNative(UInt64 id) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual void SyncNative() {}
    }

    /// <summary> Owner of the native email sink object </summary>
    public class NativeEmailHandle : IDisposable
    {
        /// <summary> Pointer to native MTAPISink object </summary>
        protected unsafe CNativeConEmailSink* m_sink;

        //--- ctor
        public unsafe NativeEmailHandle()
        {
           // The sink starts as null, so Release before any allocation is a no-op.
           m_sink = (CNativeConEmailSink*)0;
        }

        /// <summary> Deletes the native sink object </summary>
        public virtual unsafe void Release()
        {
            CNativeConEmailSink* sink = m_sink;
            if (sink != null)
            {
                // The size passed must match the one used when the native sink was allocated.
                NativeAllocator.Delete((void*)sink, 48UL);
                // Clearing the field makes repeated Release or Dispose calls harmless.
                m_sink = (CNativeConEmailSink*)0;
            }
            // Keeps this object reachable until the native delete has finished.
            GC.KeepAlive(this);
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
            GC.SuppressFinalize(this);
        }
    }

    /// <summary> CIMTConEmailSink native code class </summary>
    public class EmailSinkBase : NativeEmailHandle
    {
        /// <summary>
        /// These fields keep the callback delegates reachable for as long as this object lives.
        /// </summary>
        private AddDelegate m_add;
        private UpdateDelegate m_update;
        private DeleteDelegate m_delete;
        private CleanDelegate m_clean;
        private SyncDelegate m_sync;

        //--- callbacks' prototypes 
        unsafe delegate void AddDelegate(IMTConEmail* record);
        delegate void CleanDelegate(UInt64 id);
        unsafe delegate void DeleteDelegate(IMTConEmail* record);
        delegate void SyncDelegate();
        unsafe delegate void UpdateDelegate(IMTConEmail* record);

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void AddNative(IMTConEmail* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void UpdateNative(IMTConEmail* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual unsafe void DeleteNative(IMTConEmail* record) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual void CleanNative(UInt64 id) {}

        /// <summary> Calls the virtual delegate </summary>
        protected virtual void SyncNative() {}
    }
}
