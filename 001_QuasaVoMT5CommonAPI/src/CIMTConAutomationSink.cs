using System;
using System.Diagnostics;
using SysUtil;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Connect Automation Notification Sink interface </summary>
    public partial class CIMTConAutomationSink : AutomationSinkBase
    {
        /// <summary> Register the connect sink from MTAPI </summary>
        /// <returns> MT_RET_OK </returns>
        public MTRetCode RegisterSink()
        {
            // Returns the code from the native registration call unchanged; callers should check
            // it against MT_RET_OK before relying on notifications.
            return RegisterNativeSink();
        }

        /// <summary> Queries for a MTAPI connect sink pointer </summary>
        public unsafe IMTConAutomationSink* GetNative()
        {
            // Returns a null pointer before the native sink is created and again after Release
            // clears m_sink.
            return (IMTConAutomationSink*)m_sink;
        }

        /// <summary> Add event handler. The event is called after linkig is added in the MT5 Server. </summary>
        public virtual void OnAutomationAdd(CIMTConAutomation config)
        {
        }

        /// <summary> Update event handler. The event is called after the linkig is updated in the MT5 Server. </summary>
        public virtual void OnAutomationUpdate(CIMTConAutomation config)
        {
        }

        /// <summary> Delete event handler. The event is called after the linking has been deleted in the MT5 Server. </summary>
        public virtual void OnAutomationDelete(CIMTConAutomation config)
        {
        }

        /// <summary> Synchronize event handler. The function is called synchronously while sorting out configs from MT5 Manager API. </summary>
        public virtual void OnAutomationSync()
        {
        }

        /// <summary>
        /// A null record is ignored, so the handler never receives a wrapper around a null pointer.
        /// </summary>
        protected override unsafe void AddNative(IMTConAutomation* config)
        {
            if (config != null)
            {
                // Any exception thrown by the handler is caught and logged here, so it never
                // propagates out of this callback.
                try
                {
                    // The wrapper wraps the native pointer it is given and is created anew for
                    // each notification.
                    OnAutomationAdd(new CIMTConAutomation(config));
                }
                catch (Exception e)
                {
                    // Debug.WriteLine only writes in DEBUG builds, so release builds drop handler
                    // errors silently.
                    Debug.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// Same contract as AddNative: a null record is skipped and handler exceptions are
        /// swallowed after logging.
        /// </summary>
        protected override unsafe void UpdateNative(IMTConAutomation* config)
        {
            if (config != null)
            {
                try
                {
                    OnAutomationUpdate(new CIMTConAutomation(config));
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// Same contract as AddNative: a null record is skipped and handler exceptions are
        /// swallowed after logging.
        /// </summary>
        protected override unsafe void DeleteNative(IMTConAutomation* config)
        {
            if (config != null)
            {
                try
                {
                    OnAutomationDelete(new CIMTConAutomation(config));
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// No record is passed, so there is no null check; only handler exceptions are caught.
        /// </summary>
        protected override void SyncNative()
        {
            try
            {
                OnAutomationSync();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.ToString());
            }
        }
    }
} // namespace QuasaVo.MT5CommonAPI
