/*
 * Wraps a raw IMTComment pointer in a disposable object that calls Release on Dispose(true) and
 * exposes the pointer through GetNative. It also defines the int enums for comment flags, call
 * results and comment types.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTComment : IDisposable
    {
        private unsafe IMTComment* m_this;
        public unsafe CIMTComment(IMTComment* ptr)
        {
            m_this = ptr;
        }

        public unsafe IMTComment* GetNative() => m_this;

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
            // Runs only after Dispose(true), so finalization is skipped for an instance already
            // released.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        public enum EnCommentFlags : int
        {
            COMMENT_FLAG_DELETED = 0x0001,
            COMMENT_FLAG_IMPORTANT = 0x0002,
            COMMENT_FLAG_NONE = 0,
            /// <summary>
            /// Flags are single bits combined with OR: DELETED (1) | IMPORTANT (2) gives ALL = 3. A
            /// single flag is tested with a bitwise AND, for example 3 &amp; 2 is nonzero for
            /// IMPORTANT.
            /// </summary>
            COMMENT_FLAG_ALL = (COMMENT_FLAG_DELETED | COMMENT_FLAG_IMPORTANT),
        }

        public enum EnCommentResult : int
        {
            COMMENT_RESULT_UNDEFINED = 0,                                           
            COMMENT_RESULT_CALL_NO_ANSWER,                                          
            COMMENT_RESULT_CALL_WRONG_NUMBER,                                       
            COMMENT_RESULT_CALL_NOT_INTERESTED,                                     
            COMMENT_RESULT_CALL_SUCCESSFUL,                                         
            COMMENT_RESULT_FIRST = (COMMENT_RESULT_UNDEFINED),   
            /// <summary>
            /// Results run 0 to 4, with UNDEFINED as the zero value.
            /// </summary>
            COMMENT_RESULT_LAST = (COMMENT_RESULT_CALL_SUCCESSFUL), 
        }

        public enum EnCommentType : int
        {
            COMMENT_TYPE_UNDEFINED = 0,                                             
            COMMENT_TYPE_LOGRECORD,                                                 
            COMMENT_TYPE_CALLRECORD,                                                
            COMMENT_TYPE_ROBOTRECORD,                                               
            COMMENT_TYPE_FIRST = (COMMENT_TYPE_UNDEFINED),       
            /// <summary>
            /// ROBOTRECORD is 3, so FIRST..LAST spans 0 to 3.
            /// </summary>
            COMMENT_TYPE_LAST = (COMMENT_TYPE_ROBOTRECORD),      
        }
    }
}
