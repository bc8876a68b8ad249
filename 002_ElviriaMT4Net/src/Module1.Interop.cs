using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elviria.MT4Net;

internal partial class Module1
{
    #region C runtime and records

    /// <summary>
    /// The externs name the Windows C runtime ("ucrtbase"); on other systems that is libc. Registered
    /// when the assembly loads, before any extern is bound.
    /// </summary>
    [ModuleInitializer]
    internal static void RegisterCRuntimeResolver()
    {
        NativeLibrary.SetDllImportResolver(typeof(Module1).Assembly, ResolveCRuntime);
    }

    internal static IntPtr ResolveCRuntime(string name, Assembly assembly, DllImportSearchPath? path)
    {
        return name == "ucrtbase" && !OperatingSystem.IsWindows() ? NativeLibrary.Load("libc.so.6") : IntPtr.Zero;
    }

    /// <summary>
    /// Copies record index of a block into memory of its own (freed with delete), for an element
    /// wrapper to own. Indexes outside the block throw.
    /// </summary>
    internal unsafe static T* CopyRecord<T>(T* block, int index, int count) where T : unmanaged
    {
        if ((uint)index >= (uint)count)
        {
            throw new IndexOutOfRangeException();
        }
        T* record = (T*) @new((ulong) sizeof(T));
        *record = block[index];
        return record;
    }

    /// <summary>
    /// Copies count records into a block from AllocateMemory (freed with FreeMemory); null when
    /// there is nothing to copy.
    /// </summary>
    internal unsafe static T* CopyBlock<T>(T* block, int count) where T : unmanaged
    {
        if (block == null || count <= 0)
        {
            return null;
        }
        ulong bytes = (ulong) count * (ulong) sizeof(T);
        T* copy = (T*) AllocateMemory(bytes);
        memmove(copy, block, bytes);
        return copy;
    }

    /// <summary>
    /// Inverse of ToUnixSeconds: seconds since 1970-01-01, Kind unspecified.
    /// </summary>
    internal static DateTime FromUnixSeconds(int seconds)
    {
        return new DateTime(1970, 1, 1).AddSeconds(seconds);
    }

    #endregion

    #region Strings (small buffer of 15 narrow / 7 wide chars, else a heap buffer)

    internal unsafe static sbyte* GetStringData(std.NarrowString* a)
    {
        return a->res >= 16uL ? *(sbyte**) a->buf : a->buf;
    }

    internal unsafe static char* GetWideStringData(std.WideString* a)
    {
        return a->res >= 8uL ? *(char**) a->buf : a->buf;
    }

    /// <summary>
    /// Frees a heap buffer (keeping its first newsize chars in the small buffer) and leaves the
    /// string with newsize chars and the small capacity.
    /// </summary>
    internal unsafe static void TidyStringBuffer(std.NarrowString* a, bool built, ulong newsize)
    {
        if (built && a->res >= 16uL)
        {
            sbyte* ptr = *(sbyte**) a->buf;
            CopyCharRange(a->buf, ptr, newsize);
            DeallocateCharAllocatorBuffer(null, ptr, a->res + 1uL);
        }
        a->res = 15uL;
        a->size = newsize;
        a->buf[newsize] = 0;
    }

    internal unsafe static void TidyWideString(std.WideString* a, bool built, ulong newsize)
    {
        if (built && a->res >= 8uL)
        {
            char* ptr = *(char**) a->buf;
            CopyWideCharRange(a->buf, ptr, newsize);
            DeallocateWideCharAllocatorChars(null, ptr, a->res + 1uL);
        }
        a->res = 7uL;
        a->size = newsize;
        a->buf[newsize] = '\0';
    }

    /// <summary>
    /// Assigns count chars of _Right from off (clipped at its end) to a.
    /// </summary>
    internal unsafe static std.NarrowString* CopyStringBuffer(std.NarrowString* a, std.NarrowString* _Right, ulong off, ulong count)
    {
        if (off > _Right->size)
        {
            throw new ArgumentOutOfRangeException(nameof(off));
        }
        ulong n = Math.Min(count, _Right->size - off);
        if (n > a->res)
        {
            sbyte* grown = AllocateCharAllocatorBuffer(null, n + 1uL);
            CopyCharRange(grown, GetStringData(_Right) + off, n);
            TidyStringBuffer(a, true, 0uL);
            *(sbyte**) a->buf = grown;
            a->res = n;
        }
        else
        {
            CopyCharRange(GetStringData(a), GetStringData(_Right) + off, n);
        }
        a->size = n;
        GetStringData(a)[n] = 0;
        return a;
    }

    /// <summary>
    /// Replaces n0 chars of a at off with count chars of _Right from roff (both clipped).
    /// </summary>
    internal unsafe static std.WideString* CopyWideStringRange(std.WideString* a, ulong off, ulong n0, std.WideString* _Right, ulong roff, ulong count)
    {
        if (off > a->size || roff > _Right->size)
        {
            throw new ArgumentOutOfRangeException(nameof(off));
        }
        n0 = Math.Min(n0, a->size - off);
        count = Math.Min(count, _Right->size - roff);
        ulong size = a->size - n0 + count;
        // Built in a new buffer first, so a and _Right may be the same string.
        char* text = AllocateWideCharAllocatorChars(null, size + 1uL);
        CopyWideCharRange(text, GetWideStringData(a), off);
        CopyWideCharRange(text + off, GetWideStringData(_Right) + roff, count);
        CopyWideCharRange(text + off + count, GetWideStringData(a) + off + n0, a->size - off - n0);
        TidyWideString(a, true, 0uL);
        if (size < 8uL)
        {
            CopyWideCharRange(a->buf, text, size);
            DeallocateWideCharAllocatorChars(null, text, size + 1uL);
        }
        else
        {
            *(char**) a->buf = text;
            a->res = size;
        }
        a->size = size;
        GetWideStringData(a)[size] = '\0';
        return a;
    }

    #endregion

    #region Record vectors and cursors

    internal unsafe static std.StreamHandle* CopyStreamHandleRange(std.StreamHandle* a, std.CountedHandle _First, std.CountedHandle _Last, std.StreamHandle _Dest, std._Nonscalar_ptr_iterator_tag A_4)
    {
        for (; _First.ptr != _Last.ptr; _First.ptr++, _Dest.ptr++)
        {
            *_Dest.ptr = *_First.ptr;
        }
        *a = _Dest;
        return a;
    }

    internal unsafe static std.WeakHandle* CopyWeakHandleRange(std.WeakHandle* a, std.BufferHandle _First, std.BufferHandle _Last, std.WeakHandle _Dest, std._Nonscalar_ptr_iterator_tag A_4)
    {
        for (; _First.ptr != _Last.ptr; _First.ptr++, _Dest.ptr++)
        {
            *_Dest.ptr = *_First.ptr;
        }
        *a = _Dest;
        return a;
    }

    internal unsafe static void RotateUserRecords(std.StreamHandle _First, std.StreamHandle _Mid, std.StreamHandle _Last, long* A_3, MT4.UserRecord* A_4)
    {
        RotateRecords((byte*) _First.ptr, (byte*) _Mid.ptr, (byte*) _Last.ptr, sizeof(MT4.UserRecord));
    }

    internal unsafe static void RotateTradeRecords(std.WeakHandle _First, std.WeakHandle _Mid, std.WeakHandle _Last, long* A_3, MT4.TradeRecord* A_4)
    {
        RotateRecords((byte*) _First.ptr, (byte*) _Mid.ptr, (byte*) _Last.ptr, sizeof(MT4.TradeRecord));
    }

    /// <summary>
    /// Rotates the records of [first, last) so that mid comes first (three reversals).
    /// </summary>
    internal unsafe static void RotateRecords(byte* first, byte* mid, byte* last, int size)
    {
        ReverseRecords(first, mid, size);
        ReverseRecords(mid, last, size);
        ReverseRecords(first, last, size);
    }

    internal unsafe static void ReverseRecords(byte* first, byte* last, int size)
    {
        for (last -= size; first < last; first += size, last -= size)
        {
            for (int i = 0; i < size; i++)
            {
                byte t = first[i];
                first[i] = last[i];
                last[i] = t;
            }
        }
    }

    /// <summary>
    /// Frees the vector's records and leaves it empty.
    /// </summary>
    internal unsafe static void ReleaseUserVector(std.UserVector* a)
    {
        if (a->first != null)
        {
            DeallocateUserAllocatorUsers(null, a->first, (ulong) (a->end - a->first));
        }
        a->first = a->last = a->end = null;
    }

    internal unsafe static void ReleaseTradeVector(std.TradeVector* a)
    {
        if (a->first != null)
        {
            DeallocateTradeAllocatorTrades(null, a->first, (ulong) (a->end - a->first));
        }
        a->first = a->last = a->end = null;
    }

    /// <summary>
    /// Destroys the vector at the given address and frees it.
    /// </summary>
    internal unsafe static void DeleteUserVector(std.UserVectorDeleter* a, ulong vector)
    {
        DestroyUserVector((std.UserVector*) vector);
        delete((void*) vector);
    }

    internal unsafe static void DeleteTradeVector(std.TradeVectorDeleter* a, ulong vector)
    {
        DestroyTradeVector((std.TradeVector*) vector);
        delete((void*) vector);
    }

    internal unsafe static MT4.UserRecord* GetUserRecordFromUserDequeIteratorBase(std.UserDequeIteratorBase* a)
    {
        return a->current;
    }

    internal unsafe static MT4.TradeRecord* GetTradeRecordFromTradeDequeIteratorBase(std.TradeDequeIteratorBase* a)
    {
        return a->current;
    }

    internal unsafe static MT4.UserRecord* GetUserRecordFromCountedHandle(std.CountedHandle* a)
    {
        return a->ptr;
    }

    internal unsafe static MT4.TradeRecord* GetTradeRecordFromBufferHandle(std.BufferHandle* a)
    {
        return a->ptr;
    }

    #endregion

    #region Manager library (stubs/mtmanapi/mtmanapi.c stands in for it, with these exports and slots)

    /// <summary>
    /// The manager interface version this glue calls.
    /// </summary>
    internal const int ManagerInterfaceVersion = 1;

    /// <summary>
    /// Loads the manager library by name (beside the assemblies, or on the system's search path)
    /// and keeps its factory export when the library's interface version is this glue's. On
    /// failure the factory stays empty. On Windows it also starts Winsock, which
    /// CleanupManagerFactory ends.
    /// </summary>
    internal unsafe static void LoadManagerFactory(MT4.CManagerFactory* a, sbyte* lib_path)
    {
        a->create = null;
        if (OperatingSystem.IsWindows())
        {
            WSAData data;
            WSAStartup(0x0202, &data);
        }
        if (!NativeLibrary.TryLoad(new string(lib_path), typeof(Module1).Assembly, null, out IntPtr library))
        {
            return;
        }
        a->library = library;
        if (NativeLibrary.TryGetExport(library, "mtman_version", out IntPtr version)
            && ((delegate* unmanaged[Cdecl]<int>) version)() == ManagerInterfaceVersion
            && NativeLibrary.TryGetExport(library, "mtman_create", out IntPtr create))
        {
            a->create = (delegate* unmanaged[Cdecl]<int, MT4.CManagerInterface*>) create;
        }
    }

    /// <summary>
    /// A new manager over a manager interface from the factory; null when the factory has none.
    /// Freed with DeleteManagerWithFlags(manager, 1).
    /// </summary>
    internal unsafe static CManager* CreateManager(MT4.CManagerFactory* a)
    {
        MT4.CManagerInterface* api = a->create == null ? null : a->create(ManagerInterfaceVersion);
        if (api == null)
        {
            return null;
        }
        CManager* manager = (CManager*) @new((ulong) sizeof(CManager));
        manager->api = api;
        return manager;
    }

    /// <summary>
    /// Releases the manager interface (which disconnects it); a second call does nothing.
    /// </summary>
    internal unsafe static void DisposeManager(CManager* a)
    {
        if (a->api != null)
        {
            ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, int>) a->api->lpVtbl[0])(a->api);
            a->api = null;
        }
    }

    internal unsafe static int ManagerConnect(CManager* a, sbyte* server)
    {
        return ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, sbyte*, int>) a->api->lpVtbl[1])(a->api, server);
    }

    internal unsafe static int ManagerDisconnect(CManager* a)
    {
        return ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, int>) a->api->lpVtbl[2])(a->api);
    }

    internal unsafe static int ManagerLogin(CManager* a, int login, sbyte* password)
    {
        return ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, int, sbyte*, int>) a->api->lpVtbl[3])(a->api, login, password);
    }

    internal unsafe static sbyte* ManagerErrorDescription(CManager* a, int code)
    {
        return ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, int, sbyte*>) a->api->lpVtbl[4])(a->api, code);
    }

    internal unsafe static MT4.ConGroup* ManagerCfgRequestGroup(CManager* a, int* total)
    {
        return ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, int*, MT4.ConGroup*>) a->api->lpVtbl[5])(a->api, total);
    }

    internal unsafe static MT4.MarginLevel* ManagerMarginLevelRequestGroup(CManager* a, sbyte* group, int* total)
    {
        return ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, sbyte*, int*, MT4.MarginLevel*>) a->api->lpVtbl[6])(a->api, group, total);
    }

    internal unsafe static int ManagerExternalCommand(CManager* a, sbyte* data_in, int size_in, sbyte** data_out, int* size_out)
    {
        return ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, sbyte*, int, sbyte**, int*, int>) a->api->lpVtbl[7])(a->api, data_in, size_in, data_out, size_out);
    }

    internal unsafe static void ManagerMemFree(CManager* a, void* ptr)
    {
        ((delegate* unmanaged[Cdecl]<MT4.CManagerInterface*, void*, void>) a->api->lpVtbl[8])(a->api, ptr);
    }

    /// <summary>
    /// Copies a block of count records the manager returned into memory freed with FreeMemory, and
    /// gives the manager's block back to it.
    /// </summary>
    internal unsafe static T* TakeManagerBlock<T>(CManager* a, T* block, int count) where T : unmanaged
    {
        if (block == null)
        {
            return null;
        }
        T* copy = CopyBlock(block, count);
        ManagerMemFree(a, block);
        return copy;
    }

    /// <summary>
    /// Puts the text, UTF-8 and NUL-terminated, into the handle's buffer (free it with
    /// FreeHandleBuffer).
    /// </summary>
    internal unsafe static sbyte* MarshalString(msclr.interop.details.MarshalHandle* a, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        AllocateHandleBuffer(a, (ulong) bytes.Length + 1uL);
        sbyte* buffer = GetHandleBuffer(a);
        Marshal.Copy(bytes, 0, (IntPtr) buffer, bytes.Length);
        buffer[bytes.Length] = 0;
        return buffer;
    }

    /// <summary>
    /// The trade server the console checker connects to: the setting ELVIRIA_MT4_SERVER
    /// ("host:port"), by default 127.0.0.1:443.
    /// </summary>
    internal static string CheckerServer()
    {
        return Environment.GetEnvironmentVariable("ELVIRIA_MT4_SERVER") ?? "127.0.0.1:443";
    }

    #endregion

    #region Logger and handle slots

    internal unsafe static CLogger* LoggerInstance;

    /// <summary>
    /// Builds the logger in place: zeroed, with an empty info string.
    /// </summary>
    internal unsafe static CLogger* ConstructLogger(CLogger* a)
    {
        NativeMemory.Clear(a, (nuint) sizeof(CLogger));
        TidyStringBuffer(&a->info.name, false, 0uL);
        return a;
    }

    /// <summary>
    /// Frees the GCHandle in the slot and zeroes it, as FreeHandleRef does.
    /// </summary>
    internal unsafe static void DisposeReferenceHandle(msclr.ReferenceHandle* a)
    {
        FreeHandleRef((PumpingHandlerRef*) a);
    }

    #endregion

    #region Module start and stop

    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

    internal static __enative_startup_state __native_startup_state;

    internal static int ModuleRefCount;

    internal static bool AppDomainExitPending, NativeExitPending, CrtStarted, UnloadPendingFlag;

    internal unsafe static delegate*<void>* OnExitBegin, OnExitEnd;

    internal static ulong ExitListSize;

    internal unsafe static object GetLockObject()
    {
        return ValueHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(ValueHandle)).Target;
    }

    internal unsafe static void StoreLockObject(object value)
    {
        ValueHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal unsafe static void ReleaseLockObject()
    {
        if (ValueHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(ValueHandle)).Free();
            ValueHandle = null;
        }
    }

    internal unsafe static void RunProcessExit()
    {
        RunExitCleanup(null);
    }

    internal unsafe static void _exit_callback()
    {
        RunExitList(ref OnExitBegin, ref OnExitEnd, ref ExitListSize);
    }

    internal unsafe static void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }

    /// <summary>
    /// Calls the registered exit functions, last first, then frees the list set up by
    /// _initatexit_m / _initatexit_app_domain (its pointers are stored encoded).
    /// </summary>
    internal unsafe static void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end, ref ulong size)
    {
        if (size == 0uL)
        {
            return;
        }
        delegate*<void>* first = (delegate*<void>*) DecodePointer(begin);
        delegate*<void>* last = (delegate*<void>*) DecodePointer(end);
        while (--last >= first)
        {
            (*last)();
        }
        Marshal.FreeHGlobal(new IntPtr(first));
        begin = end = null;
        size = 0uL;
    }

    internal static bool IsNativeInitialized()
    {
        return IsInitialized;
    }

    internal static bool IsDefaultDomain()
    {
        return AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    /// <summary>
    /// The module's start: the default-domain stage, then the unload registration, whose handler
    /// then runs the exit work.
    /// </summary>
    internal unsafe static void InitializeModule(ModuleSupport.LanguageSupport* a)
    {
        ModuleInitState = ModuleSupport.Progress.State.Started;
        if (IsDefaultDomain())
        {
            FailAppDomainInit(a);
        }
        FailUnloadRegistration(a);
        UnloadRequested = 1;
        IsInitialized = true;
        ModuleInitState = ModuleSupport.Progress.State.Finished;
    }

    internal static void InitializeDefaultDomain()
    {
        if (__native_startup_state == __enative_startup_state.__uninitialized)
        {
            __native_startup_state = __enative_startup_state.__initialized;
            CrtStarted = true;
        }
    }

    #endregion
}
