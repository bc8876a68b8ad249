namespace Elviria.MT4Net
{
    public partial class TradeRecord
    {
        /// <summary>
        /// Takes ownership of record, which this wrapper deletes.
        /// </summary>
        public unsafe TradeRecord(MT4.TradeRecord* record) { m_trade_record = record; }
    }
}
