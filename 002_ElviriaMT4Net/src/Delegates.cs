/*
 * Declares the callbacks that receive data. Bulk handlers take one daily report, trade record or
 * user record per call. Pumping handlers take nothing, or a group, a login, a change code, a user,
 * or a trade with its TransactionType.
 */
namespace Elviria.MT4Net
{
    #region Delegates

    public delegate void BulkDailyHandler(DailyReport report);

    public delegate void BulkTradesHandler(TradeRecord tradeRecord);

    public delegate void BulkUsersHandler(UserRecord userRecord);

    public delegate void GenericPumpingHandler();

    public delegate void GroupsPumpingHandler(ConGroup group);

    /// <summary>
    /// Collects one method per pumping event in a single interface. Only the user and trade updates
    /// carry a payload; every other method just signals an event.
    /// </summary>
    public interface IPumpingHandler
    {
        void OnPumpingStart();
        void OnPumpingUpdateSymbols();
        void OnPumpingUpdateGroups();
        void OnPumpingUpdateUsers(UserRecord user);
        void OnPumpingUpdateOnline();
        void OnPumpingUpdateBidask();
        void OnPumpingUpdateNews();
        void OnPumpingUpdateNewsBody();
        void OnPumpingUpdateMail();
        void OnPumpingUpdateTrades(TradeRecord trade, TransactionType type);
        void OnPumpingUpdateRequests();
        void OnPumpingUpdatePlugins();
        void OnPumpingUpdateActivation();
        void OnPumpingUpdateMargincall();
        void OnPumpingStop();

        void OnPumpingPing();
    }

    public delegate void OnlinePumpingHandler(int login);

    public delegate void PumpingChangeHandler(int changeCode);

    public delegate void TradesPumpingHandler(TradeRecord trade, TransactionType type);

    public delegate void UserPumpingHandler(UserRecord user);

    #endregion
}
