namespace Elviria.MT4Net
{
    public partial class RateInfo
    {
        public unsafe RateInfo(MT4.RateInfo* record) { m_rate_info = record; }
    }

    public partial class RateInfoArray
    {
        /// <summary>
        /// Returns a copy of element index, checked against m_array_size, which the caller owns.
        /// </summary>
        public unsafe RateInfo this[int index] => new RateInfo(Module1.CopyRecord(m_rate_info_array, index, m_array_size));
    }
}
