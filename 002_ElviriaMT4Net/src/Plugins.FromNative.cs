using System.Collections.Generic;

namespace Elviria.MT4Net
{
    public partial class ConPlugin
    {
        public unsafe ConPlugin(MT4.ConPlugin* record) { m_con_plugin = record; }
    }

    public partial class PluginCfg
    {
        public unsafe PluginCfg(MT4.PluginCfg* record) { m_plugin = record; }
    }

    public partial class PluginCfgArray
    {
        public unsafe PluginCfg this[int index] => new PluginCfg(Module1.CopyRecord(m_config_array, index, m_config_array_size));
    }

    public partial class ConPluginParam
    {
        public unsafe ConPluginParam(MT4.ConPluginParam* record) { m_con_plugin_param = record; }
    }

    public partial class TradeRecordArray
    {
        /// <summary>
        /// Frees the native vector with its records; a second call does nothing.
        /// </summary>
        private unsafe void DestroyNative()
        {
            fixed (TradeRecordNativeArray** vector = &m_trade_record_array)
            {
                Module1.DisposeTradeVectorPtr((std.TradeVectorPtr*) vector);
            }
            m_trade_record_array = null;
        }

        /// <summary>
        /// The finalize path frees the same.
        /// </summary>
        private void FinalizeNative()
        {
            DestroyNative();
        }

        private unsafe int RecordCount => m_trade_record_array == null ? 0 : (int) (m_trade_record_array->items.last - m_trade_record_array->items.first);

        private partial class TradeRecordEnumerator
        {
            /// <summary>
            /// Points the native iterator (made on the first call) at the next record.
            /// </summary>
            public virtual unsafe bool MoveNext()
            {
                m_index += 1;
                if (m_index >= m_infos.RecordCount)
                {
                    return false;
                }
                if (m_it == null)
                {
                    m_it = (TradeRecordNativeIterator*) Module1.@new((ulong) sizeof(TradeRecordNativeIterator));
                    m_it->it.iteratorBase.parent = m_infos.m_trade_record_array;
                }
                m_it->it.iteratorBase.current = m_infos.m_trade_record_array->items.first + m_index;
                return true;
            }

            /// <summary>
            /// A copy of the current record, owned by the returned wrapper.
            /// </summary>
            unsafe TradeRecord IEnumerator<TradeRecord>.Current => new TradeRecord(Module1.CopyRecord(Module1.GetTradeRecordFromTradeDequeIterator(&m_it->it), 0, 1));
        }
    }
}
