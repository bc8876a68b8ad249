using System;
namespace QuasaVo.MT5CommonAPI
{
    // class IMTConGroupSymbol.
    public partial class CIMTConGroupSymbol : IDisposable
    {
        /// <summary>
        /// Native group-symbol object that this wrapper releases on disposal. It is stored as
        /// passed.
        /// </summary>
        private unsafe IMTConGroupSymbol* m_this;

        public unsafe CIMTConGroupSymbol(IMTConGroupSymbol* ptr)
        {
            m_this = ptr;
        }

        private void FinalRelease()
        {
            Release();
        }

        public unsafe IMTConGroupSymbol* GetNative()
        {
            return m_this;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //--- diff permission flags
        public enum EnPermissionsFlags
        {
            /// <summary>
            /// DEFAULT and ALL both equal PERMISSION_BOOK (1). The set has a single bit, and
            /// Enum.ToString on 1 may return any of the three names.
            /// </summary>
            PERMISSION_NONE        = 0,   // reset all flags
            PERMISSION_BOOK        = 1,   // allow the book on the symbol
            PERMISSION_DEFAULT     = PERMISSION_BOOK,// default flags
            PERMISSION_ALL         = PERMISSION_BOOK // all flags
        };
        //--- request check flags
        public enum EnREFlags
        {
            /// <summary>
            /// RE_FLAGS_ALL equals RE_FLAGS_ORDER, so a test against ALL checks only bit 1.
            /// </summary>
            RE_FLAGS_NONE          = 0,                     // no options
            RE_FLAGS_ORDER         = 1,                     // checking orders
            RE_FLAGS_ALL           = RE_FLAGS_ORDER         // all flags
        };
    };
}
