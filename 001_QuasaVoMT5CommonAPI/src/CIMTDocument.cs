/*
 * Wraps a raw IMTDocument pointer in a disposable object and defines the int enums for document
 * status, subtype and type. The constructor keeps the pointer as passed, GetNative returns it, and
 * Dispose(true) calls Release before suppressing finalization. Each enum has FIRST and LAST
 * aliases bounding its named values, though status and type are not numbered consecutively.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTDocument : IDisposable
    {
        private unsafe IMTDocument* m_this;
        public unsafe CIMTDocument(IMTDocument* ptr)
        {
            m_this = ptr;
        }

        /// <summary>
        /// Returns the stored pointer unchanged; Dispose does not clear it, so the same address
        /// comes back afterwards.
        /// </summary>
        public unsafe IMTDocument* GetNative() => m_this;

        #region IDisposable pattern
        /// <summary>
        /// Release is called only when disposing is true.
        /// </summary>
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
            // Runs after Dispose(true) so that the garbage collector skips finalization for an
            // instance already cleaned up.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        public enum EnDocumentStatus : int
        {
            DOCUMENT_STATUS_NEW = 0,                                                
            DOCUMENT_STATUS_APPROVED = 100,                                         
            DOCUMENT_STATUS_REJECTED = 200,                                         
            DOCUMENT_STATUS_ARCHIVED = 300,                                         
            DOCUMENT_STATUS_DELETED = 400,                                          
            DOCUMENT_STATUS_FIRST = (DOCUMENT_STATUS_NEW),       
            /// <summary>
            /// Statuses step by 100 from NEW (0) to DELETED (400), so a value such as 150 lies
            /// inside FIRST..LAST without naming any status.
            /// </summary>
            DOCUMENT_STATUS_LAST = (DOCUMENT_STATUS_DELETED),    
        }

        public enum EnDocumentSubtype : int
        {
            DOCUMENT_SUBTYPE_OTHER = 0,                                             
            DOCUMENT_SUBTYPE_ID_CARD,                                               
            DOCUMENT_SUBTYPE_PASSPORT,                                              
            DOCUMENT_SUBTYPE_DRIVERS,                                               
            DOCUMENT_SUBTYPE_BANK_CARD,                                             
            DOCUMENT_SUBTYPE_UTILITY_BILL,                                          
            DOCUMENT_SUBTYPE_BANK_STATEMENT,                                        
            DOCUMENT_SUBTYPE_TAX_STATEMENT,                                         
            DOCUMENT_SUBTYPE_SELFIE,                                                
            DOCUMENT_SUBTYPE_PROFILE_IMAGE,                                         
            DOCUMENT_SUBTYPE_ID_DOC_PHOTO,                                          
            DOCUMENT_SUBTYPE_AGREEMENT,                                             
            DOCUMENT_SUBTYPE_CONTRACT,                                              
            DOCUMENT_SUBTYPE_RESIDENCE_PERMIT,                                      
            DOCUMENT_SUBTYPE_EMPLOYMENT_CERTIFICATE,                                
            DOCUMENT_SUBTYPE_DRIVERS_TRANSLATION,                                   
            DOCUMENT_SUBTYPE_INVESTOR_DOC,                                          
            DOCUMENT_SUBTYPE_VEHICLE_REG_CERTIFICATE,                               
            DOCUMENT_SUBTYPE_INCOME_SOURCE,                                         
            DOCUMENT_SUBTYPE_PAYMENT_METHOD,                                        
            DOCUMENT_SUBTYPE_FIRST = (DOCUMENT_SUBTYPE_OTHER),   
            /// <summary>
            /// Twenty subtypes are numbered 0 to 19 in order, so PAYMENT_METHOD, the LAST value, is
            /// 19 and OTHER is the zero default.
            /// </summary>
            DOCUMENT_SUBTYPE_LAST = (DOCUMENT_SUBTYPE_PAYMENT_METHOD), 
        }

        public enum EnDocumentTypes : int
        {
            DOCUMENT_TYPE_OTHER = 0,                                                
            DOCUMENT_TYPE_PERSONAL_IDENTITY,                                        
            DOCUMENT_TYPE_PERSONAL_ADDRESS,                                         
            /// <summary>
            /// Numbering jumps here: the first three types are 0 to 2, and from this entry on they
            /// restart at 1000 and count up, so DIRECTORS_PASSPORT is 1001 and
            /// CERTIFICATE_OF_GOOD_STANDING is 1004.
            /// </summary>
            DOCUMENT_TYPE_REGISTERED_ADDRESS = 1000,                                
            DOCUMENT_TYPE_DIRECTORS_PASSPORT,                                       
            DOCUMENT_TYPE_CERTIFICATE_OF_INCORPORATION,                             
            DOCUMENT_TYPE_CERTIFICATE_OF_DIRECTORS,                                 
            DOCUMENT_TYPE_CERTIFICATE_OF_GOOD_STANDING,                             
            DOCUMENT_TYPE_FIRST = (DOCUMENT_TYPE_OTHER),         
            /// <summary>
            /// LAST is 1004, so a FIRST..LAST check accepts 0 to 1004, although only eight values
            /// in that span are named and 3 through 999 match none.
            /// </summary>
            DOCUMENT_TYPE_LAST = (DOCUMENT_TYPE_CERTIFICATE_OF_GOOD_STANDING), 
        }
    }
}
