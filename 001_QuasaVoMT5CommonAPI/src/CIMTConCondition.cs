/*
 * Wraps a native condition object held by raw pointer and declares the enums that describe a
 * condition: its comparison rule, its value type and the field it tests. The constructor stores
 * the pointer once and GetNative hands it back unchanged. The public Dispose calls Dispose(true),
 * which leads to Destroy and so to Release. The native object is therefore let go only on that
 * path.
 */
using System;
using QuasaVo.MT5CommonAPI;
#nullable disable
namespace QuasaVo.MT5CommonAPI
{
  public partial class CIMTConCondition : IDisposable
  {
    /// <summary>
    /// Stored exactly as given, with no null check; GetNative returns this same address to callers.
    /// </summary>
    private unsafe IMTConCondition* m_this;

    public unsafe CIMTConCondition(IMTConCondition* ptr) => this.m_this = ptr;

    private void Destroy() => this.Release();

    public unsafe IMTConCondition* GetNative() => this.m_this;

    /// <summary>
    /// Only the disposing path releases anything; a call with false leaves the native object
    /// untouched.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
        this.Destroy();
    }

    public void Dispose()
    {
      this.Dispose(true);
      // Runs after the release so the runtime does not also finalize an object that Dispose has
      // already handled.
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// RULE_FIRST and RULE_LAST alias RULE_EQ (0) and RULE_NOT_GREATER (5), so the six rules fill
    /// the range 0 to 5 with no gaps.
    /// </summary>
    public enum EnConditionRule : uint
    {
      RULE_EQ,
      RULE_NOT_EQ,
      RULE_GREATER,
      RULE_NOT_LESS,
      RULE_LESS,
      RULE_NOT_GREATER,
      RULE_FIRST = 0,
      RULE_LAST = 5,
    }

    /// <summary>
    /// Members count up from TYPE_NONE (0) to TYPE_WEEKDAY (12) in declaration order; TYPE_FIRST
    /// and TYPE_LAST are aliases with the values 0 and 11.
    /// </summary>
    public enum EnConditionType : uint
    {
      TYPE_NONE,
      TYPE_STRING,
      TYPE_INT,
      TYPE_UINT,
      TYPE_DOUBLE,
      TYPE_COLOR,
      TYPE_MONEY,
      TYPE_VOLUME,
      TYPE_DATETIME,
      TYPE_LEVERAGE,
      TYPE_BOOL,
      TYPE_TIME,
      TYPE_WEEKDAY,
      TYPE_FIRST = 0,
      TYPE_LAST = 11, // 0x0000000B
    }

    /// <summary>
    /// Values come in blocks: 0 to 12 in declaration order, then runs starting at 1000, 2000, 3000,
    /// 4000 and 5000. Because of the gaps, a number between CONDITION_FIRST and CONDITION_LAST need
    /// not name a member. For example, 13 lies between CONDITION_GAP (12) and CONDITION_LOGIN
    /// (1000) and matches none, so a value cast from a number needs Enum.IsDefined to confirm it.
    /// </summary>
    public enum EnRouteCondition : uint
    {
      CONDITION_DATETIME,
      CONDITION_SYMBOL,
      CONDITION_VOLUME,
      CONDITION_MARKET_DEVIATION,
      CONDITION_TIME,
      CONDITION_WEEKDAY,
      CONDITION_COMMENT,
      CONDITION_EXPERT,
      CONDITION_SIGNAL,
      CONDITION_DEALER_LOGIN,
      CONDITION_SOURCE_LOGIN,
      CONDITION_MARKET_DEVIATION_SPR,
      CONDITION_GAP,
      CONDITION_LOGIN = 1000, // 0x000003E8
      CONDITION_GROUP = 1001, // 0x000003E9
      CONDITION_COUNTRY = 1002, // 0x000003EA
      CONDITION_CITY = 1003, // 0x000003EB
      CONDITION_COLOR = 1004, // 0x000003EC
      CONDITION_LEVERAGE = 1005, // 0x000003ED
      CONDITION_COMMENT_CLIENT = 1006, // 0x000003EE
      CONDITION_ZIPCODE = 1007, // 0x000003EF
      CONDITION_MARGIN = 2000, // 0x000007D0
      CONDITION_MARGIN_LEVEL = 2001, // 0x000007D1
      CONDITION_MARGIN_FREE = 2002, // 0x000007D2
      CONDITION_EQUITY = 2003, // 0x000007D3
      CONDITION_BALANCE = 2004, // 0x000007D4
      CONDITION_PROFIT = 2005, // 0x000007D5
      CONDITION_DAILY_DEALS = 3000, // 0x00000BB8
      CONDITION_DAILY_DEALS_PERIOD = 3001, // 0x00000BB9
      CONDITION_DAILY_PROFIT = 3002, // 0x00000BBA
      CONDITION_POSITION_VOLUME = 4000, // 0x00000FA0
      CONDITION_POSITION_PROFIT = 4001, // 0x00000FA1
      CONDITION_POSITION_AGE = 4002, // 0x00000FA2
      CONDITION_POSITION_MODIFY_TIME = 4003, // 0x00000FA3
      CONDITION_POSITION_AVERAGE_TIME = 4004, // 0x00000FA4
      CONDITION_POSITION_TOTAL = 4005, // 0x00000FA5
      CONDITION_POSITION_TOTAL_SYMBOL = 4006, // 0x00000FA6
      CONDITION_ORDER_TOTAL = 4007, // 0x00000FA7
      CONDITION_ORDER_TOTAL_SYMBOL = 4008, // 0x00000FA8
      CONDITION_POSITION_SL_TOUCHED = 4009, // 0x00000FA9
      CONDITION_POSITION_TP_TOUCHED = 4010, // 0x00000FAA
      CONDITION_ORDER_SL_TOUCHED = 4011, // 0x00000FAB
      CONDITION_ORDER_TP_TOUCHED = 4012, // 0x00000FAC
      CONDITION_ORDER_ENTRY_IN = 4013, // 0x00000FAD
      CONDITION_ORDER_ENTRY_OUT = 4014, // 0x00000FAE
      CONDITION_MARKET_MAX_CHANGE1 = 5000, // 0x00001388
      CONDITION_MARKET_MAX_CHANGE2 = 5001, // 0x00001389
      CONDITION_MARKET_MAX_CHANGE3 = 5002, // 0x0000138A
      CONDITION_MARKET_MAX_CHANGE4 = 5003, // 0x0000138B
      CONDITION_MARKET_MAX_CHANGE5 = 5004, // 0x0000138C
      CONDITION_MARKET_MAX_CHANGE6 = 5005, // 0x0000138D
      CONDITION_MARKET_MAX_CHANGE7 = 5006, // 0x0000138E
      CONDITION_MARKET_MAX_CHANGE8 = 5007, // 0x0000138F
      CONDITION_MARKET_MAX_CHANGE9 = 5008, // 0x00001390
      CONDITION_MARKET_MAX_CHANGE10 = 5009, // 0x00001391
      CONDITION_FIRST = 0,
      CONDITION_LAST = 4014, // 0x00000FAE
    }
  }
}
