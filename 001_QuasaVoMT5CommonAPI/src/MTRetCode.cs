namespace QuasaVo.MT5CommonAPI
{
    /// <summary>
    /// Result codes of the MT5 API calls. The values are this project's own; the native side
    /// (the stand-ins) returns them as uint.
    /// </summary>
    public enum MTRetCode : uint
    {
        MT_RET_OK                   = 0,
        MT_RET_OK_NONE              = 10,
        MT_RET_ERROR                = 20,
        MT_RET_ERR_DATA             = 21,
        MT_RET_ERR_NETWORK          = 22,
        MT_RET_AUTH_ACCOUNT_INVALID = 30,
        MT_RET_AUTH_ACCOUNT_UNKNOWN = 31,
        MT_RET_USR_INVALID_PASSWORD = 32
    }

    /// <summary> Log record kinds of the manager API logger (LoggerOut). </summary>
    public enum EnMTLogCode
    {
        MTLogOK = 0
    }
}
