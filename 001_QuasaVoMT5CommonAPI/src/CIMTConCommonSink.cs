using System;
using System.Diagnostics;
using SysUtil;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Connect Common Notification Sink interface </summary>
    public partial class CIMTConCommonSink : CommonSinkBase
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
        public unsafe IMTConCommonSink* GetNative()
        {
            // Returns a null pointer until the native sink is set and again after Release.
            return (IMTConCommonSink*)m_sink;
        }

        /// <summary> Update event handler. The event is called after linkig is updated in the MT5 Server. </summary>
        public virtual void OnCommonUpdate(CIMTConCommon config)
        {
        }

        /// <summary> Synchronize event handler. The function is called synchronously while sorting out configs from MT5 Manager API. </summary>
        public virtual void OnCommonSync()
        {
        }

        /// <summary>
        /// A null record is ignored. Handler exceptions are caught so none escape this callback,
        /// and they are logged only in DEBUG builds.
        /// </summary>
        protected override unsafe void UpdateNative(IMTConCommon* config)
        {
            if (config != null)
            {
                try
                {
                    OnCommonUpdate(new CIMTConCommon(config));
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// No record is passed, so only handler exceptions are guarded.
        /// </summary>
        protected override void SyncNative()
        {
            try
            {
                OnCommonSync();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.ToString());
            }
        }
    }
} // namespace QuasaVo.MT5CommonAPI
