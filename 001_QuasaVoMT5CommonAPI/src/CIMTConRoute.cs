/*
 * Wraps a native route configuration pointer, released through Dispose, and declares the enums a
 * route uses: actions, request flags, mode and order-type flags. The action and mode enums are
 * plain value lists, while the request and type enums are bit masks.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConRoute : IDisposable
  {
    private unsafe IMTConRoute* m_this;

    public unsafe CIMTConRoute(IMTConRoute* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConRoute* GetNative() => this.m_this;

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
        this.Destroy();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Values 0 to 4 are declared in order, then 1001 to 1007. Nothing is declared from 5 to 1000,
    /// so the span ACTION_FIRST to ACTION_LAST (0 to 1007) holds many numbers that are not members.
    /// </summary>
    public enum EnRouteAction : uint
    {
      ACTION_DELAY_TIME,
      ACTION_DELAY_TICK,
      ACTION_CLEAR_TP,
      ACTION_CLEAR_SL,
      ACTION_CLEAR_SLTP,
      ACTION_DEALER = 1001, // 0x000003E9
      ACTION_DEALER_ONLINE = 1002, // 0x000003EA
      ACTION_REJECT = 1003, // 0x000003EB
      ACTION_REQUOTE = 1004, // 0x000003EC
      ACTION_CONFIRM_CLIENT = 1005, // 0x000003ED
      ACTION_CONFIRM_MARKET = 1006, // 0x000003EE
      ACTION_CANCEL_ORDER = 1007, // 0x000003EF
      ACTION_FIRST = 0,
      ACTION_LAST = 1007, // 0x000003EF
    }

    /// <summary>
    /// Twenty-five single bits run from REQUEST_PRICE (1 &lt;&lt; 0) to REQUEST_CLOSE_BY (1
    /// &lt;&lt; 24). REQUEST_ALL and REQUEST_LAST are both 0x01FFFFFF, with every one of those bits
    /// set. A mask such as REQUEST_PENDING | REQUEST_SL is 32 + 2048 = 2080, and (mask &amp;
    /// REQUEST_SL) != 0 tests one bit.
    /// </summary>
    public enum EnRouteFlags : uint
    {
      REQUEST_NONE = 0,
      REQUEST_PRICE = 1,
      REQUEST_REQUEST = 2,
      REQUEST_INSTANT = 4,
      REQUEST_MARKET = 8,
      REQUEST_EXCHANGE = 16, // 0x00000010
      REQUEST_PENDING = 32, // 0x00000020
      REQUEST_SLTP = 64, // 0x00000040
      REQUEST_MODIFY = 128, // 0x00000080
      REQUEST_REMOVE = 256, // 0x00000100
      REQUEST_ACTIVATE = 512, // 0x00000200
      REQUEST_STOPLIMIT = 1024, // 0x00000400
      REQUEST_SL = 2048, // 0x00000800
      REQUEST_TP = 4096, // 0x00001000
      REQUEST_STOPOUT_ORDER = 8192, // 0x00002000
      REQUEST_STOPOUT_POSITION = 16384, // 0x00004000
      REQUEST_EXPIRATION = 32768, // 0x00008000
      REQUEST_DEALER_POS_EXECUTE = 65536, // 0x00010000
      REQUEST_DEALER_ORD_PENDING = 131072, // 0x00020000
      REQUEST_DEALER_POS_MODIFY = 262144, // 0x00040000
      REQUEST_DEALER_ORD_MODIFY = 524288, // 0x00080000
      REQUEST_DEALER_ORD_REMOVE = 1048576, // 0x00100000
      REQUEST_DEALER_ORD_ACTIVATE = 2097152, // 0x00200000
      REQUEST_DEALER_ORD_SLIMIT = 4194304, // 0x00400000
      REQUEST_DEALER_CLOSE_BY = 8388608, // 0x00800000
      REQUEST_CLOSE_BY = 16777216, // 0x01000000
      REQUEST_ALL = 33554431, // 0x01FFFFFF
      REQUEST_FIRST = 0,
      REQUEST_LAST = 33554431, // 0x01FFFFFF
    }

    /// <summary>
    /// MODE_FIRST and MODE_LAST alias the two modes, 0 and 1.
    /// </summary>
    public enum EnRouteMode : uint
    {
      MODE_DISABLED,
      MODE_ENABLED,
      MODE_FIRST = 0,
      MODE_LAST = 1,
    }

    /// <summary>
    /// Eight single bits run from TYPE_BUY (1) to TYPE_SELL_STOP_LIMIT (128). TYPE_ALL and
    /// TYPE_LAST are both 255, with all eight set, so TYPE_BUY | TYPE_SELL is 3.
    /// </summary>
    public enum EnTypeFlags : uint
    {
      TYPE_NONE = 0,
      TYPE_BUY = 1,
      TYPE_SELL = 2,
      TYPE_BUY_LIMIT = 4,
      TYPE_SELL_LIMIT = 8,
      TYPE_BUY_STOP = 16, // 0x00000010
      TYPE_SELL_STOP = 32, // 0x00000020
      TYPE_BUY_STOP_LIMIT = 64, // 0x00000040
      TYPE_SELL_STOP_LIMIT = 128, // 0x00000080
      TYPE_ALL = 255, // 0x000000FF
      TYPE_FIRST = 0,
      TYPE_LAST = 255, // 0x000000FF
    }
  }
}
