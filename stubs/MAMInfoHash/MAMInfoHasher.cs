// Stand-in for MAMInfoHash, the reader of the manager credentials files (connectionInfoMT4.dat /
// connectionInfoMT5.dat). The content of those files is hidden from a reader by design, so this
// stand-in decodes nothing: it always answers that it cannot read the file.
namespace MAMInfoHash
{
    public static class MAMInfoHasher
    {
        /// <summary>
        /// Would read the manager login and password from the credentials file at path. Always
        /// returns false (cannot read it) and leaves login and password as they were.
        /// </summary>
        public static bool ReadLoginAndPassword(string path, ref int login, ref string password)
        {
            return false;
        }
    }
}
