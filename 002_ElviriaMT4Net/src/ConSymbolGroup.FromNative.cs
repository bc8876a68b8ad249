namespace Elviria.MT4Net
{
    public partial class ConSymbolGroup
    {
        public unsafe ConSymbolGroup(MT4.ConSymbolGroup* record) { m_con_symbol_group = record; }
    }

    public partial class ConSymbolGroupArray
    {
        /// <summary>
        /// Returns a copy of element index, checked against m_array_size, which the caller owns.
        /// </summary>
        public unsafe ConSymbolGroup this[int index] => new ConSymbolGroup(Module1.CopyRecord(m_con_symbol_group_array, index, m_array_size));
    }
}
