namespace QuasaVo.MT5CommonAPI
{
    public unsafe partial class CIMTCertificate
    {
        /// <summary> Releases the local buffer held so far and keeps bytes (null to drop it). </summary>
        public void ResetLocalStorage(NativeByteBuffer* bytes)
        {
            if (m_bytes != bytes)
                NativeObject.Release(ref m_bytes);
            m_bytes = bytes;
        }
    }
}
