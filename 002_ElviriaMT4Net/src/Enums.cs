/*
 * Defines named integer codes for chart periods, trade commands and states, transaction kinds,
 * result codes, and group, commission, margin and logging settings. A member without an explicit
 * value takes the previous value plus one, and the first member takes zero. So inserting or
 * reordering members changes the number of every member after it.
 */
namespace Elviria.MT4Net
{
    #region Enums

    public enum ChartMode
    {
        CHART_RANGE_IN,
        CHART_RANGE_OUT,
        CHART_RANGE_LAST
    }

    /// <summary>
    /// Each value is the period length in minutes: H4 is 4 × 60 = 240, D1 is 24 × 60 = 1440, W1 is
    /// 7 × 1440 = 10080, and MN1 is 30 × 1440 = 43200.
    /// </summary>
    public enum ChartPeriod
    {
        PERIOD_M1 = 1,
        PERIOD_M5 = 5,
        PERIOD_M15 = 15,
        PERIOD_M30 = 30,
        PERIOD_H1 = 60,
        PERIOD_H4 = 240,
        PERIOD_D1 = 1440,
        PERIOD_W1 = 10080,
        PERIOD_MN1 = 43200,
    }

    public enum ClientTradeRights
    {
        TRADE_DENY_NONE,
        TRADE_DENY_CLOSEBY,
        TRADE_DENY_MUCLOSEBY
    }

    public enum CloseoutMethod
    {
        CLOSE_OUT_NONE,
        CLOSE_OUT_HIHI,
        CLOSE_OUT_LOLO,
        CLOSE_OUT_HILO,
        CLOSE_OUT_LOHI,
        CLOSE_OUT_FIFO,
        CLOSE_OUT_LIFO,
        CLOSE_OUT_INTRDAY_FIFO
    }

    /// <summary>
    /// Has the same names and values 0 and 1 as CommisionType, which adds COMM_TYPE_PERCENT = 2.
    /// They are distinct types, so moving a value from one to the other needs a cast.
    /// </summary>
    public enum CommisionAgentType
    {
        COMM_TYPE_MONEY,
        COMM_TYPE_PIPS
    }

    public enum CommisionLotsMode
    {
        COMMISSION_PER_LOT,
        COMMISSION_PER_DEAL
    }

    public enum CommisionType
    {
        COMM_TYPE_MONEY,
        COMM_TYPE_PIPS,
        COMM_TYPE_PERCENT
    }

    public enum DealingMode
    {
        EXECUTION_MANUAL,
        EXECUTION_AUTO,
        EXECUTION_ACTIVITY
    }

    public enum DemoAccountType
    {
        DEMO_DISABLED,
        DEMO_PROLONG,
        DEMO_FIXED
    }

    /// <summary>
    /// LOG_TYPE_FULL is 4, and LOG_TYPE_UPDATER jumps to 16. So LOG_TYPE_SENDMAIL is 17,
    /// LOG_TYPE_FAILOVER is 18, and 5 to 15 are unused.
    /// </summary>
    public enum EnLogType
    {
        LOG_TYPE_STANDARD,
        LOG_TYPE_LOGINS,
        LOG_TYPE_TRADES,
        LOG_TYPE_ERRORS,
        LOG_TYPE_FULL,
        LOG_TYPE_UPDATER = 16,
        LOG_TYPE_SENDMAIL,
        LOG_TYPE_FAILOVER
    }

    public enum GroupCommand
    {
        GROUP_DELETE,
        GROUP_ENABLE,
        GROUP_DISABLE,
        GROUP_LEVERAGE,
        GROUP_SETGROUP
    }

    public enum LiveUpdateMode
    {
        LIVE_UPDATE_NO,
        LIVE_UPDATE_ALL,
        LIVE_UPDATE_NO_SERVER
    }

    public enum MarginControllingType
    {
        MARGIN_TYPE_PERCENT,
        MARGIN_TYPE_CURRENCY
    }

    public enum MarginLevelType
    {
        MARGINLEVEL_OK,
        MARGINLEVEL_MARGINCALL,
        MARGINLEVEL_STOPOUT
    }

    public enum MonthlyStatementModeType
    {
        MONTHLY_STATEMENT_END_MONTH,
        MONTHLY_STATEMENT_START_MONTH
    }

    public enum ProfitCalculationMode
    {
        PROFIT_CALC_FOREX,
        PROFIT_CALC_CFD,
        PROFIT_CALC_FUTURES
    }

    /// <summary>
    /// RET_OK is 0, so an unassigned RetCode field reads as success. The general codes run from 0
    /// to RET_SECURITY_SESSION at 11.
    /// </summary>
    public enum RetCode
    {
        RET_OK,
        RET_OK_NONE,
        RET_ERROR,
        RET_INVALID_DATA,
        RET_TECH_PROBLEM,
        RET_OLD_VERSION,
        RET_NO_CONNECT,
        RET_NOT_ENOUGH_RIGHTS,
        RET_TOO_FREQUENT,
        RET_MALFUNCTION,
        RET_GENERATE_KEY,
        RET_SECURITY_SESSION,

        /// <summary>
        /// Numbering restarts at 64, so RET_BAD_ACCOUNT_INFO is 65 and RET_PUBLIC_KEY_MISSING is
        /// 66.
        /// </summary>
        RET_ACCOUNT_DISABLED = 64,

        RET_BAD_ACCOUNT_INFO,
        RET_PUBLIC_KEY_MISSING,
        /// <summary>
        /// Trade results count up from 128. For example, RET_TRADE_REQUOTE is 138 and
        /// RET_TRADE_PROHIBITED_BY_FIFO is 150.
        /// </summary>
        RET_TRADE_TIMEOUT = 128,
        RET_TRADE_BAD_PRICES,
        RET_TRADE_BAD_STOPS,
        RET_TRADE_BAD_VOLUME,
        RET_TRADE_MARKET_CLOSED,
        RET_TRADE_DISABLE,
        RET_TRADE_NO_MONEY,
        RET_TRADE_PRICE_CHANGED,
        RET_TRADE_OFFQUOTES,
        RET_TRADE_BROKER_BUSY,
        RET_TRADE_REQUOTE,
        RET_TRADE_ORDER_LOCKED,
        RET_TRADE_LONG_ONLY,
        RET_TRADE_TOO_MANY_REQ,
        RET_TRADE_ACCEPTED,
        RET_TRADE_PROCESS,
        RET_TRADE_USER_CANCEL,
        RET_TRADE_MODIFY_DENIED,
        RET_TRADE_CONTEXT_BUSY,
        RET_TRADE_EXPIRATION_DENIED,
        RET_TRADE_TOO_MANY_ORDERS,
        RET_TRADE_HEDGE_PROHIBITED,
        RET_TRADE_PROHIBITED_BY_FIFO
    }

    public enum StatementModeType
    {
        STATEMENT_END_DAY,
        STATEMENT_START_DAY
    }

    /// <summary>
    /// Codes 0 to 5 are orders, with buys on even values and sells on odd ones. OP_BALANCE is 6 and
    /// OP_CREDIT is 7.
    /// </summary>
    public enum TradeCommand
    {
        OP_BUY,
        OP_SELL,
        OP_BUY_LIMIT,
        OP_SELL_LIMIT,
        OP_BUY_STOP,
        OP_SELL_STOP,
        OP_BALANCE,
        OP_CREDIT
    }

    /// <summary>
    /// Open states take 0 to 2, and closed or deleted states take 3 to 6.
    /// </summary>
    public enum TradeRecordState
    {
        TS_OPEN_NORMAL,
        TS_OPEN_REMAND,
        TS_OPEN_RESTORED,
        TS_CLOSED_NORMAL,
        TS_CLOSED_PART,
        TS_CLOSED_BY,
        TS_DELETED
    }

    public enum TradeTransactionType
    {
        TT_PRICES_GET,
        TT_PRICES_REQUOTE,
        /// <summary>
        /// Order transactions start at 64, so TT_BR_ORDER_OPEN is 75 and TT_BR_BALANCE is 83.
        /// </summary>
        TT_ORDER_IE_OPEN = 64,
        TT_ORDER_REQ_OPEN,
        TT_ORDER_MK_OPEN,
        TT_ORDER_PENDING_OPEN,
        TT_ORDER_IE_CLOSE,
        TT_ORDER_REQ_CLOSE,
        TT_ORDER_MK_CLOSE,
        TT_ORDER_MODIFY,
        TT_ORDER_DELETE,
        TT_ORDER_CLOSE_BY,
        TT_ORDER_CLOSE_ALL,
        TT_BR_ORDER_OPEN,
        TT_BR_ORDER_CLOSE,
        TT_BR_ORDER_DELETE,
        TT_BR_ORDER_CLOSE_BY,
        TT_BR_ORDER_CLOSE_ALL,
        TT_BR_ORDER_MODIFY,
        TT_BR_ORDER_ACTIVATE,
        TT_BR_ORDER_COMMENT,
        TT_BR_BALANCE
    }

    /// <summary>
    /// This is the kind passed alongside a trade record to TradesPumpingHandler and to
    /// IPumpingHandler.OnPumpingUpdateTrades.
    /// </summary>
    public enum TransactionType
    {
        TRANS_ADD,
        TRANS_DELETE,
        TRANS_UPDATE,
        TRANS_CHANGE_GRP
    }

    #endregion
}
