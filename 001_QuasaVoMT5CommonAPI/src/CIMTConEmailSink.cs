using System;
using System.Diagnostics;
using SysUtil;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Connect Mail Notification Sink interface </summary>
    public partial class CIMTConEmailSink : EmailSinkBase
    {
        /// <summary> Register the connect sink from MTAPI </summary>
        /// <returns> MT_RET_OK </returns>
        public MTRetCode RegisterSink()
        {
            // Returns the code from the native registration call unchanged; callers should check
            // it against MT_RET_OK.
            return RegisterNativeSink();
        }

        /// <summary> Queries for a MTAPI connect sink pointer </summary>
        public unsafe IMTConEmailSink* GetNative()
        {
            // Returns a null pointer until the native sink is set and again after Release.
            return (IMTConEmailSink*)m_sink;
        }

        /// <summary> Add event handler. The event is called after linkig is added in the MT5 Server. </summary>
        public virtual void OnEmailAdd(CIMTConEmail config)
        {
        }

        /// <summary> Update event handler. The event is called after the linkig is updated in the MT5 Server. </summary>
        public virtual void OnEmailUpdate(CIMTConEmail config)
        {
        }

        /// <summary> Delete event handler. The event is called after the linking has been deleted in the MT5 Server. </summary>
        public virtual void OnEmailDelete(CIMTConEmail config)
        {
        }

        /// <summary> Synchronize event handler. The function is called synchronously while sorting out configs from MT5 Manager API. </summary>
        public virtual void OnEmailSync()
        {
        }

        /// <summary>
        /// A null record is ignored, so the handler never receives a wrapper around a null pointer.
        /// </summary>
        protected override unsafe void AddNative(IMTConEmail* config)
        {
            if (config != null)
            {
                // Handler exceptions are caught and logged so they never propagate out of this
                // callback.
                try
                {
                    OnEmailAdd(new CIMTConEmail(config));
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
        protected override unsafe void UpdateNative(IMTConEmail* config)
        {
            if (config != null)
            {
                try
                {
                    OnEmailUpdate(new CIMTConEmail(config));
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
        protected override unsafe void DeleteNative(IMTConEmail* config)
        {
            if (config != null)
            {
                try
                {
                    OnEmailDelete(new CIMTConEmail(config));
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
                OnEmailSync();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.ToString());
            }
        }
    }
} // namespace QuasaVo.MT5CommonAPI
