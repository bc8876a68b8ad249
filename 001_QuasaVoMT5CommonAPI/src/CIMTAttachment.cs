/*
 * Wraps a raw IMTAttachment pointer in a disposable managed object. The constructor stores the
 * pointer, GetNative hands the same pointer back, and Dispose calls Release. Two nested int enums
 * carry the attachment's file flags and file types, each with aliases (NONE/ALL or FIRST/LAST)
 * that mark its range.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTAttachment : IDisposable
    {
        private unsafe IMTAttachment* m_this;
        public unsafe CIMTAttachment(IMTAttachment* ptr)
        {
            // The pointer is stored as given, with no null check, and Dispose leaves the field set
            // afterwards.
            m_this = ptr;
        }

        public unsafe IMTAttachment* GetNative() => m_this;

        #region IDisposable pattern
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion

        public enum EnFileFlags : int
        {
            FILE_FLAG_EMBEDDED = 0x0001,
            FILE_FLAG_NONE = 0,
            /// <summary>
            /// Only one flag is defined, so ALL equals 0x0001.
            /// </summary>
            FILE_FLAG_ALL = (FILE_FLAG_EMBEDDED),
        }

        public enum EnFileTypes : int
        {
            FILE_TYPE_OTHER = 0,                                                    
            FILE_TYPE_TXT,                                                          
            FILE_TYPE_DOC,                                                          
            FILE_TYPE_PDF,                                                          
            FILE_TYPE_JPG,                                                          
            FILE_TYPE_PNG,                                                          
            FILE_TYPE_BMP,                                                          
            FILE_TYPE_ZIP,                                                          
            FILE_TYPE_FIRST = (FILE_TYPE_OTHER),
            /// <summary>
            /// Values count up from OTHER at 0, so ZIP is 7 and FIRST..LAST spans 0 to 7.
            /// </summary>
            FILE_TYPE_LAST = (FILE_TYPE_ZIP),    
        }
    }
}
