namespace Elviria.MT4Net
{
    public partial class ServerLog
    {
        public unsafe ServerLog(MT4.ServerLog* record) { m_server_log = record; }
    }

    public partial class ServerLogArray
    {
        /// <summary>
        /// Returns a copy of element index, checked against m_array_size, which the caller owns.
        /// </summary>
        public unsafe ServerLog this[int index] => new ServerLog(Module1.CopyRecord(m_server_log_array, index, m_array_size));
    }
}
