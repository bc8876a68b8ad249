namespace Elviria.MT4Net
{
    public partial class OnlineRecordArray
    {
        /// <summary>
        /// Returns a copy of element index, checked against m_array_size, which the caller owns.
        /// </summary>
        public unsafe OnlineRecord this[int index] => new OnlineRecord(Module1.CopyRecord(m_online_record_array, index, m_array_size));
    }
}
