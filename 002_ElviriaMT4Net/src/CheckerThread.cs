/// <summary>
/// The console checker's worker (started by Module1.Main): the wrapper walk-through, then the
/// manager commands, both against the server of the setting ELVIRIA_MT4_SERVER.
/// </summary>
internal static class CheckerThread
{
    internal static void ThreadProc()
    {
        Module1.UseWrapper();
        Module1.useManagerCommands();
    }
}
