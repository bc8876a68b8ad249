using System;

namespace QuasaVo.MT5CommonAPI
{
    // Registration of the sinks: a native block (SinkBlock) holding the callback pointers of the
    // delegates the class keeps, so a native callback reaches its *Native method and then On*.
    // A sink registers once; its handle's Release frees the block.
    public unsafe partial class CIMTAccountSink
    {
        private MTRetCode RegisterNativeSink() => m_sink != null ? MTRetCode.MT_RET_OK : SinkBlock.Register(out m_sink, SinkBlock.Account,
            m_mc_enter = OnAccountMarginCallEnterNative, m_mc_leave = OnAccountMarginCallLeaveNative, m_so_enter = OnAccountStopOutEnterNative, m_so_leave = OnAccountStopOutLeaveNative);
    }

    public unsafe partial class CIMTBookSink
    {
        private MTRetCode RegisterNativeSink() => m_sink != null ? MTRetCode.MT_RET_OK : SinkBlock.Register(out m_sink, SinkBlock.Book, m_book = BookNative);
    }

    public unsafe partial class ConGroupSinkBase
    {
        protected MTRetCode RegisterNativeSink() => m_sink != null ? MTRetCode.MT_RET_OK : SinkBlock.Register(out m_sink, SinkBlock.Config,
            m_add = AddNative, m_update = UpdateNative, m_delete = DeleteNative, m_clean = CleanNative, m_sync = SyncNative);
    }

    public unsafe partial class ConSymbolSinkBase
    {
        protected MTRetCode RegisterNativeSink() => m_sink != null ? MTRetCode.MT_RET_OK : SinkBlock.Register(out m_sink, SinkBlock.Config,
            m_add = AddNative, m_update = UpdateNative, m_delete = DeleteNative, m_clean = CleanNative, m_sync = SyncNative);
    }

    // The automation, common and email bases keep their delegates private, so these sinks keep
    // their own: add, update, delete, clean and sync, in m_callbacks.
    internal delegate void SinkCleanDelegate(ulong id);

    internal delegate void SinkSyncDelegate();

    public unsafe partial class CIMTConAutomationSink
    {
        private delegate void RecordDelegate(IMTConAutomation* record);
        private Delegate[] m_callbacks;
        private MTRetCode RegisterNativeSink() => m_sink != null ? MTRetCode.MT_RET_OK : SinkBlock.Register(out m_sink, SinkBlock.Config, m_callbacks =
            [(RecordDelegate)AddNative, (RecordDelegate)UpdateNative, (RecordDelegate)DeleteNative, (SinkCleanDelegate)CleanNative, (SinkSyncDelegate)SyncNative]);
    }

    public unsafe partial class CIMTConCommonSink
    {
        private delegate void RecordDelegate(IMTConCommon* record);
        private Delegate[] m_callbacks;
        private MTRetCode RegisterNativeSink() => m_sink != null ? MTRetCode.MT_RET_OK : SinkBlock.Register(out m_sink, SinkBlock.Config, m_callbacks =
            [(RecordDelegate)AddNative, (RecordDelegate)UpdateNative, (RecordDelegate)DeleteNative, (SinkCleanDelegate)CleanNative, (SinkSyncDelegate)SyncNative]);
    }

    public unsafe partial class CIMTConEmailSink
    {
        private delegate void RecordDelegate(IMTConEmail* record);
        private Delegate[] m_callbacks;
        private MTRetCode RegisterNativeSink() => m_sink != null ? MTRetCode.MT_RET_OK : SinkBlock.Register(out m_sink, SinkBlock.Config, m_callbacks =
            [(RecordDelegate)AddNative, (RecordDelegate)UpdateNative, (RecordDelegate)DeleteNative, (SinkCleanDelegate)CleanNative, (SinkSyncDelegate)SyncNative]);
    }
}
