using System.Text;
using QuasaVo.MT5CommonAPI;
using Xunit;
using static Elviria.Tests.MT5CommonFakes;

namespace Elviria.Tests;

public unsafe class MT5CommonTests
{
    [Theory]
    [InlineData(2.344, 2.34)]
    [InlineData(1.005, 1.01)]   // half-way, stored just below it
    [InlineData(-1.005, -1.01)] // half-way rounds away from zero
    public void PriceNormalize_Rounds(double price, double expected) => Assert.Equal(expected, SMTMath.PriceNormalize(price, 2));

    [Fact]
    public void Conversions()
    {
        Assert.Equal(0.01, SMTMath.DecPow(-2));
        // The half-way price -1.23455 at 4 digits rounds away from zero, to -12346.
        Assert.Equal(-12346L, SMTMath.PriceToInt(-1.23455, 4));
        // Volumes scale by 10000, and a negative volume becomes 0.
        Assert.Equal(15000UL, SMTMath.VolumeToInt(1.5));
        Assert.Equal(0UL, SMTMath.VolumeToInt(-1.5));
        Assert.Equal(1.5, SMTMath.VolumeToDouble(15000));
        // The two values count as equal because they agree at 2 digits.
        Assert.True(SMTMath.MoneyEqual(1.004, 1.0041, 2));
    }

    [Fact]
    public void Dispose_ReleasesNativeObjectOnce()
    {
        Obj* native = Object();
        var account = new CIMTAccount((IMTAccount*)native);
        account.Dispose();
        // The second Dispose must not reach native Release again.
        account.Dispose();
        Assert.Equal(1, native->Released);
        Assert.True(account.GetNative() == null);
    }

    [Fact]
    public void Array_CallsReachNativeArray()
    {
        Obj* native = Array(), a = Object(), b = Object();
        var array = new CIMTAccountArray((IMTAccountArray*)native);
        Assert.Equal(MTRetCode.MT_RET_OK, array.Add(new CIMTAccount((IMTAccount*)a)));
        array.Add(new CIMTAccount((IMTAccount*)b));
        Assert.Equal(2u, array.Total());
        Assert.True(array.Next(1).GetNative() == b);
        // Index 2 equals Total, so Next gives null rather than a wrapper.
        Assert.Null(array.Next(2));
        // Detaching index 0 shifts b down, leaving it as the only element.
        Assert.True(array.Detach(0).GetNative() == a);
        Assert.Equal([(nint)b], array.ToArray().Select(x => (nint)x.GetNative()));
        array.Dispose();
        // Only the array's own Release is counted here.
        Assert.Equal(1, native->Released);
    }

    private class GroupSink : CIMTConGroupSink
    {
        public void* Added;
        public int Synced;
        public override void OnGroupAdd(CIMTConGroup config) => Added = config.GetNative();
        public override void OnGroupSync() => Synced++;
    }

    private class AccountSink : CIMTAccountSink
    {
        public void* Account, Group;
        public override void OnAccountStopOutEnter(CIMTAccount account, CIMTConGroup group)
        {
            Account = account.GetNative();
            Group = group.GetNative();
        }
    }

    private class BookSink : CIMTBookSink
    {
        public MTBook Book;
        public override void OnBook(MTBook book) => Book = book;
    }

    /// <summary>
    /// This reads a slot of the vtable whose pointer is the object's first field, the way native
    /// code calling the sink would.
    /// </summary>
    private static void* Slot(void* self, int slot) => (*(void***)self)[slot];

    [Fact]
    public void Sink_BlockCallsOnMethods()
    {
        var group = new GroupSink();
        Assert.Equal(MTRetCode.MT_RET_OK, group.RegisterSink());
        void* self = group.GetNative();
        // Slots 0 and 4 of the group sink's vtable reach OnGroupAdd and OnGroupSync. The raw
        // record pointer must come back as the wrapper's native pointer.
        Obj* record = Object();
        ((delegate* unmanaged<void*, void*, void>)Slot(self, 0))(self, record);
        ((delegate* unmanaged<void*, void>)Slot(self, 4))(self);
        Assert.True(group.Added == record);
        Assert.Equal(1, group.Synced);
        group.Dispose();
        Assert.True(group.GetNative() == null);

        var account = new AccountSink();
        account.RegisterSink();
        self = account.GetNative();
        // Slot 2 of the account sink carries OnAccountStopOutEnter, with the account first and
        // then the group.
        Obj* g = Object();
        ((delegate* unmanaged<void*, void*, void*, void>)Slot(self, 2))(self, record, g);
        Assert.True(account.Account == record && account.Group == g);
        account.Dispose();

        var book = new BookSink();
        book.RegisterSink();
        self = book.GetNative();
        // The book is passed by pointer, and the sink keeps a copy whose time and symbol ('D' at
        // index 5 of "EURUSD") must match.
        MTBook native = new() { datetime_msc = 42 };
        "EURUSD".CopyTo(new Span<char>(native.symbol, 32));
        ((delegate* unmanaged<void*, MTBook*, void>)Slot(self, 0))(self, &native);
        Assert.Equal(42, book.Book.datetime_msc);
        Assert.Equal('D', book.Book.symbol[5]);
        book.Dispose();
    }

    [Fact]
    public void ByteStream_AddStrLenRead()
    {
        var stream = new CIMTByteStream((IMTByteStream*)Stream());
        Assert.Equal(MTRetCode.MT_RET_OK, stream.AddStr("<St>é</St>"));
        // Ten UTF-16 code units, with 'é' as one of them, make 20 bytes.
        Assert.Equal(20u, stream.Len());
        Assert.Equal("<St>é</St>", Encoding.Unicode.GetString(stream.Read(stream.Len(), out MTRetCode code)));
        Assert.Equal(MTRetCode.MT_RET_OK, code);
        // The whole stream has been read, so even one more byte fails with ERR_DATA and a null
        // result.
        Assert.Null(stream.Read(1, out code));
        Assert.Equal(MTRetCode.MT_RET_ERR_DATA, code);
    }

    // The range bounds and "all" values that checks against a group or an automation parameter use.
    [Fact]
    public void EnumBounds_CoverTheirMembers()
    {
        Assert.InRange(CIMTConGroup.EnAuthMode.AUTH_RSA_CUSTOM, CIMTConGroup.EnAuthMode.AUTH_FIRST, CIMTConGroup.EnAuthMode.AUTH_LAST);
        var all = CIMTConGroup.EnReportsFlags.REPORTSFLAGS_EMAIL | CIMTConGroup.EnReportsFlags.REPORTSFLAGS_SUPPORT | CIMTConGroup.EnReportsFlags.REPORTSFLAGS_STATEMENTS;
        Assert.Equal(all, CIMTConGroup.EnReportsFlags.REPORTSFLAGS_ALL);
        // The enable range ends before the disable-trade range begins.
        Assert.True(CIMTConAutoParam.EnParams.PARAM_ACTION_ACCOUNT_ENABLE_LAST < CIMTConAutoParam.EnParams.PARAM_ACTION_ACCOUNT_DISABLE_TRADE_FIRST);
    }
}
