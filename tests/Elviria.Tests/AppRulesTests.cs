using Elviria.Models;
using Elviria.Resources;
using Xunit;

namespace Elviria.Tests;

// Rules of 003's allocation grid rows and update progress (sources linked from 003_Elviria/src).
public class AppRulesTests
{
    // A row as GetIndividualAllocationData builds it: editable copies equal to the server's.
    private static AllocationDataItem Row(int ex) => new AllocationDataItem
    {
        ExclusionType = ex, ExclusionTypeServer = ex,
        LotFactorServer = "2", LotFactor = "2", RiskMultiplierServer = "1.5", RiskMultiplier = "1.5",
    };

    /// <summary>
    /// 0 is enabled and active, 1 is disabled (Full), and 2 is enabled but inactive.
    /// </summary>
    [Theory]
    [InlineData(0, true, true)]
    [InlineData(1, false, false)]
    [InlineData(2, true, false)]
    public void ExclusionType_GivesEnabledAndActive(int ex, bool enabled, bool active)
    {
        var row = Row(ex);
        Assert.Equal((enabled, active), (row.Enabled, row.Active));
    }

    /// <summary>
    /// Setting Enabled or Active rewrites ExclusionType. While Enabled is false, Active cannot move
    /// it off 1.
    /// </summary>
    [Fact]
    public void EnabledAndActive_WriteExclusionTypeBack()
    {
        var row = Row(0);
        row.Active = false;
        Assert.Equal(2, row.ExclusionType);
        row.Active = true;
        Assert.Equal(0, row.ExclusionType);
        row.Enabled = false;
        Assert.Equal(1, row.ExclusionType);
        row.Active = true; // a disabled row stays Full
        Assert.Equal(1, row.ExclusionType);
        row.Enabled = true;
        Assert.Equal(0, row.ExclusionType);
    }

    /// <summary>
    /// A direct switch between 1 and 2 is refused. The value stays as it was and only the matching
    /// event is raised, once.
    /// </summary>
    [Theory]
    [InlineData(1, 2, nameof(AllocationDataItem.FullToAllocation))]
    [InlineData(2, 1, nameof(AllocationDataItem.AllocationToFull))]
    public void FullAllocationSwitch_IsRefusedAndRaised(int from, int to, string raised)
    {
        var row = Row(from);
        var events = new List<string>();
        row.FullToAllocation += (_, _) => events.Add(nameof(AllocationDataItem.FullToAllocation));
        row.AllocationToFull += (_, _) => events.Add(nameof(AllocationDataItem.AllocationToFull));
        row.ExclusionType = to;
        Assert.Equal(from, row.ExclusionType);
        Assert.Equal(new[] { raised }, events);
    }

    /// <summary>
    /// AnyChange is true as soon as one editable copy differs from its server value. With nothing
    /// changed ("") it stays false.
    /// </summary>
    [Theory]
    [InlineData("", false)]
    [InlineData(nameof(AllocationDataItem.ExclusionType), true)]
    [InlineData(nameof(AllocationDataItem.RiskMultiplier), true)]
    [InlineData(nameof(AllocationDataItem.LotFactor), true)]
    public void AnyChange_ComparesWithServerValues(string changed, bool anyChange)
    {
        var row = Row(0);
        if (changed == nameof(row.ExclusionType)) row.ExclusionType = 2;
        if (changed == nameof(row.RiskMultiplier)) row.RiskMultiplier = "3";
        if (changed == nameof(row.LotFactor)) row.LotFactor = "0.5";
        Assert.Equal(anyChange, row.AnyChange);
    }

    // Two pages for three logins, as ApplyAllocationChanges / HandleGetRequestStatusResponse drive it.
    [Fact]
    public void ProgressChecker_RunCompletesAndGathersFailedLogins()
    {
        var reports = new List<AllocationUpdateStatusEventArgs>();
        // Two commands for three logins. Every progress report is appended to reports.
        var checker = new AllocationUpdateProgressChecker(2, 3, reports.Add);

        checker.NextCommand();
        checker.SetRequestTrackingID("trk-7f3a");
        checker.ReportProgress(4, 1, 0, "Processing");
        Assert.Equal(RequestState.Processing, checker.State);
        Assert.Null(reports[0].FailedLogins);

        // The text after "FailedClients:" splits on commas into trimmed logins, and this report
        // already counts as Complete.
        checker.ReportProgress(4, 3, 1, "FailedClients:1001, 1002");
        Assert.Equal(RequestState.Complete, reports[1].State);
        Assert.Equal(new[] { "1001", "1002" }, reports[1].FailedLogins);

        // The second command gets no tracking ID, so it is finished with ReportSuccess instead of
        // tracked. The final report still carries the first page's failed logins.
        checker.NextCommand();
        Assert.False(checker.IsTrackingRequired());
        checker.ReportSuccess();
        var last = reports[2];
        Assert.Equal((RequestState.Complete, 2, 2, 3), (last.State, last.ProcessedCommands, last.TotalCommands, last.TotalLogins));
        Assert.Equal(new[] { "1001", "1002" }, last.FailedLogins);
        Assert.True(checker.HasErrors);
    }

    /// <summary>
    /// A purely numeric ID is not tracked, and RequestTrackingID then stays "".
    /// </summary>
    [Theory]
    [InlineData("12345", false)]
    [InlineData("trk-12345", true)]
    public void ProgressChecker_NumericTrackingIdIsNotTracked(string id, bool tracked)
    {
        var checker = new AllocationUpdateProgressChecker(1, 1, _ => { });
        checker.SetRequestTrackingID(id);
        Assert.Equal(tracked, checker.IsTrackingRequired());
        Assert.Equal(tracked ? id : "", checker.RequestTrackingID);
    }

    /// <summary>
    /// The innermost exception's message is shown. An exception without an inner one shows its own.
    /// </summary>
    [Fact]
    public void ErrorLogger_ShowsTheInnermostMessage()
    {
        var logger = new GUIErrorLogger();
        var shown = new List<string>();
        logger.NotifyError += (_, e) => shown.Add(e.str);
        logger.LogError(new Exception("See the inner exception for details.", new Exception("Connection refused")), true);
        logger.LogError(new Exception("See the inner exception for details."), true); // none there
        Assert.Equal(new[] { "Connection refused", "See the inner exception for details." }, shown);
    }
}
