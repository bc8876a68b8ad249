using System;

namespace Elviria.MT4Net
{
    // Each record wrapper owns (and deletes) its record, so the indexers hand out copies
    // (Module1.CopyRecord). The arrays take over blocks freed with FreeMemory.

    public partial class ConPluginParamArray
    {
        /// <summary>
        /// A copy, so disposing the element never frees memory inside this array's block.
        /// </summary>
        public unsafe ConPluginParam this[int index] => new ConPluginParam(Module1.CopyRecord(m_con_plugin_params, index, m_array_size));
    }

    public partial class GroupMargin
    {
        /// <summary>
        /// Takes ownership of record. This wrapper deletes it, so record must be a copy of its own.
        /// </summary>
        public unsafe GroupMargin(MT4.ConGroupMargin* record) { m_group_margin = record; }
    }

    public partial class GroupMarginArray
    {
        /// <summary>
        /// Takes over block, which is later freed with FreeMemory. size must not exceed the entries
        /// in block, since the indexer checks only against it.
        /// </summary>
        internal unsafe GroupMarginArray(MT4.ConGroupMargin* block, int size) { m_group_margin_array = block; m_array_size = size; }

        public unsafe GroupMargin this[int index] => new GroupMargin(Module1.CopyRecord(m_group_margin_array, index, m_array_size));
    }

    public partial class DailyReport
    {
        public unsafe DailyReport(MT4.DailyReport* record) { m_daily_report = record; }
    }

    public partial class DailyReportArray
    {
        public unsafe DailyReport this[int index] => new DailyReport(Module1.CopyRecord(m_daily_report_array, index, m_array_size));
    }

    public partial class ConGroup
    {
        /// <summary>
        /// Takes ownership of record. SecGroups and SecMargins copy out of it, so their arrays
        /// outlive this group.
        /// </summary>
        public unsafe ConGroup(MT4.ConGroup* record) { m_con_group = record; }

        /// <summary>
        /// A copy of the group's security entries (secgroups_total of 8).
        /// </summary>
        public unsafe GroupSecurityArray SecGroups
        {
            get
            {
                // The count comes from the native record and is not trusted for the fixed 8-entry
                // buffer: 12 becomes 8 and -1 becomes 0.
                int total = Math.Clamp(m_con_group->secgroups_total, 0, 8);
                // The result is copied into a new block, so the array stays valid after this
                // ConGroup is disposed.
                return new GroupSecurityArray(Module1.CopyBlock((MT4.ConGroupSec*) &m_con_group->secgroups, total), total);
            }
        }

        /// <summary>
        /// A copy of the group's margin entries (secmargins_total of 16).
        /// </summary>
        public unsafe GroupMarginArray SecMargins
        {
            get
            {
                // Same bound for the fixed 16 margin entries: 20 becomes 16 and -3 becomes 0, so
                // CopyBlock never reads past the buffer.
                int total = Math.Clamp(m_con_group->secmargins_total, 0, 16);
                return new GroupMarginArray(Module1.CopyBlock((MT4.ConGroupMargin*) &m_con_group->secmargins, total), total);
            }
        }
    }

    public partial class ConGroupArray
    {
        /// <summary>
        /// Takes over block, which is freed with FreeMemory. Records handed out by the indexer are
        /// separate copies.
        /// </summary>
        internal unsafe ConGroupArray(MT4.ConGroup* block, int size) { m_con_group_array = block; m_array_size = size; }

        public unsafe ConGroup this[int index] => new ConGroup(Module1.CopyRecord(m_con_group_array, index, m_array_size));
    }

    public partial class SymbolInfo
    {
        public unsafe SymbolInfo(MT4.SymbolInfo* record) { m_symbol_info = record; }
    }

    public partial class SymbolInfoArray
    {
        public unsafe SymbolInfo this[int index] => new SymbolInfo(Module1.CopyRecord(m_symbol_info_array, index, m_array_size));
    }

    public partial class ConSymbol
    {
        public unsafe ConSymbol(MT4.ConSymbol* record) { m_con_symbol = record; }
    }

    public partial class ConSymbolArray
    {
        public unsafe ConSymbol this[int index] => new ConSymbol(Module1.CopyRecord(m_con_symbol_array, index, m_array_size));
    }

    public partial class MarginLevel
    {
        public unsafe MarginLevel(MT4.MarginLevel* record) { m_margin_level = record; }
    }

    public partial class MarginLevelArray
    {
        /// <summary>
        /// Takes over block and frees it once on Dispose. size is the bound the indexer checks.
        /// </summary>
        internal unsafe MarginLevelArray(MT4.MarginLevel* block, int size) { m_margin_level_array = block; m_array_size = size; }

        public unsafe MarginLevel this[int index] => new MarginLevel(Module1.CopyRecord(m_margin_level_array, index, m_array_size));
    }

    public partial class SymbolSummary
    {
        public unsafe SymbolSummary(MT4.SymbolSummary* record) { m_symbol_summary = record; }
    }

    public partial class SymbolSummaryArray
    {
        public unsafe SymbolSummary this[int index] => new SymbolSummary(Module1.CopyRecord(m_symbol_summary_array, index, m_array_size));
    }

    public partial class OnlineRecord
    {
        public unsafe OnlineRecord(MT4.OnlineRecord* record) { m_online_record = record; }
    }
}
