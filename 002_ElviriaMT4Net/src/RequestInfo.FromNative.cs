namespace Elviria.MT4Net
{
    public partial class RequestInfo
    {
        public unsafe RequestInfo(MT4.RequestInfo* record) { m_request_info = record; }
    }

    public partial class RequestInfoArray
    {
        /// <summary>
        /// Returns a copy of element index, checked against m_array_size, which the caller owns.
        /// </summary>
        public unsafe RequestInfo this[int index] => new RequestInfo(Module1.CopyRecord(m_request_info_array, index, m_array_size));
    }
}
