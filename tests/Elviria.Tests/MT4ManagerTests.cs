using Elviria.MT4Net;
using Xunit;

namespace Elviria.Tests;

// MT4Manager through 002's glue, the manager library stand-in (libmtmanapi.so) and the stand-in trade server.
public class MT4ManagerTests : IClassFixture<TradeServerFixture>
{
    private readonly TradeServerFixture server;

    public MT4ManagerTests(TradeServerFixture server) => this.server = server;

    /// <summary>
    /// Connects and logs in as manager 1. A failure stops the test here rather than in the
    /// assertions below.
    /// </summary>
    private MT4Manager LoggedIn()
    {
        var manager = new MT4Manager(true);
        Assert.True(manager.Connect(server.Address));
        Assert.True(manager.Login(1, "MANAGER_PASSWORD"));
        return manager;
    }

    [Fact]
    public void GroupsGet_GroupsWithSecurityAndMarginEntries()
    {
        using MT4Manager manager = LoggedIn();
        using ConGroupArray groups = manager.GroupsGet();
        // The groups come back in the order the server sends them.
        Assert.Equal(new[] { "demoforex", "premium" }, groups.Select(g => g.Name));
        ConGroup demo = groups[0];
        // SecGroups and SecMargins are read as copies from the group record, so they can be
        // enumerated independently of groups.
        Assert.Equal(new[] { true, true }, demo.SecGroups.Select(s => s.Show));
        Assert.Equal(new[] { "EURUSD", "GBPUSD" }, demo.SecMargins.Select(m => m.Symbol));
    }

    [Fact]
    public void LoadGroupMargin_AccountsOfTheGroup()
    {
        using MT4Manager manager = LoggedIn();
        using MarginLevelArray levels = manager.LoadGroupMargin("demoforex");
        Assert.Equal(new[] { 17894, 17895, 17896 }, levels.Select(l => l.Login));
    }

    [Fact]
    public void MLoginRequest_RoundTrip()
    {
        using MT4Manager manager = LoggedIn();
        string reply = manager.GenericExternalStringCommandLong("<St><Ver>1</Ver><Cmd>MLOGIN_REQ</Cmd><UID>1</UID><MLog>17894</MLog><Pwd>MANAGER_PASSWORD</Pwd></St>");
        Assert.Contains("<Cmd>MLOGIN_RESP</Cmd>", reply);
        Assert.Contains("<Res>TRUE</Res>", reply);
    }

    [Fact]
    public void Connect_NoServer_False()
    {
        using var manager = new MT4Manager();
        // Nothing listens on this address, so Connect reports false instead of throwing.
        Assert.False(manager.Connect(TradeServerFixture.UnusedAddress()));
    }

    [Fact]
    public void Login_WrongPassword_False()
    {
        using var manager = new MT4Manager();
        Assert.True(manager.Connect(server.Address));
        Assert.False(manager.Login(1, "wrong"));
    }

    [Fact]
    public void CommandBeforeLogin_Null()
    {
        using var manager = new MT4Manager();
        Assert.True(manager.Connect(server.Address));
        // A command sent after Connect but before Login gives null.
        Assert.Null(manager.GenericExternalStringCommandLong("<St><Cmd>MLOGIN_REQ</Cmd></St>"));
    }

    [Fact]
    public void Dispose_Twice_SecondDoesNothing()
    {
        // No using here, because the test disposes twice itself. The second Dispose does nothing,
        // and later calls throw ObjectDisposedException.
        MT4Manager manager = LoggedIn();
        manager.Dispose();
        manager.Dispose();
        Assert.Throws<ObjectDisposedException>(() => manager.Connect(server.Address));
    }
}
