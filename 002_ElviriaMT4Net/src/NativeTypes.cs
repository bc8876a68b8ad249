/*
 * Declares the value types that the wrappers' native pointers refer to. Each type names only the
 * fields the code reads at fixed offsets, and some set an explicit total size through StructLayout
 * Size so that pointer steps and allocations match the native records. Wrappers cast raw pointers
 * to these types and read a leading field, such as a null-terminated name at offset 0, or a
 * counted range between a vector's first and last pointers. Several eight-byte structs keep a
 * GCHandle value as nint, and module-load support types tie cleanup to process exit.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The native types the wrappers point to. The layouts are the project's own: only the fields, offsets
// and sizes the code and the manager library stand-in (stubs/mtmanapi) rely on.

namespace MT4
{
    /// <summary>
    /// Size 228 pads each trade record so that pointer arithmetic such as first + index advances
    /// 228 bytes per record even though only order at offset 0 is named; index 2, for example,
    /// lands 456 bytes past first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 228)] public struct TradeRecord { public int order; }
    /// <summary>
    /// Padded the same way to 1120 bytes, so subtracting two UserRecord pointers counts records
    /// rather than bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1120)] public struct UserRecord { public int login; }

    // Shared with stubs/mtmanapi/mtmanapi.c: ConGroupSec 16, ConGroupMargin 40, ConGroup 800, MarginLevel 64 bytes.
    public struct ConGroupSec { public int show, trade, execution, reserved; }
    /// <summary>
    /// The 12-byte symbol plus the int reach offset 16, where the three doubles start on an 8-byte
    /// boundary and add 24 bytes, giving the 40 bytes listed above.
    /// </summary>
    public unsafe struct ConGroupMargin { public fixed sbyte symbol[12]; public int reserved; public double swap_long, swap_short, margin_divider; }
    /// <summary>
    /// InlineArray stores eight ConGroupSec values in place, 8 × 16 = 128 bytes, with no separate
    /// allocation.
    /// </summary>
    [InlineArray(8)] public struct ConGroupSecs { private ConGroupSec e; }
    /// <summary>
    /// Sixteen inline margins of 40 bytes each take 640 bytes inside the group.
    /// </summary>
    [InlineArray(16)] public struct ConGroupMargins { private ConGroupMargin e; }
    /// <summary>
    /// Offsets: group 16 plus three ints reaches 28, secgroups brings it to 156, secmargins_total
    /// to 160 (already 8-aligned), and secmargins adds 640, for the 800 bytes listed above.
    /// </summary>
    public unsafe struct ConGroup
    {
        public fixed sbyte group[16]; public int enable, leverage, secgroups_total; public ConGroupSecs secgroups;
        public int secmargins_total; public ConGroupMargins secmargins;
    }
    /// <summary>
    /// login 4 + group 16 + leverage 4 = 24 bytes, then five doubles add 40, for 64 in total.
    /// </summary>
    public unsafe struct MarginLevel { public int login; public fixed sbyte group[16]; public int leverage; public double balance, equity, margin, margin_free, margin_level; }

    // Records the wrappers read only at +0 (a C string or a number).
    public unsafe struct TickInfo { public fixed sbyte symbol[12]; }
    /// <summary>
    /// new string(sbyte*) reads until the first zero byte, so these names are only bounded by a
    /// terminator and not by the fixed buffer length.
    /// </summary>
    public unsafe struct ConSymbolGroup { public fixed sbyte name[16]; }
    public unsafe struct PluginInfo { public fixed sbyte name[128]; }
    public unsafe struct PluginCfg { public fixed sbyte name[32]; }
    public unsafe struct ConPlugin { public fixed sbyte file[256]; }
    /// <summary>
    /// The plugin field sits at offset 0, so taking its address gives the same address as the
    /// parameter record itself.
    /// </summary>
    public struct ConPluginParam { public ConPlugin plugin; }
    public struct GroupCommandInfo { public int len; }
    public unsafe struct ChartInfo { public fixed sbyte symbol[12]; }
    public unsafe struct ConCommon { public fixed sbyte owner[128]; }
    public unsafe struct ExposureValue { public fixed sbyte currency[4]; }
    public unsafe struct SymbolInfo { public fixed sbyte symbol[12]; }
    public unsafe struct ConSymbol { public fixed sbyte symbol[12]; }
    public unsafe struct SymbolSummary { public fixed sbyte symbol[12]; }
    public struct RateInfo { public int ctm; }
    public struct ServerLog { public int code; }
    public struct RequestInfo { public int id; }
    public struct DailyReport { public int login; }
    public struct BalanceDiff { public int login; }
    public struct OnlineRecord { public int counter; }
    public struct NewsTopic { public uint key; }
    public struct NewsTopicNew { public uint key; }
    public struct TradeTransInfo { public byte type; }

    /// <summary>The manager interface the library hands out: a vtable pointer first (slot order in Module1.Interop.cs, "Manager library").</summary>
    public unsafe struct CManagerInterface { public void** lpVtbl; }

    /// <summary>The loaded manager library: +0 is the library handle (zeroed before loading), then its factory export.</summary>
    public unsafe struct CManagerFactory { public nint library; public delegate* unmanaged[Cdecl]<int, CManagerInterface*> create; }
}

namespace std
{
    // Stateless allocators and traits: only passed through as pointers.
    public struct CharAllocator { } public struct CharWrapAllocator { } public struct WideCharAllocator { } public struct WideCharWrapAllocator { }
    public struct UserAllocator { } public struct UserAllocatorWrap { } public struct TradeAllocator { } public struct TradeAllocatorWrap { }
    public struct UserPtrAllocator { } public struct UserPtrAllocatorWrap { } public struct TradePtrAllocator { } public struct TradePtrAllocatorWrap { }
    public struct ProxyAllocator { } public struct ProxyAllocatorWrap { } public struct TraitsBlock { } public struct Block { } public struct TagBase { }

    // Iterator tags stay field-less (Module1 returns them uninitialised).
    public struct _Nonscalar_ptr_iterator_tag { } public struct _Scalar_ptr_iterator_tag { } public struct random_access_iterator_tag { }

    /// <summary>A string with a small buffer: while res is below 16 the text sits in buf, otherwise buf holds the heap pointer.</summary>
    public unsafe struct NarrowString { public fixed sbyte buf[16]; public ulong size, res; }
    /// <summary>Wide counterpart of NarrowString: up to 7 chars in buf.</summary>
    public unsafe struct WideString { public fixed char buf[8]; public ulong size, res; }

    public unsafe struct _Container_base0 { } public unsafe struct _Iterator_base0 { }
    public unsafe struct _Container_base12 { public void* proxy; }
    public unsafe struct _Container_proxy { public void* container, first_iterator; }
    public unsafe struct _Iterator_base12 { public void* proxy, next; }
    public unsafe struct Sentinel { public void* proxy; } public unsafe struct LockGuard { public void* proxy; }
    public unsafe struct SequenceIterator { public void* proxy; } public unsafe struct SequenceNode { public void* proxy; }

    /// <summary>
    /// Three pointers: first record, one past the last used record, and end of capacity; the record
    /// count is last - first, so five records means last equals first + 5.
    /// </summary>
    public unsafe struct UserVector { public MT4.UserRecord* first, last, end; }
    public unsafe struct TradeVector { public MT4.TradeRecord* first, last, end; }
    public unsafe struct UserVectorPtr { public UserVector* ptr; } public unsafe struct UserVectorPtrPair { public UserVector* ptr; } public unsafe struct UserVectorDeleter { public UserVector* ptr; }
    /// <summary>
    /// Each of the three wraps a single vector pointer, so the address of a TradeVector* field can
    /// be reinterpreted as any of them, as TradeRecordArray does when it hands its field to
    /// DisposeTradeVectorPtr.
    /// </summary>
    public unsafe struct TradeVectorPtr { public TradeVector* ptr; } public unsafe struct TradeVectorPtrPair { public TradeVector* ptr; } public unsafe struct TradeVectorDeleter { public TradeVector* ptr; }
    public unsafe struct UserDequeIteratorBase { public void* parent; public MT4.UserRecord* current; } public struct UserDequeIterator { public UserDequeIteratorBase iteratorBase; }
    /// <summary>
    /// parent and then current; MoveNext stores the owning array in parent and sets current to
    /// first + index.
    /// </summary>
    public unsafe struct TradeDequeIteratorBase { public void* parent; public MT4.TradeRecord* current; } public struct TradeDequeIterator { public TradeDequeIteratorBase iteratorBase; }
    public unsafe struct SymbolInfoPtr { public MT4.SymbolInfo* ptr; } public unsafe struct SymbolInfoPtrPair { public MT4.SymbolInfo* ptr; } public unsafe struct SymbolInfoDeleter { public MT4.SymbolInfo* ptr; }
    public unsafe struct IntArrayPtr { public int* ptr; } public unsafe struct IntArrayPtrPair { public int* ptr; } public unsafe struct IntArrayDeleter { public int* ptr; }
    public unsafe struct TradeRecordPtr { public MT4.TradeRecord* ptr; } public unsafe struct TradeRecordPtrPair { public MT4.TradeRecord* ptr; } public unsafe struct TradeRecordDeleter { public MT4.TradeRecord* ptr; }

    // Random-access cursors over record blocks, passed by value.
    public unsafe struct CountedHandle { public MT4.UserRecord* ptr; } public unsafe struct StreamHandle { public MT4.UserRecord* ptr; }
    public unsafe struct BufferHandle { public MT4.TradeRecord* ptr; } public unsafe struct WeakHandle { public MT4.TradeRecord* ptr; }
    public unsafe struct SlotPair { public char* ptr; } public unsafe struct ReverseCursor { public char* ptr; }

    public unsafe struct exception { public void* vtbl, data; } public struct runtime_error { public exception e; } public struct _System_error { public exception e; }
    public struct system_error { public exception e; } public struct ios_base { public struct failure { public exception e; } }
    public unsafe struct exception_ptr { public void* data, counter; } public struct error_category { }
    public unsafe struct error_code { public int value; public error_category* category; } public unsafe struct error_condition { public int value; public error_category* category; }
    public struct locale { public struct id { public ulong value; } }
}

namespace msclr
{
    /// <summary>8-byte GCHandle slot (IPumpingHandler).</summary>
    public struct ReferenceHandle { public nint handle; }
    /// <summary>8-byte GCHandle slot (PumpingDelegates).</summary>
    public struct ReferenceCounter { public nint handle; }
}

namespace msclr.interop.details
{
    public unsafe struct MarshalHandle { public void* buffer; }
}

namespace CharBuffers
{
    /// <summary>
    /// sbyte has 1-byte alignment, so each buffer type is exactly its named byte count with no
    /// padding.
    /// </summary>
    public unsafe struct Chars4 { public fixed sbyte c[4]; } public unsafe struct Chars12 { public fixed sbyte c[12]; } public unsafe struct Chars16 { public fixed sbyte c[16]; }
    public unsafe struct Chars24 { public fixed sbyte c[24]; } public unsafe struct Chars32 { public fixed sbyte c[32]; } public unsafe struct Chars48 { public fixed sbyte c[48]; }
    public unsafe struct Chars64 { public fixed sbyte c[64]; } public unsafe struct Chars96 { public fixed sbyte c[96]; } public unsafe struct Chars128 { public fixed sbyte c[128]; }
    public unsafe struct Chars256 { public fixed sbyte c[256]; } public unsafe struct Chars512 { public fixed sbyte c[512]; }
}

namespace ModuleSupport
{
    /// <summary>8-byte GCHandle slot holding the module-load error text.</summary>
    public struct LanguageSupport { public nint handle; }
    public static class Progress { public enum State { NotStarted, Started, Finished } }
    public class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, Exception inner) : base(message, inner) { }
    }
    /// <summary>
    /// Keeps two causes: the inner exception through the base constructor and a separate nested one
    /// in NestedException, so a failure raised while handling a load failure loses neither.
    /// </summary>
    public class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public Exception NestedException { get; }
        public ModuleLoadExceptionHandlerException(string message, Exception inner, Exception nested) : base(message, inner) { NestedException = nested; }
    }
    public sealed class ThisModule { }
    public sealed class ModuleUninitializer
    {
        /// <summary>
        /// A single instance is created during type initialization and shared through this field.
        /// </summary>
        public static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
        /// <summary>Runs the handler when the process exits (the only unload a .NET process has).</summary>
        public void AddHandler(EventHandler handler) { AppDomain.CurrentDomain.ProcessExit += handler; }
    }
}

namespace Elviria.MT4Net
{
    /// <summary>The glue's manager object: holds the manager interface the library created.</summary>
    public unsafe struct CManager { public MT4.CManagerInterface* api; }
    /// <summary>8-byte GCHandle slot (IPumpingHandler).</summary>
    public struct PumpingHandler { public nint handle; }
    /// <summary>8-byte GCHandle slot (PumpingDelegates).</summary>
    public struct PumpingDelegateHander { public nint handle; }
}

// Pointer-only types of the extern signatures.
public struct _iobuf { } public struct tm { } public struct HINSTANCE__ { } public struct __timeb64 { } public struct _s__ThrowInfo { } public struct _EXCEPTION_POINTERS { }
/// <summary>Filled by WSAStartup (408 bytes on 64-bit Windows).</summary>
[StructLayout(LayoutKind.Sequential, Size = 408)] public struct WSAData { public ushort version; }

/// <summary>
/// Size 152 fixes the logger's total size; only info at offset 0 is named and the remaining bytes
/// stay unnamed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 152)]
public struct CLogger
{
    public CLoggerInfo info;
    /// <summary>
    /// NarrowString takes 32 bytes here: a 16-byte buffer followed by two 8-byte counters.
    /// </summary>
    public struct CLoggerInfo { public std.NarrowString name; }
}

/// <summary>
/// Each holds one nint, which is 8 bytes in a 64-bit process, matching the GCHandle slots above.
/// </summary>
public struct PumpingHandlerRef { public nint handle; } public struct PumpingDelegatesRef { public nint handle; } public struct ErrorMessageRef { public nint handle; }
public struct Param { public int value; }
/// <summary>A native vector of user records (UserRecordArray owns it).</summary>
public struct UserRecordNativeArray { public std.UserVector items; }
/// <summary>
/// items is the only field and sits at offset 0, so a TradeRecordNativeArray* addresses its vector
/// directly, and RecordCount reads items.last - items.first through it.
/// </summary>
public struct TradeRecordNativeArray { public std.TradeVector items; }
public struct UserRecordNativeIterator { public std.UserDequeIterator it; }
/// <summary>
/// On 64-bit this is two pointers, 16 bytes; TradeRecordEnumerator allocates sizeof this type on
/// the first successful MoveNext and passes &amp;m_it-&gt;it when reading the current record.
/// </summary>
public struct TradeRecordNativeIterator { public std.TradeDequeIterator it; }
