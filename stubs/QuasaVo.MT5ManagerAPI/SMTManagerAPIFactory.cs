// Stand-in for the MT5 manager API factory (QuasaVo.MT5ManagerAPI.SMTManagerAPIFactory), written from
// 003's CreateMt5Manager: Initialize(path), GetVersion, ManagerAPIVersion and CreateManager only.
// There is no native library to load; Initialize takes the folder the manager's log is written to.
using System.IO;
using QuasaVo.MT5CommonAPI;

namespace QuasaVo.MT5ManagerAPI
{
    public static class SMTManagerAPIFactory
    {
        /// <summary>Interface version of this stand-in (the project's own number).</summary>
        public const uint ManagerAPIVersion = 1;

        private static string apiFolder;

        public static MTRetCode Initialize(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return MTRetCode.MT_RET_ERROR;
            }
            apiFolder = Path.GetFullPath(path);
            return MTRetCode.MT_RET_OK;
        }

        public static MTRetCode GetVersion(ref uint version)
        {
            if (apiFolder == null)
            {
                return MTRetCode.MT_RET_ERROR;
            }
            version = ManagerAPIVersion;
            return MTRetCode.MT_RET_OK;
        }

        public static CIMTManagerAPI CreateManager(uint version, ref MTRetCode res)
        {
            if (apiFolder == null || version != ManagerAPIVersion)
            {
                res = MTRetCode.MT_RET_ERROR;
                return null;
            }
            res = MTRetCode.MT_RET_OK;
            return new CIMTManagerAPI(Path.Combine(apiFolder, "QuasaVo.MT5ManagerAPI.log"));
        }
    }
}
