using Xunit;

namespace Elviria.Tests;

/// <summary>
/// Runs alone because the test swaps the process-wide Console.Out and an environment variable,
/// which parallel tests would otherwise see or write into.
/// </summary>
[CollectionDefinition(nameof(MT4CheckerTests), DisableParallelization = true)]
public class MT4CheckerCollection { }

// Module1's console checker against the stand-in trade server (it reads ELVIRIA_MT4_SERVER).
[Collection(nameof(MT4CheckerTests))]
public class MT4CheckerTests : IClassFixture<TradeServerFixture>
{
    private readonly TradeServerFixture server;

    public MT4CheckerTests(TradeServerFixture server) => this.server = server;

    [Fact]
    public void ThreadProc_PrintsGroupsMarginCountAndMLoginResp()
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Environment.SetEnvironmentVariable("ELVIRIA_MT4_SERVER", server.Address);
        try
        {
            Console.SetOut(output);
            CheckerThread.ThreadProc();
        }
        finally
        {
            // Restored in finally, so a throwing ThreadProc still leaves the console and the
            // variable as they were.
            Console.SetOut(console);
            Environment.SetEnvironmentVariable("ELVIRIA_MT4_SERVER", null);
        }
        string text = output.ToString();
        Assert.Contains("Logged in OK", text);
        Assert.Contains("Got 2 groups", text);
        Assert.Contains("Got data: 3", text);
        Assert.Contains("<Cmd>MLOGIN_RESP</Cmd>", text);
    }
}
