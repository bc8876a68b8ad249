namespace Elviria.MT4Net
{
    /// <summary>
    /// How the record wrappers free native memory: the same C-runtime pair as Module1 (records with
    /// delete, blocks with FreeMemory).
    /// </summary>
    internal static unsafe class Native
    {
        internal static void delete(void* p)
        {
            Module1.delete(p);
        }

        internal static void FreeMemory(void* p)
        {
            Module1.FreeMemory(p);
        }
    }

    /// <summary>
    /// The handlers Module1.RaisePumpingEvent calls, one per pumping event code; a null handler
    /// leaves its event unhandled.
    /// </summary>
    public class PumpingDelegates
    {
        public GenericPumpingHandler StartHandler, SymbolHandler, GroupsHandler, OnlineHandler, BidaskHandler, NewsHandler, NewsBodyHandler,
            MailHandler, RequestsHandler, ActivationHandler, MargincallHandler, StopHandler, PingHandler;

        public UserPumpingHandler UsersHandler;

        public TradesPumpingHandler TradesHandler;

        public PumpingChangeHandler PluginsHandler;
    }
}
