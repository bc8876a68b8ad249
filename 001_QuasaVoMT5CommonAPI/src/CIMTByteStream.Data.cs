using System;

namespace QuasaVo.MT5CommonAPI
{
    // The byte stream calls (slots 1-3 of IMTByteStream, NativeTypes.cs).
    public unsafe partial class CIMTByteStream
    {
        /// <summary> Appends the string's UTF-16 bytes, without a terminator. </summary>
        public MTRetCode AddStr(string str)
        {
            fixed (char* chars = str)
                return (MTRetCode)((delegate* unmanaged<IMTByteStream*, char*, uint>)NativeObject.Slot(m_this, 2))(m_this, chars);
        }

        /// <summary> Number of bytes the stream holds. </summary>
        public uint Len()
        {
            return ((delegate* unmanaged<IMTByteStream*, uint>)NativeObject.Slot(m_this, 1))(m_this);
        }

        /// <summary>
        /// The next len bytes from the read position; null, with the stream's error code, when
        /// fewer remain.
        /// </summary>
        public byte[] Read(uint len, out MTRetCode code)
        {
            byte[] bytes = new byte[len];
            fixed (byte* buffer = bytes)
                code = (MTRetCode)((delegate* unmanaged<IMTByteStream*, void*, uint, uint>)NativeObject.Slot(m_this, 3))(m_this, buffer, len);
            return code == MTRetCode.MT_RET_OK ? bytes : null;
        }
    }
}
