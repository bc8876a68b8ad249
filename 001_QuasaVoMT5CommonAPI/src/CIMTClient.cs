/*
 * Wraps a raw IMTClient pointer in a disposable managed object and defines the int enums that
 * describe a client record: origin, status, type, education, employment, industry, gender,
 * preferred contact channel, trading experience and source of wealth. The constructor stores the
 * pointer, GetNative returns it unchanged for calls that need the native object, and Dispose(true)
 * calls Release before suppressing finalization. Every enum carries FIRST and LAST aliases that
 * bound its named values, so an int can be range-checked against them before it is cast.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
    public partial class CIMTClient : IDisposable
    {
        /// <summary>
        /// Holds the native pointer for the life of the wrapper; the constructor only assigns it
        /// and allocates nothing itself.
        /// </summary>
        private unsafe IMTClient* m_this;
        public unsafe CIMTClient(IMTClient* ptr)
        {
            m_this = ptr;
        }

        /// <summary>
        /// Returns the stored pointer itself; Dispose does not clear the field, so the same address
        /// is still returned after Release has been called.
        /// </summary>
        public unsafe IMTClient* GetNative() => m_this;

        #region IDisposable pattern
        /// <summary>
        /// Release is reached only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A false argument does nothing here, so an override must reach this base method with
            // true for Release to run.
            if (disposing)
            {
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Runs after Dispose(true) so the garbage collector skips finalization for an instance
            // whose cleanup has already happened.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        public enum EnClientOrigin : int
        {
            /// <summary>
            /// Values start at 0 and count up by one, so REAL is 4, FIRST..LAST spans 0 to 4, and a
            /// zero-initialised field reads as MANUAL.
            /// </summary>
            CLIENT_ORIGIN_MANUAL = 0,                                               
            CLIENT_ORIGIN_DEMO,                                                     
            CLIENT_ORIGIN_CONTEST,                                                  
            CLIENT_ORIGIN_PRELIMINARY,                                              
            CLIENT_ORIGIN_REAL,                                                     
            CLIENT_ORIGIN_FIRST = (CLIENT_ORIGIN_MANUAL),        
            CLIENT_ORIGIN_LAST = (CLIENT_ORIGIN_REAL),           
        }

        public enum EnClientStatus : int
        {
            /// <summary>
            /// Statuses step by 100 rather than 1, so ACTIVE is 900 and TERMINATED, the LAST value,
            /// is 1300; an int such as 950 falls inside FIRST..LAST yet matches no named status.
            /// </summary>
            CLIENT_STATUS_UNREGISTERED = 0,                                         
            CLIENT_STATUS_REGISTERED = 100,                                         
            CLIENT_STATUS_NOTINTERESTED = 200,                                      
            CLIENT_STATUS_APPLICATION_INCOMPLETED = 300,                            
            CLIENT_STATUS_APPLICATION_COMPLETED = 400,                              
            CLIENT_STATUS_APPLICATION_INFORMATION = 500,                            
            CLIENT_STATUS_APPLICATION_REJECTED = 600,                               
            CLIENT_STATUS_APPROVED = 700,                                           
            CLIENT_STATUS_FUNDED = 800,                                             
            CLIENT_STATUS_ACTIVE = 900,                                             
            CLIENT_STATUS_INACTIVE = 1000,                                          
            CLIENT_STATUS_SUSPENDED = 1100,                                         
            CLIENT_STATUS_CLOSED = 1200,                                            
            CLIENT_STATUS_TERMINATED = 1300,                                        
            CLIENT_STATUS_FIRST = (CLIENT_STATUS_UNREGISTERED),      
            CLIENT_STATUS_LAST = (CLIENT_STATUS_TERMINATED),         
        }

        public enum EnClientType : int
        {
            /// <summary>
            /// UNDEFINED is the zero value, so an unset field of this type reads as UNDEFINED.
            /// </summary>
            CLIENT_TYPE_UNDEFINED = 0,                                              
            CLIENT_TYPE_INDIVIDUAL,                                                 
            CLIENT_TYPE_CORPORATE,                                                  
            CLIENT_TYPE_FUND,                                                       
            CLIENT_TYPE_FIRST = (CLIENT_TYPE_UNDEFINED),         
            /// <summary>
            /// FUND is 3, giving a range of 0 to 3.
            /// </summary>
            CLIENT_TYPE_LAST = (CLIENT_TYPE_FUND),               
        }

        public enum EnEducationLevel : int
        {
            EDUCATION_LEVEL_NONE = 0,                                               
            EDUCATION_LEVEL_HIGH_SCHOOL,                                            
            EDUCATION_LEVEL_BACHELOR,                                               
            EDUCATION_LEVEL_MASTER,                                                 
            EDUCATION_LEVEL_PHD,                                                    
            EDUCATION_LEVEL_OTHER,                                                  
            EDUCATION_LEVEL_FIRST = (EDUCATION_LEVEL_NONE),      
            /// <summary>
            /// OTHER is 5, giving a range of 0 to 5 with NONE as the zero default.
            /// </summary>
            EDUCATION_LEVEL_LAST = (EDUCATION_LEVEL_OTHER),      
        }

        public enum EnEmployment : int
        {
            EMPLOYMENT_UNEMPLOYED = 0,                                              
            EMPLOYMENT_EMPLOYED,                                                    
            EMPLOYMENT_SELF_EMPLOYED,                                               
            EMPLOYMENT_RETIRED,                                                     
            EMPLOYMENT_STUDENT,                                                     
            EMPLOYMENT_OTHER,                                                       
            EMPLOYMENT_FIRST = (EMPLOYMENT_UNEMPLOYED),          
            /// <summary>
            /// OTHER is 5, so the range is 0 to 5, and a zero-initialised field reads as
            /// UNEMPLOYED.
            /// </summary>
            EMPLOYMENT_LAST = (EMPLOYMENT_OTHER),                
        }

        public enum EnEmploymentIndustry : int
        {
            INDUSTRY_NONE = 0,                                                      
            INDUSTRY_AGRICULTURE,                                                   
            INDUSTRY_CONSTRUCTION,                                                  
            INDUSTRY_MANAGEMENT,                                                    
            INDUSTRY_COMMUNICATION,                                                 
            INDUSTRY_EDUCATION,                                                     
            INDUSTRY_GOVERNMENT,                                                    
            INDUSTRY_HEALTHCARE,                                                    
            INDUSTRY_TOURISM,                                                       
            INDUSTRY_IT,                                                            
            INDUSTRY_SECURITY,                                                      
            INDUSTRY_MANUFACTURING,                                                 
            INDUSTRY_MARKETING,                                                     
            INDUSTRY_SCIENCE,                                                       
            INDUSTRY_ENGINEERING,                                                   
            INDUSTRY_TRANSPORT,                                                     
            INDUSTRY_OTHER,                                                         
            /// <summary>
            /// Unlike the other enums here, FIRST is AGRICULTURE (1) rather than NONE (0), so
            /// FIRST..LAST spans 1 to 16 and a range check built on it leaves INDUSTRY_NONE out.
            /// </summary>
            INDUSTRY_FIRST = (INDUSTRY_AGRICULTURE),                 
            INDUSTRY_LAST = (INDUSTRY_OTHER),                    
        }

        public enum EnGender : int
        {
            GENDER_UNSPECIFIED = 0,                                                 
            GENDER_MALE,                                                            
            GENDER_FEMALE,                                                          
            GENDER_FIRST = (GENDER_UNSPECIFIED),                 
            /// <summary>
            /// FEMALE is 2, so the range is 0 to 2.
            /// </summary>
            GENDER_LAST = (GENDER_FEMALE),                       
        }

        public enum EnPreferredCommunication : int
        {
            PREFERRED_COMMUNICATION_UNDEFINED = 0,                                  
            PREFERRED_COMMUNICATION_EMAIL,                                          
            PREFERRED_COMMUNICATION_PHONE,                                          
            PREFERRED_COMMUNICATION_PHONE_SMS,                                      
            PREFERRED_COMMUNICATION_MESSENGER,                                      
            PREFERRED_COMMUNICATION_FIRST = (PREFERRED_COMMUNICATION_UNDEFINED), 
            /// <summary>
            /// MESSENGER is 4, so the range is 0 to 4.
            /// </summary>
            PREFERRED_COMMUNICATION_LAST = (PREFERRED_COMMUNICATION_MESSENGER),  
        }

        public enum EnTradingExperience : int
        {
            EXPERIENCE_LESS_1_YEAR = 0,                                             
            EXPERIENCE_1_3_YEAR,                                                    
            EXPERIENCE_ABOVE_3_YEAR,                                                
            EXPERIENCE_FIRST = (EXPERIENCE_LESS_1_YEAR),         
            /// <summary>
            /// The range is 0 to 2, with LESS_1_YEAR as the zero default.
            /// </summary>
            EXPERIENCE_LAST = (EXPERIENCE_ABOVE_3_YEAR),         
        }

        public enum EnWealthSource : int
        {
            WEALTH_SOURCE_EMPLOYMENT = 0,                                           
            WEALTH_SOURCE_SAVINGS,                                                  
            WEALTH_SOURCE_INHERITANCE,                                              
            WEALTH_SOURCE_OTHER,                                                    
            WEALTH_SOURCE_FIRST = (WEALTH_SOURCE_EMPLOYMENT),    
            /// <summary>
            /// The range is 0 to 3; because EMPLOYMENT is 0, a zero-initialised field of this type
            /// reads as EMPLOYMENT rather than as an unset value.
            /// </summary>
            WEALTH_SOURCE_LAST = (WEALTH_SOURCE_OTHER),          
        }
    }
}
