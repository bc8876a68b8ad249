using System.Reflection;
using Elviria.MT4Net;
using Xunit;

namespace Elviria.Tests;

// 002's records and arrays over native memory, its time helpers and its pumping dispatch.
public unsafe class MT4NetTests
{
    [Fact]
    public void BlockArray_IndexerCopiesRecords_EnumeratesLength_DisposeFreesOnce()
    {
        // The stack memory is copied by CopyBlock into a block the array may free. The stack
        // memory itself must never be handed over.
        MT4.MarginLevel* levels = stackalloc MT4.MarginLevel[2];
        levels[0].login = 17894;
        levels[1].login = 17895;
        var array = new MarginLevelArray(Module1.CopyBlock(levels, 2), 2);
        using (MarginLevel first = array[0])
        {
            Assert.Equal(17894, first.Login);
        }
        Assert.Equal(17894, array[0].Login); // the element freed its own copy only
        Assert.Equal(new[] { 17894, 17895 }, array.Select(l => l.Login));
        // Index 2 equals the size, so it is out of range.
        Assert.Throws<IndexOutOfRangeException>(() => array[2]);
        array.Dispose();
        // A second Dispose must not free the block again.
        array.Dispose();
    }

    [Fact]
    public void VectorArray_EnumeratesRecords_DisposeFreesOnce()
    {
        var vector = (UserRecordNativeArray*)Module1.@new((ulong)sizeof(UserRecordNativeArray));
        vector->items.first = Module1.AllocateUserAllocatorUsers(null, 2);
        vector->items.first[0].login = 1;
        vector->items.first[1].login = 2;
        // last and end both point just past the two items, so the array sees exactly two records.
        vector->items.last = vector->items.end = vector->items.first + 2;
        var array = new UserRecordArray(vector);
        Assert.Equal(new[] { 1, 2 }, array.Select(u => u.Login));
        using (var records = array.GetEnumerator())
        {
            records.MoveNext(); // makes the native iterator
            records.Dispose();  // the using disposes it a second time
        }
        array.Dispose();
        array.Dispose();
    }

    // Native records as pumping passes them; the wrapper the handler gets owns (and frees) it.
    private static MT4.UserRecord* User(int login)
    {
        var user = (MT4.UserRecord*)Module1.@new((ulong)sizeof(MT4.UserRecord));
        user->login = login;
        return user;
    }

    private static MT4.TradeRecord* Trade(int order)
    {
        var trade = (MT4.TradeRecord*)Module1.@new((ulong)sizeof(MT4.TradeRecord));
        trade->order = order;
        return trade;
    }

    /// <summary>
    /// Records each call as the method name plus the login or order of its record arguments. It
    /// disposes disposable arguments because the handler owns them.
    /// </summary>
    public class Recorder : DispatchProxy
    {
        public List<string> Calls = new();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            string call = method.Name;
            foreach (object arg in args)
            {
                call += " " + (arg is UserRecord u ? u.Login : arg is TradeRecord t ? t.Order : arg);
                (arg as IDisposable)?.Dispose();
            }
            Calls.Add(call);
            return null;
        }
    }

    [Fact]
    public void DispatchPumpingEvent_RoutesCodeToHandler()
    {
        IPumpingHandler handler = DispatchProxy.Create<IPumpingHandler, Recorder>();
        PumpingHandlerRef slot;
        Module1.InitPumpingRef(&slot, handler);
        // Code 3 goes to users, and code 9 with type 2 goes to trades as TRANS_UPDATE. Code 4 is
        // online and 14 is stop, as the assertion lists.
        Module1.DispatchPumpingEvent(3, 0, User(17894), &slot);
        Module1.DispatchPumpingEvent(9, 2, Trade(55), &slot);
        Module1.DispatchPumpingEvent(4, 0, null, &slot);
        Module1.DispatchPumpingEvent(14, 0, null, &slot);
        // Frees the handle held in slot. No event may be dispatched through slot after this.
        Module1.FreeHandleRef(&slot);
        Assert.Equal(new[] { "OnPumpingUpdateUsers 17894", "OnPumpingUpdateTrades 55 TRANS_UPDATE", "OnPumpingUpdateOnline", "OnPumpingStop" }, ((Recorder)(object)handler).Calls);
    }

    [Fact]
    public void RaisePumpingEvent_CallsTheEventsDelegate()
    {
        var calls = new List<string>();
        var delegates = new PumpingDelegates
        {
            UsersHandler = u => { calls.Add("users " + u.Login); u.Dispose(); },
            TradesHandler = (t, type) => { calls.Add("trades " + t.Order + " " + type); t.Dispose(); },
        };
        PumpingDelegatesRef slot;
        Module1.InitDelegatesRef(&slot, delegates);
        Module1.RaisePumpingEvent(3, 0, User(17894), &slot);
        // Type 0 reaches the trades delegate as TRANS_ADD.
        Module1.RaisePumpingEvent(9, 0, Trade(55), &slot);
        Module1.RaisePumpingEvent(0, 0, null, &slot); // no StartHandler: nothing happens
        Module1.FreeDelegatesRef(&slot);
        Assert.Equal(new[] { "users 17894", "trades 55 TRANS_ADD" }, calls);
    }
}
