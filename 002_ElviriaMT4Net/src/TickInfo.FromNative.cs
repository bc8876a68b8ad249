namespace Elviria.MT4Net
{
    public partial class TickInfo
    {
        public unsafe TickInfo(MT4.TickInfo* record) { m_tick_info = record; }
    }

    public partial class TickInfoArray
    {
        /// <summary>
        /// Returns a copy of element index, checked against m_array_size, which the caller owns.
        /// </summary>
        public unsafe TickInfo this[int index] => new TickInfo(Module1.CopyRecord(m_tick_info_array, index, m_array_size));
    }
}
