namespace Elviria.MT4Net
{
    public partial class ExposureValue
    {
        public unsafe ExposureValue(MT4.ExposureValue* record) { m_exposure_value = record; }
    }

    public partial class ExposureValueArray
    {
        /// <summary>
        /// Returns a copy of element index, checked against m_array_size, which the caller owns.
        /// </summary>
        public unsafe ExposureValue this[int index] => new ExposureValue(Module1.CopyRecord(m_exposure_value_array, index, m_array_size));
    }
}
