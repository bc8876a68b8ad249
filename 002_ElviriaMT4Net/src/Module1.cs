using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Elviria.MT4Net;

internal partial class Module1
{
    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State ModuleInitState;

    [FixedAddressValueType]
    internal static bool IsInitialized;

    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State InitStateB;

    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State InitStateC;

    [FixedAddressValueType]
    internal static int ExitSignaled;

    [FixedAddressValueType]
    internal static int UnloadRequested;

    [FixedAddressValueType]
    internal static ModuleSupport.Progress.State InitStateD;

    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    [FixedAddressValueType]
    internal static int InitDepth;

    [FixedAddressValueType]
    internal unsafe static void* ValueHandle;

    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* DecodePointer(void* Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public unsafe static extern void* EncodePointer(void* Ptr);

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??0id@locale@std@@QEAA@_K@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.locale.id* AllocateLocaleId(std.locale.id* id, ulong value);

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Xbad_alloc@std@@YAXXZ", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void RaiseAllocationFailure();

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "perror", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WriteErrorText(sbyte* message);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fflush", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fflush(_iobuf* stream);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fwrite", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong fwrite(void* buffer, ulong size, ulong count, _iobuf* stream);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_fileno", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int _fileno(_iobuf* stream);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_filelength", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _filelength(int fd);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fopen", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern _iobuf* fopen(sbyte* filename, sbyte* mode);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fclose", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fclose(_iobuf* stream);

    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetModuleFileNameA", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint GetModuleFileNameA(HINSTANCE__* module, sbyte* filename, uint size);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_ftime64", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void _ftime64(__timeb64* timeptr);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void FreeNativeString(sbyte* block);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* CreateNativeBuffer(int size);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* CreateZeroedNativeBuffer(int size);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* @new(ulong size);

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __CxxUnregisterExceptionObject(void* storage, int rethrow);

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxQueryExceptionSize", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxDetectRethrow", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxDetectRethrow(void* exceptionPointers);

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxExceptionFilter", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buffer);

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_copy", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.exception* ChainExceptions(std.exception* from, std.exception* to);

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_CxxThrowException", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void FreeMemory(void* block);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* memmove(void* dest, void* src, ulong count);

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__ExceptionPtrCopy", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __ExceptionPtrCopy(void* dest, void* src);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* block);

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_destroy", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DisposeException(std.exception* exception);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_hypot", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double _hypot(double x, double y);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_time64", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long _time64(long* destTime);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_gmtime64", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern tm* _gmtime64(long* sourceTime);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strrchr", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* FindNativeChar(sbyte* str, int ch);

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??0_Container_base12@std@@QEAA@XZ", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std._Container_base12* InitContainerBase(std._Container_base12* container);

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??1_Container_base12@std@@QEAA@XZ", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ResetContainerBase(std._Container_base12* container);

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Orphan_all@_Container_base12@std@@QEAAXXZ", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ClearContainerBase(std._Container_base12* container);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strncpy_s", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int strncpy_s(sbyte* dest, ulong destSize, sbyte* src, ulong count);

    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetCurrentThreadId", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentThreadId();

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fread", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong fread(void* buffer, ulong size, ulong count, _iobuf* stream);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fopen_s", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fopen_s(_iobuf** stream, sbyte* filename, sbyte* mode);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcpy_s", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int strcpy_s(sbyte* dest, ulong destSize, sbyte* src);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_gmtime32_s", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int _gmtime32_s(tm* tmDest, int* sourceTime);

    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "WideCharToMultiByte", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int WideCharToMultiByte(uint codePage, uint flags, char* wideCharStr, int wideCharCount, sbyte* multiByteStr, int multiByteCount, sbyte* defaultChar, int* usedDefaultChar);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* AllocateMemory(ulong size);

    [DllImport("ws2_32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "WSACleanup", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int WSACleanup();

    [DllImport("ws2_32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "WSAStartup", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int WSAStartup(ushort versionRequested, WSAData* wsaData);

    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LoadLibraryA", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern HINSTANCE__* LoadLibraryA(sbyte* fileName);

    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreeLibrary", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int FreeLibrary(HINSTANCE__* module);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "wcscpy_s", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int wcscpy_s(char* dest, ulong destSize, char* src);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_time32", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int _time32(int* destTime);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* _getFiberPtrId();

    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_amsg_exit", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int errorNumber);

    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint milliseconds);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate", SetLastError = true)]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    internal unsafe static sbyte* strrchr(sbyte* _Str, int _Ch)
    {
        return FindNativeChar(_Str, _Ch);
    }

    internal unsafe static tm* ConvertToUtcTm(long* _Time)
    {
        return _gmtime64(_Time);
    }

    internal unsafe static long GetTime64(long* _Time)
    {
        return _time64(_Time);
    }

    internal static double hypot(double x, double y)
    {
        return _hypot(x, y);
    }

    [SpecialName]
    internal unsafe static std.exception_ptr* AssignExceptionPtr(std.exception_ptr* a, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy((void*) a, (void*) _Rhs);
        return a;
    }

    internal unsafe static void* @new(ulong _Size, void* _Where)
    {

        return _Where;
    }

    internal unsafe static void delete(void* A_0, void* A_1)
    {

    }

    internal unsafe static sbyte* CopyCharRange(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        sbyte* result;

        // A zero count returns the destination without calling memmove, whatever the source
        // pointer is.
        if (_Count == 0uL)
        {
            result = _First1;
        }
        else
        {
            result = (sbyte*) memmove((void*) _First1, (void*) _First2, _Count);
        }

        return result;
    }

    internal unsafe static void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal unsafe static void CopyIteratorParent(std._Iterator_base12* a, std._Container_base12* _Parent)
    {

        // A null parent leaves the iterator unchanged rather than reading through null.
        if (_Parent != null)
        {
            *(long*) a = *(long*) _Parent;
        }
    }

    [SpecialName]
    internal unsafe static std.TagBase* AssignTagBase(std.TagBase* a, std.TagBase* A_0)
    {
        return a;
    }

    internal unsafe static void DisposeRuntimeError(std.runtime_error* a)
    {
        DisposeException((std.exception*) a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreErrorCategoriesEqual(std.error_category* a, std.error_category* _Right)
    {
        nint num = (nint) a;
        // Categories compare by address only, so two distinct objects never compare equal.
        return num == (nint) _Right;
    }

    internal unsafe static int GetErrorCodeValue(std.error_code* a)
    {
        return *(int*) a;
    }

    internal unsafe static int GetErrorConditionValue(std.error_condition* a)
    {
        return *(int*) a;
    }

    internal unsafe static void DisposeSystemError(std._System_error* a)
    {
        DisposeException((std.exception*) a);
    }

    internal unsafe static void DisposeSystemErrorObject(std.system_error* a)
    {
        DisposeException((std.exception*) a);
    }

    internal unsafe static void DisposeIosFailure(std.ios_base.failure* a)
    {
        DisposeException((std.exception*) a);
    }

    internal unsafe static void ReleaseLoggerInfo(CLogger.CLoggerInfo* a)
    {
        TidyStringBuffer((std.NarrowString*) a, true, 0uL);
    }

    /// <summary>
    /// Lazily creates the single logger. This is not synchronised, so two first calls on different
    /// threads may each construct one.
    /// </summary>
    internal unsafe static CLogger* GetLoggerInstance()
    {
        ref CLogger* reference = ref LoggerInstance;
        if (null == LoggerInstance)
        {
            // 152 bytes is the native logger object size the constructor expects.
            CLogger* ptr = (CLogger*) (@new(152uL));
            // The flag marks that construction finished. If the constructor throws, the finally
            // block frees the raw memory so it does not leak.
            bool flag = false;
            CLogger* result;
            try
            {
                if (ptr != null)
                {
                    result = ConstructLogger(ptr);
                    flag = true;
                }
                else
                {
                    // A null allocation leaves the instance null, and the null is stored and
                    // returned.
                    result = null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                {
                    delete((void*) ptr);
                }
            }
            reference = result;
        }
        return LoggerInstance;
    }

    internal unsafe static void ReleaseStringBuffer(std.NarrowString* a)
    {
        TidyStringBuffer(a, true, 0uL);
    }

    internal unsafe static std.NarrowString* AssignStringBuffer(std.NarrowString* a, std.NarrowString* _Right)
    {
        if (a != _Right)
        {
            CopyStringBuffer(a, _Right, 0uL, 18446744073709551615uL);
        }

        return a;
    }

    internal unsafe static std.NarrowString* CopyStringBuffer(std.NarrowString* a, std.NarrowString* _Right)
    {
        return CopyStringBuffer(a, _Right, 0uL, 18446744073709551615uL);
    }

    internal unsafe static std.CharAllocator* GetDefaultAllocator(std.CharAllocator* a)
    {
        return a;
    }

    internal unsafe static void DisposeTraitsBlockHandle(std.TraitsBlock* a, std.CharWrapAllocator* A_0)
    {

    }

    internal unsafe static std.CharWrapAllocator* AssignCharWrapAllocatorFromTraitsBlock(std.TraitsBlock* a, std.CharWrapAllocator* c)
    {
        return c;
    }

    internal unsafe static std.CharWrapAllocator* AssignCharWrapAllocator(std.CharWrapAllocator* a, std.CharWrapAllocator* c)
    {
        return c;
    }

    internal unsafe static std.CharWrapAllocator* GetCharWrapAllocatorSelf(std.CharWrapAllocator* a)
    {
        return a;
    }

    internal unsafe static std.CharWrapAllocator* InitCharWrapAllocatorFromCharAllocator(std.CharWrapAllocator* a, std.CharAllocator* _Right)
    {
        return a;
    }

    internal unsafe static void DeallocateCharWrapAllocatorBuffer(std.CharWrapAllocator* a, sbyte* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static std.CharAllocator* AssignCharAllocator(std.CharAllocator* a, std.CharAllocator* _Al)
    {
        return a;
    }

    internal unsafe static ulong GetMaxStringSize(std.NarrowString* a)
    {
        // One below the all-ones value, so a length plus the terminator still fits in 64 bits.
        return 18446744073709551614uL;
    }

    internal unsafe static std.CharAllocator* CopyCharAllocator(std.CharAllocator* a, std.CharAllocator* c)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.CharAllocator* InitCharAllocatorFromCharAllocator(std.CharAllocator* a, std.CharAllocator* A_0)
    {
        return a;
    }

    internal unsafe static void DeallocateCharAllocatorBuffer(std.CharAllocator* a, sbyte* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    [SpecialName]
    internal unsafe static std.WideCharAllocator* AssignWideCharAllocator(std.WideCharAllocator* a, std.WideCharAllocator* A_0)
    {
        return a;
    }

    /// <summary>
    /// Zero count returns null without allocating. Any failed allocation raises the allocation
    /// failure instead of returning null to the caller.
    /// </summary>
    internal unsafe static sbyte* AllocateCharWrapAllocatorBuffer(std.CharWrapAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 18446744073709551615uL)
            {
                result = @new(_Count);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (sbyte*) result;
    }

    internal unsafe static ulong GetCharWrapAllocatorMaxSize(std.CharWrapAllocator* a)
    {
        return 18446744073709551615uL;
    }

    internal unsafe static sbyte* AllocateCharAllocatorBuffer(std.CharAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 18446744073709551615uL)
            {
                result = @new(_Count);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (sbyte*) result;
    }

    internal unsafe static ulong GetCharAllocatorMaxSize(std.CharAllocator* _Al)
    {
        return 18446744073709551615uL;
    }

    internal unsafe static ulong GetCharAllocatorMaxCount(std.CharAllocator* a)
    {
        return 18446744073709551615uL;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreCharWrapAllocatorEqual(std.CharWrapAllocator* _Left, std.CharWrapAllocator* _Right)
    {
        return false;
    }

    internal unsafe static void ConstructCharWrapAllocatorRange(std.CharWrapAllocator* a, sbyte** _Ptr, sbyte** c)
    {

        void* ptr = (void*) _Ptr;
        bool flag = false;
        // The flag marks that the write finished. The placement delete in the finally block runs
        // only if copying the pointer throws.
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(long*) _Ptr = *(long*) c;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {

                delete(ptr, (void*) _Ptr);
            }
        }
    }

    internal unsafe static void DestroyCharWrapAllocatorRange(std.CharWrapAllocator* a, sbyte** _Ptr)
    {

    }

    internal unsafe static sbyte* ForwardCharPtr(sbyte* _Val)
    {
        return _Val;
    }

    internal unsafe static sbyte* AllocateCharRange(ulong _Count, sbyte* __unnamed001)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 18446744073709551615uL)
            {
                result = @new(_Count);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (sbyte*) result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysEqualCharWrapAllocator(std.CharWrapAllocator* _Left, std.CharWrapAllocator* _Right)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysEqualCharAllocator(std.CharAllocator* A_0, std.CharAllocator* A_1)
    {
        return true;
    }

    internal unsafe static sbyte** ForwardCharPtrPtr(sbyte** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void ConstructCharAllocatorRange(std.CharAllocator* _Al, sbyte** _Ptr, sbyte** a)
    {

        void* ptr = (void*) _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(long*) _Ptr = *(long*) a;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {

                delete(ptr, (void*) _Ptr);
            }
        }
    }

    internal unsafe static void DestroyCharAllocatorRange(std.CharAllocator* _Al, sbyte** _Ptr)
    {

    }

    internal unsafe static void ConstructCharAllocatorRangeCopy(std.CharAllocator* a, sbyte** _Ptr, sbyte** c)
    {

        void* ptr = (void*) _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(long*) _Ptr = *(long*) c;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {

                delete(ptr, (void*) _Ptr);
            }
        }
    }

    internal unsafe static void DestroyCharAllocatorRangeCopy(std.CharAllocator* a, sbyte** _Ptr)
    {

    }

    internal unsafe static char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        // The count is in chars, so it is doubled for memmove. For example, 5 chars move 10 bytes.
        return (char*) memmove((void*) _S1, (void*) _S2, _N * 2uL);
    }

    internal unsafe static char* CopyWideCharRange(char* _First1, char* _First2, ulong _Count)
    {
        char* result;

        if (_Count == 0uL)
        {
            result = _First1;
        }
        else
        {
            result = (char*) memmove((void*) _First1, (void*) _First2, _Count * 2uL);
        }

        return result;
    }

    internal unsafe static void AssignWideChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    internal unsafe static void InitIteratorBase0(std._Iterator_base0* a, void* A_0)
    {

    }

    internal unsafe static void InitIteratorBase12(std._Iterator_base12* a)
    {

    }

    internal unsafe static MT4.CManagerFactory* InitManagerFactory(MT4.CManagerFactory* a, sbyte* lib_path)
    {

        *((long*) a) = 0L;
        // The slot is zeroed before loading, so a failed load leaves a null rather than garbage.
        LoadManagerFactory(a, lib_path);
        return a;
    }

    internal unsafe static void CleanupManagerFactory(MT4.CManagerFactory* a)
    {

        // Only the socket library is released here. Anything else the factory loaded is not
        // released by this method.
        WSACleanup();
    }

    /// <summary>
    /// Seconds since 1970-01-01, with the date's Kind ignored. For example, 1970-01-02 00:00 gives
    /// 86400. Fractions are truncated by the int cast.
    /// </summary>
    internal static int ToUnixSeconds(DateTime dt)
    {
        DateTime t = new DateTime(1970, 1, 1);
        TimeSpan ts = dt - t;
        return (int)ts.TotalSeconds;
    }

    /// <summary>
    /// Bit 0 of the flags selects whether the memory is freed as well as destroyed. Without it,
    /// only the address is returned.
    /// </summary>
    internal unsafe static void* DeleteUserDequeIteratorBaseWithFlags(std.UserDequeIteratorBase* a, uint flags)
    {
        if ((flags & 1u) != 0u)
        {
            delete((void*) a);
        }

        return (void*) a;
    }

    internal unsafe static void DestroyUserDequeIterator(std.UserDequeIterator* a)
    {

    }

    internal unsafe static void DestroyUserDequeIteratorBase(std.UserDequeIteratorBase* a)
    {

    }

    internal unsafe static void* DeleteTradeDequeIteratorBaseWithFlags(std.TradeDequeIteratorBase* a, uint flags)
    {
        if ((flags & 1u) != 0u)
        {
            delete((void*) a);
        }

        return (void*) a;
    }
    internal unsafe static void DestroyTradeDequeIterator(std.TradeDequeIterator* a)
    {

    }

    internal unsafe static void DestroyTradeDequeIteratorBase(std.TradeDequeIteratorBase* a)
    {

    }

    internal unsafe static void* DeleteManagerWithFlags(Elviria.MT4Net.CManager* a, uint flags)
    {
        // The manager is always disposed. Memory is freed only when bit 0 is set.
        DisposeManager(a);

        if ((flags & 1u) != 0u)
        {
            delete((void*) a);
        }

        return (void*) a;
    }

    internal unsafe static void* DeletePumpingHandlerWithFlags(Elviria.MT4Net.PumpingHandler* a, uint flags)
    {

        // Releases the handle first, so the GC-held handler is no longer referenced before the
        // memory goes away.
        DisposeReferenceHandle((msclr.ReferenceHandle*) a);

        if ((flags & 1u) != 0u)
        {
            delete((void*) a);
        }

        return (void*) a;
    }

    internal unsafe static void DisposePumpingHandler(Elviria.MT4Net.PumpingHandler* a)
    {

        DisposeReferenceHandle((msclr.ReferenceHandle*) a);
    }

    internal unsafe static CLogger* GetLogger()
    {

        return GetLoggerInstance();
    }

    internal unsafe static void DestroyWideString(std.WideString* a)
    {
        TidyWideString(a, true, 0uL);
    }

    internal unsafe static msclr.interop.details.MarshalHandle* AllocateHandleBuffer(msclr.interop.details.MarshalHandle* a, ulong _size)
    {
        *((void**) a) = AllocateMemory(_size);
        return a;
    }

    internal unsafe static void FreeHandleBuffer(msclr.interop.details.MarshalHandle* a)
    {
        FreeMemory(*((void**) a));
    }

    internal unsafe static sbyte* GetHandleBuffer(msclr.interop.details.MarshalHandle* a)
    {
        return (sbyte*) *((void**) a);
    }

    /// <summary>
    /// Returns the buffer and clears the slot, so the caller must free it with the matching free
    /// routine.
    /// </summary>
    internal unsafe static sbyte* ReleaseHandleBuffer(msclr.interop.details.MarshalHandle* a)
    {
        void* result = *((void**) a);

        *((long*) a) = 0L;

        return (sbyte*) result;
    }

    internal unsafe static std.TradeVectorPtr* AssignTradeVectorPtr(std.TradeVectorPtr* a, std.TradeVector* _Ptr)
    {
        *((std.TradeVector**) a) = _Ptr;
        return a;
    }

    /// <summary>
    /// Deletes through the deleter only when the pointer is non-null. The pointer is not cleared
    /// afterwards.
    /// </summary>
    internal unsafe static void DisposeTradeVectorPtr(std.TradeVectorPtr* a)
    {

        ulong num = (ulong) (*((std.TradeVector**) a));

        if (num != 0uL)
        {
            DeleteTradeVector((std.TradeVectorDeleter*) a, num);
        }
    }

    internal unsafe static std.TradeVector* GetTradeVectorPtr(std.TradeVectorPtr* a)
    {
        return *((std.TradeVector**) a);
    }

    /// <summary>
    /// Gives up ownership: returns the pointer and zeroes the slot, so the later dispose does
    /// nothing.
    /// </summary>
    internal unsafe static std.TradeVector* ReleaseTradeVectorPtr(std.TradeVectorPtr* a)
    {
        std.TradeVector* result = *((std.TradeVector**) a);

        *((long*) a) = 0L;

        return result;
    }

    internal unsafe static std.UserVectorPtr* AssignUserVectorPtr(std.UserVectorPtr* a, std.UserVector* _Ptr)
    {
        *((std.UserVector**) a) = _Ptr;
        return a;
    }

    internal unsafe static void DisposeUserVectorPtr(std.UserVectorPtr* a)
    {

        ulong num = (ulong) (*((std.UserVector**) a));

        if (num != 0uL)
        {
            DeleteUserVector((std.UserVectorDeleter*) a, num);
        }
    }

    internal unsafe static std.UserVector* GetUserVectorPtr(std.UserVectorPtr* a)
    {
        return *((std.UserVector**) a);
    }

    internal unsafe static std.UserVector* ReleaseUserVectorPtr(std.UserVectorPtr* a)
    {
        std.UserVector* result = *((std.UserVector**) a);

        *((long*) a) = 0L;

        return result;
    }

    internal unsafe static std.WideCharAllocator* GetWideCharAllocatorSelf(std.WideCharAllocator* a)
    {
        return a;
    }

    internal unsafe static std.WideCharWrapAllocator* AssignWideCharWrapAllocatorFromBlock(std.Block* a, std.WideCharWrapAllocator* c)
    {
        return c;
    }

    internal unsafe static void DestroyUserVector(std.UserVector* a)
    {
        ReleaseUserVector(a);
    }

    internal unsafe static std.UserAllocator* GetUserAllocatorSelf(std.UserAllocator* a)
    {
        return a;
    }

    internal unsafe static void DestroySequenceIteratorUserAllocatorWrap(std.SequenceIterator* a, std.UserAllocatorWrap* A_0)
    {

    }

    internal unsafe static std.UserAllocatorWrap* AssignUserAllocatorWrapFromSequenceIterator(std.SequenceIterator* a, std.UserAllocatorWrap* c)
    {
        return c;
    }

    internal unsafe static std.UserAllocatorWrap* AssignUserAllocatorWrap(std.UserAllocatorWrap* a, std.UserAllocatorWrap* c)
    {
        return c;
    }

    internal unsafe static void AssignUserDequeIteratorBase(std.UserDequeIteratorBase* a, std.UserDequeIteratorBase* A_0)
    {

    }

    internal unsafe static MT4.UserRecord* GetUserRecordFromUserDequeIterator(std.UserDequeIterator* a)
    {

        return GetUserRecordFromUserDequeIteratorBase((std.UserDequeIteratorBase*) a);
    }

    internal unsafe static void DestroyTradeVector(std.TradeVector* a)
    {
        ReleaseTradeVector(a);
    }

    internal unsafe static std.TradeAllocator* GetTradeAllocatorSelf(std.TradeAllocator* a)
    {
        return a;
    }

    internal unsafe static void DestroySequenceNodeTradeAllocatorWrap(std.SequenceNode* a, std.TradeAllocatorWrap* A_0)
    {

    }

    internal unsafe static std.TradeAllocatorWrap* AssignTradeAllocatorWrapFromSequenceNode(std.SequenceNode* a, std.TradeAllocatorWrap* c)
    {
        return c;
    }

    internal unsafe static std.TradeAllocatorWrap* AssignTradeAllocatorWrap(std.TradeAllocatorWrap* a, std.TradeAllocatorWrap* c)
    {
        return c;
    }

    internal unsafe static void AssignTradeDequeIteratorBase(std.TradeDequeIteratorBase* a, std.TradeDequeIteratorBase* A_0)
    {

    }

    internal unsafe static MT4.TradeRecord* GetTradeRecordFromTradeDequeIterator(std.TradeDequeIterator* a)
    {
        return GetTradeRecordFromTradeDequeIteratorBase((std.TradeDequeIteratorBase*) a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasPumpingHandler(msclr.ReferenceHandle* a)
    {
        return GetPumpingHandler((PumpingHandlerRef*) a) != null;
    }

    /// <summary>
    /// Frees the GCHandle stored in the slot and zeroes the slot. Calling this twice, or using the
    /// slot afterwards, is invalid because the handle no longer exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeHandleRef(PumpingHandlerRef* a)
    {

        // The slot stores the GCHandle's IntPtr form, created with GCHandle.ToIntPtr by the init
        // helpers.
        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        handle.Free();
        *(long*) a = 0L;
    }

    [SecuritySafeCritical]
    internal unsafe static IPumpingHandler GetPumpingHandler(PumpingHandlerRef* a)
    {


        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        // The cast throws if the handle target is some other type. A null target yields null.
        return (IPumpingHandler) handle.Target;

    }

    internal unsafe static std.TradeVector* GetTradeVectorPtrPointerValue(std.TradeVectorPtr* a)
    {
        return *((std.TradeVector**) a);
    }

    internal unsafe static std.TradeVectorPtrPair* AssignTradeVectorPtrPair(std.TradeVectorPtrPair* a, std.TradeVector* _Ptr)
    {
        *((std.TradeVector**) a) = _Ptr;
        return a;
    }

    internal unsafe static std.TradeVectorDeleter* CastTradeVectorPtrPairToTradeVectorDeleter(std.TradeVectorPtrPair* a)
    {
        return (std.TradeVectorDeleter*) a;
    }

    internal unsafe static std.UserVector* GetUserVectorPtrPointerValue(std.UserVectorPtr* a)
    {
        return *((std.UserVector**) a);
    }

    internal unsafe static std.UserVectorPtrPair* AssignUserVectorPtrPair(std.UserVectorPtrPair* a, std.UserVector* _Ptr)
    {
        *((std.UserVector**) a) = _Ptr;
        return a;
    }

    internal unsafe static std.UserVectorDeleter* CastUserVectorPtrPairToUserVectorDeleter(std.UserVectorPtrPair* a)
    {
        return (std.UserVectorDeleter*) a;
    }

    internal unsafe static std.TradeVector* ForwardTradeVector(std.TradeVector* _Val)
    {
        return _Val;
    }

    internal unsafe static std.UserVector* ForwardUserVector(std.UserVector* _Val)
    {
        return _Val;
    }

    internal unsafe static void ResetSentinelContainer(std.Sentinel* a)
    {
        ResetContainerBase((std._Container_base12*) a);
    }

    internal unsafe static void ResetLockGuardContainer(std.LockGuard* a)
    {
        ResetContainerBase((std._Container_base12*) a);
    }

    internal unsafe static std.WideCharWrapAllocator* GetWideCharWrapAllocatorSelf(std.WideCharWrapAllocator* a)
    {
        return a;
    }

    internal unsafe static void DeallocateWideCharWrapAllocatorBuffer(std.WideCharWrapAllocator* a, char* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    /// <summary>
    /// Clears the container bookkeeping before deleting the block, then zeroes the pointer so a
    /// second call deletes null.
    /// </summary>
    internal unsafe static void DisposeSequenceIterator(std.SequenceIterator* a)
    {
        ClearContainerBase((std._Container_base12*) a);
        delete(*(void**) a);
        *(long*) a = 0L;
    }

    internal unsafe static std.UserAllocatorWrap* GetUserAllocatorWrapSelf(std.UserAllocatorWrap* a)
    {
        return a;
    }

    internal unsafe static std.UserAllocatorWrap* AssignUserAllocatorWrapFromUserAllocator(std.UserAllocatorWrap* a, std.UserAllocator* _Right)
    {
        return a;
    }

    internal unsafe static void DeallocateUserAllocatorWrapUsers(std.UserAllocatorWrap* a, MT4.UserRecord* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static std.UserAllocator* GetUserAllocator(std.UserAllocator* a, std.UserAllocator* _Al)
    {
        return a;
    }

    internal unsafe static void DeallocateUserPtrAllocatorWrapUsers(std.UserPtrAllocatorWrap* a, MT4.UserRecord** _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static void DisposeSequenceNode(std.SequenceNode* a)
    {
        ClearContainerBase((std._Container_base12*) a);
        delete(*(void**) a);
        *(long*) a = 0L;
    }

    internal unsafe static std.TradeAllocatorWrap* GetTradeAllocatorWrapSelf(std.TradeAllocatorWrap* a)
    {
        return a;
    }

    internal unsafe static std.TradeAllocatorWrap* AssignTradeAllocatorWrapFromTradeAllocator(std.TradeAllocatorWrap* a, std.TradeAllocator* _Right)
    {
        return a;
    }

    internal unsafe static void DeallocateTradeAllocatorWrapTrades(std.TradeAllocatorWrap* a, MT4.TradeRecord* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static std.TradeAllocator* GetTradeAllocator(std.TradeAllocator* a, std.TradeAllocator* _Al)
    {
        return a;
    }

    internal unsafe static void DeallocateTradePtrAllocatorWrapTrades(std.TradePtrAllocatorWrap* a, MT4.TradeRecord** _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static std.TradeVectorDeleter* GetTradeVectorDeleterSelf(std.TradeVectorDeleter* a)
    {
        return a;
    }

    internal unsafe static std.UserVectorDeleter* GetUserVectorDeleterSelf(std.UserVectorDeleter* a)
    {
        return a;
    }

    internal unsafe static ulong GetWideStringMaxSize(std.WideString* a)
    {
        // Half of the narrow-string maximum, less one, because each wide char takes 2 bytes.
        return 9223372036854775806uL;
    }

    internal unsafe static void DeallocateWideCharAllocatorChars(std.WideCharAllocator* a, char* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static std.UserAllocator* AssignUserAllocatorFromUserAllocator(std.UserAllocator* a, std.UserAllocator* c)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.UserAllocator* AssignUserAllocatorCopy(std.UserAllocator* a, std.UserAllocator* A_0)
    {
        return a;
    }

    internal unsafe static void DeallocateUserAllocatorUsers(std.UserAllocator* a, MT4.UserRecord* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static void DeallocateUserPtrAllocatorUsers(std.UserPtrAllocator* a, MT4.UserRecord** _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static void AssignUserDequeIteratorBaseFromSentinel(std.UserDequeIteratorBase* a, std.Sentinel* _Pdeque)
    {

        if (_Pdeque != null)
        {
            *(long*) a = *(long*) _Pdeque;
        }
    }

    internal unsafe static std.TradeAllocator* AssignTradeAllocatorFromTradeAllocator(std.TradeAllocator* a, std.TradeAllocator* c)
    {
        return c;
    }

    [SpecialName]
    internal unsafe static std.TradeAllocator* AssignTradeAllocatorCopy(std.TradeAllocator* a, std.TradeAllocator* A_0)
    {
        return a;
    }

    internal unsafe static void DeallocateTradeAllocatorTrades(std.TradeAllocator* a, MT4.TradeRecord* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static void DeallocateTradePtrAllocatorTrades(std.TradePtrAllocator* a, MT4.TradeRecord** _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static void AssignTradeDequeIteratorBaseFromLockGuard(std.TradeDequeIteratorBase* a, std.LockGuard* _Pdeque)
    {

        if (_Pdeque != null)
        {
            *(long*) a = *(long*) _Pdeque;
        }
    }

    internal unsafe static std.ProxyAllocatorWrap* GetProxyAllocatorWrapSelf(std.ProxyAllocatorWrap* a)
    {
        return a;
    }

    internal unsafe static std._Container_proxy* AllocateProxyAllocatorWrapProxies(std.ProxyAllocatorWrap* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            // The cap keeps count times 16 within 64 bits: 1152921504606846975 × 16 =
            // 18446744073709551600, just under 2^64.
            if (_Count <= 1152921504606846975uL)
            {
                result = @new(_Count * 16uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (std._Container_proxy*) result;
    }

    internal unsafe static void DeallocateProxyAllocatorWrapProxies(std.ProxyAllocatorWrap* a, std._Container_proxy* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static char* AllocateWideCharWrapAllocatorChars(std.WideCharWrapAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            // A count of 9223372036854775807 times 2 equals 18446744073709551614, so the byte size
            // cannot wrap.
            if (_Count <= 9223372036854775807uL)
            {
                result = @new(_Count * 2uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (char*) result;
    }

    internal unsafe static ulong GetWideCharWrapAllocatorMaxSize(std.WideCharWrapAllocator* a)
    {
        return 9223372036854775807uL;
    }

    internal unsafe static std.ProxyAllocator* GetProxyAllocatorSelf(std.ProxyAllocator* a)
    {
        return a;
    }

    internal unsafe static void DeallocateProxyAllocatorProxies(std.ProxyAllocator* a, std._Container_proxy* _Ptr, ulong _Count)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static std._Container_proxy* AllocateProxyAllocatorProxies(std.ProxyAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 1152921504606846975uL)
            {
                result = @new(_Count * 16uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (std._Container_proxy*) result;
    }

    internal unsafe static char* AllocateWideCharAllocatorChars(std.WideCharAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 9223372036854775807uL)
            {
                result = @new(_Count * 2uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (char*) result;
    }

    internal unsafe static ulong GetWideCharAllocatorMaxSize(std.WideCharAllocator* _Al)
    {
        return 9223372036854775807uL;
    }

    internal unsafe static std.SlotPair* InitSlotPairString(std.SlotPair* a, char* _Parg, std._Container_base0* _Pstring)
    {
        *(char**) a = _Parg;
        return a;
    }

    internal unsafe static ulong GetWideCharAllocatorMaxCount(std.WideCharAllocator* a)
    {
        return 9223372036854775807uL;
    }

    internal unsafe static std.ReverseCursor* InitReverseCursorString(std.ReverseCursor* a, char* _Parg, std._Container_base0* _Pstring)
    {
        *(char**) a = _Parg;
        return a;
    }

    internal unsafe static long DiffReverseCursorPointers(std.ReverseCursor* a, std.ReverseCursor* _Right)
    {
        long num = *(long*) a;
        long num2 = *(long*) _Right;
        // The byte distance is halved because the cursors point at 2-byte chars. For example,
        // addresses 0x10 and 0x04 give 12 bytes, which is 6 chars.
        return num - num2 >> 1;
    }

    internal unsafe static void AssignReverseCursorNoop(std.ReverseCursor* a, std.ReverseCursor* A_0)
    {

    }

    internal unsafe static int CopyToRecord256(CharBuffers.Chars256* _Dest, sbyte* _Source)
    {

        // strcpy_s needs the whole source, including its terminator, to fit in the 256 bytes.
        // Longer input is treated as an error by the runtime.
        return strcpy_s((sbyte*) _Dest, 256uL, _Source);
    }

    internal unsafe static int CopyToRecord12(CharBuffers.Chars12* _Dest, sbyte* _Source, ulong _Count)
    {

        // Copies at most the given count and always terminates within the 12-byte field, so input
        // of up to 11 chars fits.
        return strncpy_s((sbyte*) _Dest, 12uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord16(CharBuffers.Chars16* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 16uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord64(CharBuffers.Chars64* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 64uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord32(CharBuffers.Chars32* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 32uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord128(CharBuffers.Chars128* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 128uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord96(CharBuffers.Chars96* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 96uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord48(CharBuffers.Chars48* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 48uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord256Bounded(CharBuffers.Chars256* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 256uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord4(CharBuffers.Chars4* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 4uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord24(CharBuffers.Chars24* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 24uL, _Source, _Count);
    }

    internal unsafe static int CopyToRecord512(CharBuffers.Chars512* _Dest, sbyte* _Source, ulong _Count)
    {

        return strncpy_s((sbyte*) _Dest, 512uL, _Source, _Count);
    }

    internal unsafe static std.NarrowString* ForwardStringBuffer(std.NarrowString* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.WideString* ForwardWideString(std.WideString* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysFalseUserAllocatorWrap(std.UserAllocatorWrap* _Left, std.UserAllocatorWrap* _Right)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysFalseTradeAllocatorWrap(std.TradeAllocatorWrap* _Left, std.TradeAllocatorWrap* _Right)
    {
        return false;
    }

    internal unsafe static void ConstructWideCharWrapAllocatorRange(std.WideCharWrapAllocator* a, char** _Ptr, char** c)
    {

        void* ptr = (void*) _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(long*) _Ptr = *(long*) c;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {

                delete(ptr, (void*) _Ptr);
            }
        }
    }

    internal unsafe static void DestroyWideCharWrapAllocatorRange(std.WideCharWrapAllocator* a, char** _Ptr)
    {

    }

    internal unsafe static char* ForwardWideChar(char* _Val)
    {
        return _Val;
    }

    internal unsafe static std.UserPtrAllocatorWrap* AssignUserPtrAllocatorWrapFromUserAllocatorWrap(std.UserPtrAllocatorWrap* a, std.UserAllocatorWrap* _Right)
    {
        return a;
    }

    internal unsafe static void DestroyUserAllocatorWrapUserRange(std.UserAllocatorWrap* a, MT4.UserRecord** _Ptr)
    {

    }

    internal unsafe static std.TradePtrAllocatorWrap* AssignTradePtrAllocatorWrapFromTradeAllocatorWrap(std.TradePtrAllocatorWrap* a, std.TradeAllocatorWrap* _Right)
    {
        return a;
    }

    internal unsafe static void DestroyTradeAllocatorWrapTradeRange(std.TradeAllocatorWrap* a, MT4.TradeRecord** _Ptr)
    {

    }

    internal unsafe static std.TradeVector* ForwardTradeVectorValue(std.TradeVector* _Val)
    {
        return _Val;
    }

    internal unsafe static std.UserVector* ForwardUserVectorValue(std.UserVector* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyUserAllocatorWrapUser(std.UserAllocatorWrap* a, MT4.UserRecord* _Ptr)
    {

    }

    internal unsafe static void DestroyProxyAllocatorWrapProxy(std.ProxyAllocatorWrap* a, std._Container_proxy* _Ptr)
    {

    }

    internal unsafe static void DestroyTradeAllocatorWrapTrade(std.TradeAllocatorWrap* a, MT4.TradeRecord* _Ptr)
    {

    }

    internal unsafe static std._Container_proxy* AllocateProxyArray(ulong _Count, std._Container_proxy* __unnamed001)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 1152921504606846975uL)
            {
                result = @new(_Count * 16uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (std._Container_proxy*) result;
    }

    internal unsafe static char* AllocateWideCharArray(ulong _Count, char* __unnamed001)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 9223372036854775807uL)
            {
                result = @new(_Count * 2uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (char*) result;
    }

    internal unsafe static MT4.UserRecord* AllocateUserAllocatorWrapUsers(std.UserAllocatorWrap* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            // Records are 1120 bytes: 16470307208669242 × 1120 = 18446744073709551040, which stays
            // below 2^64.
            if (_Count <= 16470307208669242uL)
            {
                result = @new(_Count * 1120uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.UserRecord*) result;
    }

    internal unsafe static MT4.TradeRecord* AllocateTradeAllocatorWrapTrades(std.TradeAllocatorWrap* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            // Trade records are 228 bytes: 80906772253112068 × 228 = 18446744073709551504, which
            // does not overflow.
            if (_Count <= 80906772253112068uL)
            {
                result = @new(_Count * 228uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.TradeRecord*) result;
    }

    internal unsafe static ulong GetUserVectorMaxSize(std.UserVector* a)
    {
        // Maximum element count for user vectors, tied to the 1120-byte record size.
        return 16470307208669242uL;
    }

    internal unsafe static MT4.UserRecord* AllocateUserAllocatorUsers(std.UserAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 16470307208669242uL)
            {
                result = @new(_Count * 1120uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.UserRecord*) result;
    }

    internal unsafe static MT4.UserRecord** AllocateUserPtrAllocatorWrapUserPtrs(std.UserPtrAllocatorWrap* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            // Pointer arrays use 8 bytes per entry: 2305843009213693951 × 8 =
            // 18446744073709551608.
            if (_Count <= 2305843009213693951uL)
            {
                result = @new(_Count * 8uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.UserRecord**) result;
    }

    internal unsafe static ulong GetTradeVectorMaxSize(std.TradeVector* a)
    {
        // Maximum element count for trade vectors, tied to the 228-byte record size.
        return 80906772253112068uL;
    }

    internal unsafe static MT4.TradeRecord* AllocateTradeAllocatorTrades(std.TradeAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 80906772253112068uL)
            {
                result = @new(_Count * 228uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.TradeRecord*) result;
    }

    internal unsafe static MT4.TradeRecord** AllocateTradePtrAllocatorWrapTradePtrs(std.TradePtrAllocatorWrap* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 2305843009213693951uL)
            {
                result = @new(_Count * 8uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.TradeRecord**) result;
    }

    internal unsafe static ulong GetUserAllocatorWrapMaxSize(std.UserAllocatorWrap* a)
    {
        return 16470307208669242uL;
    }

    internal unsafe static MT4.UserRecord** AllocateUserPtrAllocatorUserPtrs(std.UserPtrAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 2305843009213693951uL)
            {
                result = @new(_Count * 8uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.UserRecord**) result;
    }

    internal unsafe static ulong GetTradeAllocatorWrapMaxSize(std.TradeAllocatorWrap* a)
    {
        return 80906772253112068uL;
    }

    internal unsafe static MT4.TradeRecord** AllocateTradePtrAllocatorTradePtrs(std.TradePtrAllocator* a, ulong _Count)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 2305843009213693951uL)
            {
                result = @new(_Count * 8uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.TradeRecord**) result;
    }

    internal unsafe static ulong GetUserAllocatorMaxCount(std.UserAllocator* _Al)
    {
        return 16470307208669242uL;
    }

    internal unsafe static ulong GetTradeAllocatorMaxCount(std.TradeAllocator* _Al)
    {
        return 80906772253112068uL;
    }

    internal unsafe static ulong GetUserAllocatorMaxSize(std.UserAllocator* a)
    {
        return 16470307208669242uL;
    }

    internal unsafe static ulong GetTradeAllocatorMaxSize(std.TradeAllocator* a)
    {
        return 80906772253112068uL;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysEqualUserAllocatorWrap(std.UserAllocatorWrap* _Left, std.UserAllocatorWrap* _Right)
    {
        return true;
    }

    internal unsafe static std.StreamHandle* CopyStreamHandleRange(std.StreamHandle* a, std.CountedHandle _First, std.CountedHandle _Last, std.StreamHandle _Dest)
    {
        CopyStreamHandleRange(a, _First, _Last, _Dest, default(std._Nonscalar_ptr_iterator_tag));

        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysEqualTradeAllocatorWrap(std.TradeAllocatorWrap* _Left, std.TradeAllocatorWrap* _Right)
    {
        return true;
    }

    internal unsafe static std.WeakHandle* CopyWeakHandleRange(std.WeakHandle* a, std.BufferHandle _First, std.BufferHandle _Last, std.WeakHandle _Dest)
    {
        CopyWeakHandleRange(a, _First, _Last, _Dest, default(std._Nonscalar_ptr_iterator_tag));

        return a;
    }

    internal unsafe static char** ForwardWideCharPtr(char** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void ConstructWideCharAllocatorRange(std.WideCharAllocator* _Al, char** _Ptr, char** a)
    {

        void* ptr = (void*) _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(long*) _Ptr = *(long*) a;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {

                delete(ptr, (void*) _Ptr);
            }
        }
    }

    internal unsafe static void DestroyWideCharAllocatorRange(std.WideCharAllocator* _Al, char** _Ptr)
    {

    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag MakeUserDequeIteratorTag(std.UserDequeIterator* A_0, std.UserDequeIterator* A_1)
    {
        std._Nonscalar_ptr_iterator_tag result;

        return result;
    }

    internal unsafe static std.UserPtrAllocator* ForwardUserPtrAllocator(std.UserPtrAllocator* a, std.UserAllocator* A_0)
    {
        return a;
    }

    internal unsafe static void DestroyUserAllocatorUserRange(std.UserAllocator* _Al, MT4.UserRecord** _Ptr)
    {

    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag MakeTradeDequeIteratorTag(std.TradeDequeIterator* A_0, std.TradeDequeIterator* A_1)
    {
        std._Nonscalar_ptr_iterator_tag result;

        return result;
    }

    internal unsafe static std.TradePtrAllocator* ForwardTradePtrAllocator(std.TradePtrAllocator* a, std.TradeAllocator* A_0)
    {
        return a;
    }

    internal unsafe static void DestroyTradeAllocatorTradeRange(std.TradeAllocator* _Al, MT4.TradeRecord** _Ptr)
    {

    }

    internal unsafe static void DestroyUserAllocatorUser(std.UserAllocator* _Al, MT4.UserRecord* _Ptr)
    {

    }

    internal unsafe static std._Container_proxy* ForwardProxy(std._Container_proxy* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void DestroyProxyAllocatorProxy(std.ProxyAllocator* _Al, std._Container_proxy* _Ptr)
    {

    }

    internal unsafe static void DestroyTradeAllocatorTrade(std.TradeAllocator* _Al, MT4.TradeRecord* _Ptr)
    {

    }

    internal unsafe static void DestroyUserPtrAllocatorWrapUserRange(MT4.UserRecord** _First, MT4.UserRecord** _Last, std.UserPtrAllocatorWrap* _Al)
    {

    }

    internal unsafe static void DestroyTradePtrAllocatorWrapTradeRange(MT4.TradeRecord** _First, MT4.TradeRecord** _Last, std.TradePtrAllocatorWrap* _Al)
    {

    }

    internal unsafe static MT4.UserRecord* AllocateUserRecords(ulong _Count, MT4.UserRecord* __unnamed001)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 16470307208669242uL)
            {
                result = @new(_Count * 1120uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.UserRecord*) result;
    }

    internal unsafe static MT4.TradeRecord* AllocateTradeRecords(ulong _Count, MT4.TradeRecord* __unnamed001)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 80906772253112068uL)
            {
                result = @new(_Count * 228uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.TradeRecord*) result;
    }

    internal unsafe static MT4.UserRecord** AllocateUserRecordPtrs(ulong _Count, MT4.UserRecord** __unnamed001)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 2305843009213693951uL)
            {
                result = @new(_Count * 8uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.UserRecord**) result;
    }

    internal unsafe static MT4.TradeRecord** AllocateTradeRecordPtrs(ulong _Count, MT4.TradeRecord** __unnamed001)
    {
        void* result = null;

        if (_Count != 0uL)
        {
            if (_Count <= 2305843009213693951uL)
            {
                result = @new(_Count * 8uL);
            }

            if (result == null)
            {
                RaiseAllocationFailure();

                return null;
            }
        }

        return (MT4.TradeRecord**) result;
    }

    internal unsafe static std.WideString* CopyWideStringRange(std.WideString* a, ulong _Off, ulong _N0, std.WideString* _Right)
    {
        return CopyWideStringRange(a, _Off, _N0, _Right, 0uL, 18446744073709551615uL);
    }

    internal unsafe static std.random_access_iterator_tag* ForwardRandomAccessTag(std.random_access_iterator_tag* a, std.TradeDequeIterator* A_0)
    {
        return a;
    }

    internal unsafe static void RotateWeakHandleRange(std.WeakHandle _First, std.WeakHandle _Mid, std.WeakHandle _Last, std.random_access_iterator_tag __unnamed003)
    {

        RotateTradeRecords(_First, _Mid, _Last, null, null);
    }

    internal unsafe static std.random_access_iterator_tag* ForwardRandomAccessTagUserDequeIterator(std.random_access_iterator_tag* a, std.UserDequeIterator* A_0)
    {
        return a;
    }

    internal unsafe static void RotateStreamHandleRange(std.StreamHandle _First, std.StreamHandle _Mid, std.StreamHandle _Last, std.random_access_iterator_tag __unnamed003)
    {

        RotateUserRecords(_First, _Mid, _Last, null, null);
    }

    internal unsafe static MT4.UserRecord* ForwardUserRecord(MT4.UserRecord* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysEqualUserAllocator(std.UserAllocator* A_0, std.UserAllocator* A_1)
    {
        return true;
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag MakeStreamHandleIteratorTag(std.CountedHandle* A_0, std.StreamHandle* A_1)
    {
        std._Nonscalar_ptr_iterator_tag result;

        return result;
    }

    internal unsafe static MT4.TradeRecord* ForwardTradeRecord(MT4.TradeRecord* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AlwaysEqualTradeAllocator(std.TradeAllocator* A_0, std.TradeAllocator* A_1)
    {
        return true;
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag MakeWeakHandleIteratorTag(std.BufferHandle* A_0, std.WeakHandle* A_1)
    {
        std._Nonscalar_ptr_iterator_tag result;
        return result;
    }

    internal unsafe static void ConstructWideCharAllocatorRangeCopy(std.WideCharAllocator* a, char** _Ptr, char** c)
    {

        void* ptr = (void*) _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                *(long*) _Ptr = *(long*) c;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {

                delete(ptr, (void*) _Ptr);
            }
        }
    }

    internal unsafe static void DestroyWideCharAllocatorRangeCopy(std.WideCharAllocator* a, char** _Ptr)
    {

    }

    internal unsafe static MT4.UserRecord* ForwardUserRecordPtr(MT4.UserRecord* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void DestroyUserAllocatorUserPtrRange(std.UserAllocator* a, MT4.UserRecord** _Ptr)
    {

    }

    internal unsafe static MT4.TradeRecord* ForwardTradeRecordPtr(MT4.TradeRecord* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void DestroyTradeAllocatorTradePtrRange(std.TradeAllocator* a, MT4.TradeRecord** _Ptr)
    {

    }

    internal unsafe static void DestroyUserAllocatorUserSingle(std.UserAllocator* a, MT4.UserRecord* _Ptr)
    {

    }

    internal unsafe static void DestroyProxyAllocatorProxySingle(std.ProxyAllocator* a, std._Container_proxy* _Ptr)
    {

    }

    internal unsafe static void DestroyTradeAllocatorTradeSingle(std.TradeAllocator* a, MT4.TradeRecord* _Ptr)
    {

    }

    internal unsafe static MT4.UserRecord** ForwardUserRecordPtrPtr(MT4.UserRecord** _Src)
    {
        return _Src;
    }

    internal unsafe static MT4.UserRecord*** AssignUserRecordPtrRef(MT4.UserRecord*** _Dest, MT4.UserRecord** _Src)
    {

        *_Dest = _Src;
        return _Dest;
    }

    internal unsafe static MT4.UserRecord** GetNullUserRecordPtr(MT4.UserRecord** A_0)
    {
        return null;
    }

    internal unsafe static std._Scalar_ptr_iterator_tag MakeUserRecordPtrTag(MT4.UserRecord** A_0, MT4.UserRecord** A_1)
    {
        std._Scalar_ptr_iterator_tag result;

        return result;
    }

    internal unsafe static void DestroyUserRecordRangeTagged(MT4.UserRecord** _First, MT4.UserRecord** _Last, std.UserPtrAllocatorWrap* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {

    }

    internal unsafe static MT4.TradeRecord** ForwardTradeRecordPtrPtr(MT4.TradeRecord** _Src)
    {
        return _Src;
    }

    internal unsafe static MT4.TradeRecord*** AssignTradeRecordPtrRef(MT4.TradeRecord*** _Dest, MT4.TradeRecord** _Src)
    {

        *_Dest = _Src;
        return _Dest;
    }

    internal unsafe static MT4.TradeRecord** GetNullTradeRecordPtr(MT4.TradeRecord** A_0)
    {
        return null;
    }

    internal unsafe static std._Scalar_ptr_iterator_tag MakeTradeRecordPtrTag(MT4.TradeRecord** A_0, MT4.TradeRecord** A_1)
    {
        std._Scalar_ptr_iterator_tag result;
        return result;
    }

    internal unsafe static void DestroyTradeRecordRangeTagged(MT4.TradeRecord** _First, MT4.TradeRecord** _Last, std.TradePtrAllocatorWrap* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {

    }

    internal unsafe static MT4.UserRecord* GetUserRecordFromStreamHandle(std.StreamHandle* a)
    {
        return GetUserRecordFromCountedHandle((std.CountedHandle*) a);
    }

    internal unsafe static MT4.TradeRecord* GetTradeRecordFromWeakHandle(std.WeakHandle* a)
    {
        return GetTradeRecordFromBufferHandle((std.BufferHandle*) a);
    }

    internal unsafe static MT4.UserRecord* ForwardUserRecordValue(MT4.UserRecord* _Arg)
    {
        return _Arg;
    }

    internal unsafe static MT4.TradeRecord* ForwardTradeRecordValue(MT4.TradeRecord* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.random_access_iterator_tag* ForwardRandomAccessTagChars(std.random_access_iterator_tag* a, sbyte** A_0)
    {
        return a;
    }

    internal unsafe static long* GetNullLongPtr(std.WeakHandle A_0)
    {
        return null;
    }

    internal unsafe static MT4.TradeRecord* GetNullTradeRecordFromWeakHandle(std.WeakHandle A_0)
    {
        return null;
    }

    internal unsafe static long* GetNullLongPtrFromStreamHandle(std.StreamHandle A_0)
    {
        return null;
    }

    internal unsafe static MT4.UserRecord* GetNullUserRecordFromStreamHandle(std.StreamHandle A_0)
    {
        return null;
    }

    internal unsafe static MT4.TradeRecord* ForwardTradeRecordOut(MT4.TradeRecord* _Arg)
    {
        return _Arg;
    }

    internal unsafe static MT4.UserRecord* ForwardUserRecordOut(MT4.UserRecord* _Arg)
    {
        return _Arg;
    }

    internal static int ToUnixSecondsA(DateTime dt)
    {
        DateTime t = new DateTime(1970, 1, 1);
        TimeSpan ts = dt - t;
        return (int)ts.TotalSeconds;
    }

    internal static int ToUnixSecondsB(DateTime dt)
    {
        // Delegates to ToUnixSecondsA, with the same epoch and truncation.
        return ToUnixSecondsA(dt);
    }

    /// <summary>
    /// The handle is allocated with a null target, so the slot is valid but empty until a handler
    /// is set through SetPumpingHandlerTarget.
    /// </summary>
    internal unsafe static Elviria.MT4Net.PumpingHandler* InitPumpingHandler(Elviria.MT4Net.PumpingHandler* a)
    {
        *(void**) a = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return a;
    }

    internal unsafe static Elviria.MT4Net.PumpingDelegateHander* InitPumpingDelegateHandler(Elviria.MT4Net.PumpingDelegateHander* a)
    {
        *(void**) a = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return a;
    }

    /// <summary>
    /// Native pumping callback for interface-based handlers. The param pointer must point to a live
    /// GCHandle slot holding an IPumpingHandler. A null param ignores the event. Unknown codes are
    /// dropped silently.
    /// </summary>
    internal unsafe static void DispatchPumpingEvent(int code, int type, void* data, void* param)
    {
        if (param != null)
        {
            switch (code)
            {
                case 0:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingStart();
                    break;
                case 1:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateSymbols();
                    break;
                case 2:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateGroups();
                    break;
                case 3:
                    // User data may be null. The handler then receives null rather than a wrapper,
                    // so handlers must accept null.
                    UserRecord userRecord = null;
                    if (data != null)
                    {
                        // The wrapper is built over the native record pointer, which is only
                        // guaranteed for the duration of this callback.
                        userRecord = new UserRecord((MT4.UserRecord*)data);
                    }
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateUsers(userRecord);
                    break;
                case 4:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateOnline();
                    break;
                case 5:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateBidask();
                    break;
                case 6:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateNews();
                    break;
                case 7:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateNewsBody();
                    break;
                case 8:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateMail();
                    break;
                case 9:
                    // The trade record may be null. The type value is cast unchecked to
                    // TransactionType, so values outside the enum pass through.
                    TradeRecord tradeRecord = null;
                    if (data != null)
                    {
                        tradeRecord = new TradeRecord((MT4.TradeRecord*)data);
                    }
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateTrades(tradeRecord, (TransactionType)type);
                    break;
                case 10:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateRequests();
                    break;
                case 11:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdatePlugins();
                    break;
                case 12:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateActivation();
                    break;
                case 13:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateMargincall();
                    break;
                case 14:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingStop();
                    break;
                case 15:
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingPing();
                    break;
                case 16:
                    // Codes 16 and 6 both reach the news callback.
                    GetPumpingHandler((PumpingHandlerRef*) param).OnPumpingUpdateNews();
                    break;
            }
        }
    }

    /// <summary>
    /// Delegate-based counterpart of DispatchPumpingEvent. Each event fires only if its delegate is
    /// set, so unset events cost nothing. Codes above 15 are ignored.
    /// </summary>
    internal unsafe static void RaisePumpingEvent(int code, int type, void* data, void* param)
    {
        if (param != null)
        {
            switch (code)
            {
                case 0:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).StartHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).StartHandler();
                    }
                    break;
                case 1:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).SymbolHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).SymbolHandler();
                    }
                    break;
                case 2:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).GroupsHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).GroupsHandler();
                    }
                    break;
                case 3:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).UsersHandler != null)
                    {
                        UserRecord userRecord = null;
                        if (data != null)
                        {
                            userRecord = new UserRecord((MT4.UserRecord*)data);
                        }
                        GetDelegatesRef((PumpingDelegatesRef*) param).UsersHandler(userRecord);
                    }
                    break;
                case 4:
                    // The online event fires only when native data is present. The data itself is
                    // not passed on.
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).OnlineHandler != null && data != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).OnlineHandler();
                    }
                    break;
                case 5:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).BidaskHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).BidaskHandler();
                    }
                    break;
                case 6:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).NewsHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).NewsHandler();
                    }
                    break;
                case 7:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).NewsBodyHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).NewsBodyHandler();
                    }
                    break;
                case 8:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).MailHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).MailHandler();
                    }
                    break;
                case 9:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).TradesHandler != null)
                    {
                        TradeRecord tradeRecord = null;
                        if (data != null)
                        {
                            tradeRecord = new TradeRecord((MT4.TradeRecord*)data);
                        }
                        // Same null and unchecked cast rules as the interface path.
                        GetDelegatesRef((PumpingDelegatesRef*) param).TradesHandler(tradeRecord, (TransactionType)type);
                    }
                    break;
                case 10:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).RequestsHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).RequestsHandler();
                    }
                    break;
                case 11:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).PluginsHandler != null)
                    {
                        // The plugins delegate always receives the event code, 11, as its
                        // argument.
                        GetDelegatesRef((PumpingDelegatesRef*) param).PluginsHandler(11);
                    }
                    break;
                case 12:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).ActivationHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).ActivationHandler();
                    }
                    break;
                case 13:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).MargincallHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).MargincallHandler();
                    }
                    break;
                case 14:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).StopHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).StopHandler();
                    }
                    break;
                case 15:
                    if (GetDelegatesRef((PumpingDelegatesRef*) param).PingHandler != null)
                    {
                        GetDelegatesRef((PumpingDelegatesRef*) param).PingHandler();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Allocates a normal, non-pinned handle that keeps the handler alive while native code holds
    /// only the raw slot pointer.
    /// </summary>
    internal unsafe static msclr.ReferenceHandle* InitHandleFromPumping(msclr.ReferenceHandle* a, IPumpingHandler _ptr)
    {
        *(void**) a = GCHandle.ToIntPtr(GCHandle.Alloc(_ptr)).ToPointer();
        return a;
    }

    /// <summary>
    /// Move semantics: the source slot is emptied before the target takes the object. This keeps
    /// one object from being owned, and later disposed, by two slots.
    /// </summary>
    internal unsafe static msclr.ReferenceHandle* MoveHandleFromPumping(msclr.ReferenceHandle* a, msclr.ReferenceHandle* _right)
    {
        // The source handle is read, then cleared, then the value is installed in the target.
        IPumpingHandler pumpingHandler = GetPumpingHandler((PumpingHandlerRef*)_right);
        SetPumpingHandlerTarget((PumpingHandlerRef*)_right, null);
        ReplacePumpingHandler(a, pumpingHandler);

        return a;
    }

    internal unsafe static IPumpingHandler GetPumpingHandlerFromHandle(msclr.ReferenceHandle* a)
    {
        return GetPumpingHandler((PumpingHandlerRef*)a);
    }

    internal unsafe static msclr.ReferenceCounter* InitHandleFromDelegates(msclr.ReferenceCounter* a, PumpingDelegates _ptr)
    {
        *(void**) a = GCHandle.ToIntPtr(GCHandle.Alloc(_ptr)).ToPointer();
        return a;
    }

    /// <summary>
    /// Move semantics for delegates: the source slot is emptied and the target slot disposes
    /// whatever it held before taking the value.
    /// </summary>
    internal unsafe static msclr.ReferenceCounter* MoveHandleFromDelegates(msclr.ReferenceCounter* a, msclr.ReferenceCounter* _right)
    {
        PumpingDelegates pumpingDelegates = GetDelegatesRef((PumpingDelegatesRef*)_right);
        SetDelegatesTarget((PumpingDelegatesRef*)_right, null);
        ReplaceDelegates(a, pumpingDelegates);
        return a;
    }

    internal unsafe static PumpingDelegates GetDelegatesFromHandle(msclr.ReferenceCounter* a)
    {
        return GetDelegatesRef((PumpingDelegatesRef*)a);
    }

    internal unsafe static std.SymbolInfoPtr* AssignSymbolInfoPtr(std.SymbolInfoPtr* a, MT4.SymbolInfo* _Ptr)
    {
        *(MT4.SymbolInfo**) a = _Ptr;
        return a;
    }

    /// <summary>
    /// This slot is freed with FreeMemory, not delete. Storing memory from another allocator here
    /// breaks that pairing.
    /// </summary>
    internal unsafe static void DisposeSymbolInfoPtr(std.SymbolInfoPtr* a)
    {

        ulong num = (ulong) (*(long*) a);

        if (num != 0uL)
        {
            FreeMemory((void*) num);
        }
    }

    internal unsafe static MT4.SymbolInfo* GetSymbolInfoPtr(std.SymbolInfoPtr* a)
    {
        return *(MT4.SymbolInfo**) a;
    }

    internal unsafe static std.IntArrayPtr* AssignIntArrayPtr(std.IntArrayPtr* a, int* _Ptr)
    {
        *(int**) a = _Ptr;
        return a;
    }

    internal unsafe static void DisposeIntArrayPtr(std.IntArrayPtr* a)
    {

        ulong num = (ulong) (*(long*) a);

        if (num != 0uL)
        {
            FreeMemory((void*) num);
        }
    }

    internal unsafe static int* GetIntArrayPtrElementAt(std.IntArrayPtr* a, ulong _Idx)
    {
        // Indexes 4-byte ints. Index 3 gives base + 12. There is no bounds check.
        return (int*) ((long) (_Idx * 4uL) + *(long*) a);
    }

    internal unsafe static int* GetIntArrayPtr(std.IntArrayPtr* a)
    {
        return *(int**) a;
    }

    internal unsafe static std.TradeRecordPtr* AssignTradeRecordPtr(std.TradeRecordPtr* a, MT4.TradeRecord* _Ptr)
    {
        *(MT4.TradeRecord**) a = _Ptr;
        return a;
    }

    /// <summary>
    /// Trade record slots use delete, unlike the symbol and int slots, which use FreeMemory.
    /// </summary>
    internal unsafe static void DisposeTradeRecordPtr(std.TradeRecordPtr* a)
    {

        ulong num = (ulong) (*(long*) a);

        if (num != 0uL)
        {
            delete((void*) num);
        }
    }

    internal unsafe static MT4.TradeRecord* GetTradeRecordPtr(std.TradeRecordPtr* a)
    {
        return *(MT4.TradeRecord**) a;
    }

    /// <summary>
    /// Same move as MoveHandleFromPumping.
    /// </summary>
    internal unsafe static msclr.ReferenceHandle* MoveHandleFromPumpingB(msclr.ReferenceHandle* a, msclr.ReferenceHandle* _right)
    {
        IPumpingHandler pumpingHandler = GetPumpingHandler((PumpingHandlerRef*)_right);
        SetPumpingHandlerTarget((PumpingHandlerRef*)_right, null);
        ReplacePumpingHandler(a, pumpingHandler);
        return a;
    }

    internal unsafe static PumpingHandlerRef* InitPumpingRef(PumpingHandlerRef* a, IPumpingHandler t)
    {
        *(void**) a = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToPointer();
        return a;
    }

    internal unsafe static msclr.ReferenceCounter* MoveHandleFromDelegatesB(msclr.ReferenceCounter* a, msclr.ReferenceCounter* _right)
    {
        PumpingDelegates pumpingDelegates = GetDelegatesRef((PumpingDelegatesRef*)_right);
        SetDelegatesTarget((PumpingDelegatesRef*)_right, null);
        ReplaceDelegates(a, pumpingDelegates);

        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasDelegates(msclr.ReferenceCounter* a)
    {
        return GetDelegatesRef((PumpingDelegatesRef*)a) != null;
    }

    internal unsafe static PumpingDelegatesRef* InitDelegatesRef(PumpingDelegatesRef* a, PumpingDelegates t)
    {

        *(void**) a = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToPointer();
        return a;
    }

    /// <summary>
    /// Same free-and-zero rule as FreeHandleRef.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeDelegatesRef(PumpingDelegatesRef* a)
    {

        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        handle.Free();
        *(long*) a = 0L;
    }

    [SecuritySafeCritical]
    internal unsafe static PumpingDelegates GetDelegatesRef(PumpingDelegatesRef* a)
    {


        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        // Throws on a target of another type and returns null for an empty handle.
        return (PumpingDelegates) handle.Target;

    }

    internal unsafe static void DisposeSymbolInfoPtrB(std.SymbolInfoPtr* a)
    {

        ulong num = (ulong) (*(long*) a);

        if (num != 0uL)
        {
            FreeMemory((void*) num);
        }
    }

    internal unsafe static std.SymbolInfoPtrPair* AssignSymbolInfoPtrPair(std.SymbolInfoPtrPair* a, MT4.SymbolInfo* _Ptr)
    {
        *(MT4.SymbolInfo**) a = _Ptr;
        return a;
    }

    internal unsafe static void DisposeIntArrayPtrB(std.IntArrayPtr* a)
    {

        ulong num = (ulong) (*(long*) a);

        if (num != 0uL)
        {
            FreeMemory((void*) num);
        }
    }

    internal unsafe static std.IntArrayPtrPair* AssignIntArrayPtrPair(std.IntArrayPtrPair* a, int* _Ptr)
    {
        *(int**) a = _Ptr;
        return a;
    }

    internal unsafe static void DeallocateTradeRecordDeleterTrade(std.TradeRecordDeleter* a, MT4.TradeRecord* _Ptr)
    {

        delete((void*) _Ptr);
    }

    internal unsafe static std.TradeRecordPtrPair* AssignTradeRecordPtrPair(std.TradeRecordPtrPair* a, MT4.TradeRecord* _Ptr)
    {
        *(MT4.TradeRecord**) a = _Ptr;
        return a;
    }

    internal unsafe static std.TradeRecordDeleter* CastTradeRecordPtrPairToTradeRecordDeleter(std.TradeRecordPtrPair* a)
    {
        return (std.TradeRecordDeleter*) a;
    }

    /// <summary>
    /// Assigning the object already held is a no-op, so it is not disposed while still in use.
    /// Otherwise the old object is disposed, if it implements IDisposable, before the new one is
    /// stored.
    /// </summary>
    internal unsafe static void ReplacePumpingHandler(msclr.ReferenceHandle* a, IPumpingHandler _new_ptr)
    {
        if (GetPumpingHandler((PumpingHandlerRef*)a) != _new_ptr)
        {
            if (GetPumpingHandler((PumpingHandlerRef*)a) != null)
            {
                IDisposable disposable = GetPumpingHandler((PumpingHandlerRef*)a) as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            SetPumpingHandlerTarget((PumpingHandlerRef*)a, _new_ptr);
        }
    }

    /// <summary>
    /// Hands ownership back to the caller. The slot is left holding null, and nothing is disposed.
    /// </summary>
    internal unsafe static IPumpingHandler ReleasePumpingHandler(msclr.ReferenceHandle* a)
    {
        IPumpingHandler pumpingHandler = GetPumpingHandler((PumpingHandlerRef*)a);
        SetPumpingHandlerTarget((PumpingHandlerRef*)a, null);
        return pumpingHandler;
    }

    /// <summary>
    /// Same replace rule as ReplacePumpingHandler, applied to the delegates slot.
    /// </summary>
    internal unsafe static void ReplaceDelegates(msclr.ReferenceCounter* a, PumpingDelegates _new_ptr)
    {
        if (GetDelegatesRef((PumpingDelegatesRef*)a) != _new_ptr)
        {
            if (GetDelegatesRef((PumpingDelegatesRef*)a) != null)
            {
                IDisposable disposable = (GetDelegatesRef((PumpingDelegatesRef*)a) as IDisposable);
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            SetDelegatesTarget((PumpingDelegatesRef*)a, _new_ptr);
        }
    }

    /// <summary>
    /// Hands ownership back to the caller without disposing, and leaves the slot null.
    /// </summary>
    internal unsafe static PumpingDelegates ReleaseDelegates(msclr.ReferenceCounter* a)
    {
        PumpingDelegates pumpingDelegates = GetDelegatesRef((PumpingDelegatesRef*)a);
        SetDelegatesTarget((PumpingDelegatesRef*)a, null);
        return pumpingDelegates;
    }

    internal unsafe static std.SymbolInfoDeleter* ForwardSymbolInfoDeleter(std.SymbolInfoDeleter* a)
    {
        return a;
    }

    internal unsafe static void DeallocateSymbolInfoDeleterSymbol(std.SymbolInfoDeleter* a, MT4.SymbolInfo* _Ptr)
    {

        FreeMemory(_Ptr);
    }

    internal unsafe static std.SymbolInfoDeleter* CastSymbolInfoPtrPairToSymbolInfoDeleter(std.SymbolInfoPtrPair* a)
    {
        return (std.SymbolInfoDeleter*) a;
    }

    internal unsafe static std.IntArrayDeleter* ForwardIntArrayDeleter(std.IntArrayDeleter* a)
    {
        return a;
    }

    internal unsafe static void DeallocateIntArrayDeleterInt(std.IntArrayDeleter* a, int* _Ptr)
    {

        FreeMemory(_Ptr);
    }

    internal unsafe static std.IntArrayDeleter* CastIntArrayPtrPairToIntArrayDeleter(std.IntArrayPtrPair* a)
    {
        return (std.IntArrayDeleter*) a;
    }

    internal unsafe static std.TradeRecordDeleter* ForwardTradeRecordDeleter(std.TradeRecordDeleter* a)
    {
        return a;
    }
    /// <summary>
    /// Changes the target in place. The handle value in the slot stays the same, so native code
    /// holding the slot sees the new object.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static PumpingHandlerRef* SetPumpingHandlerTarget(PumpingHandlerRef* a, IPumpingHandler t)
    {

        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        handle.Target = t;
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static PumpingDelegatesRef* SetDelegatesTarget(PumpingDelegatesRef* a, PumpingDelegates t)
    {

        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        handle.Target = t;
        return a;
    }

    /// <summary>
    /// Same conversion as ToUnixSeconds.
    /// </summary>
    internal static int ToUnixSecondsC(DateTime dt)
    {
        DateTime t = new DateTime(1970, 1, 1);
        TimeSpan ts = dt - t;
        return (int)ts.TotalSeconds;
    }

    /// <summary>
    /// Connects, logs in, then prints every group with its security entries and margin entries.
    /// Nothing is printed when the connection fails.
    /// </summary>
    internal static void UseWrapper()
    {
        MT4Manager manager = new MT4Manager();
        if (manager.Connect(CheckerServer()))
        {
            if (manager.Login(1, "MANAGER_PASSWORD"))
            {
                Console.WriteLine("Logged in OK");
                ConGroupArray groups = manager.GroupsGet();
                IEnumerator<ConGroup> groupEnumerator = groups.GetEnumerator();
                while (groupEnumerator.MoveNext())
                {
                    ConGroup group = groupEnumerator.Current;
                    Console.WriteLine(group);
                    Console.WriteLine("Begin Security Group Info");
                    IEnumerator<GroupSecurity> securityEnumerator = group.SecGroups.GetEnumerator();
                    while (securityEnumerator.MoveNext())
                    {
                        GroupSecurity security = securityEnumerator.Current;
                        Console.WriteLine(security);
                    }
                    Console.WriteLine("End Security Group Info\n");
                    IEnumerator<GroupMargin> marginEnumerator = group.SecMargins.GetEnumerator();
                    while (marginEnumerator.MoveNext())
                    {
                        GroupMargin margin = marginEnumerator.Current;
                        Console.WriteLine(margin);
                    }
                    // The margin section closes with the same marker text as the security section.
                    Console.WriteLine("End Security Group Info\n");
                }
                // The count is printed after the loop, so it appears only when login succeeded.
                Console.WriteLine("Got " + groups.Length + " groups");
            }
            else
            {
                Console.WriteLine("Could not login");
            }
        }
    }

    /// <summary>
    /// Stores the int in the first field and returns the same pointer.
    /// </summary>
    internal unsafe static Param* InitParam(Param* c, int a)
    {
        *(int*) c = a;
        return c;
    }

    /// <summary>
    /// Prints a label per event code and ignores the other arguments. Codes outside 0 to 15 print
    /// nothing.
    /// </summary>
    internal unsafe static void PumpingNotify(int code, int type, void* data, void* param)
    {
        switch (code)
        {
            case 0:
                Console.WriteLine("START PUMPING");
                break;
            case 1:
                Console.WriteLine("SYMBOLS");
                break;
            case 2:
                Console.WriteLine("GROUPS");
                break;
            case 3:
                Console.WriteLine("USERS");
                break;
            case 4:
                Console.WriteLine("ONLINE");
                break;
            case 5:
                Console.WriteLine("BIDASK");
                break;
            case 6:
                Console.WriteLine("NEWS");
                break;
            case 7:
                Console.WriteLine("NEWS_BODY");
                break;
            case 8:
                Console.WriteLine("MAIL");
                break;
            case 9:
                Console.WriteLine("TRADES");
                break;
            case 10:
                Console.WriteLine("REQUESTS");
                break;
            case 11:
                Console.WriteLine("PLUGINS");
                break;
            case 12:
                Console.WriteLine("ACTIVATION");
                break;
            case 13:
                Console.WriteLine("MARGINCALL");
                break;
            case 14:
                Console.WriteLine("STOP PUMPING");
                break;
            case 15:
                Console.WriteLine("PING");
                break;
        }
    }

    internal static void useManagerCommands()
    {
        Console.WriteLine("Going to run some manager commands");
        MT4Manager manager = new MT4Manager();
        if (!manager.Connect(CheckerServer()))
        {
            Console.WriteLine("Connection failed!");
        }
        else if (!manager.Login(1, "MANAGER_PASSWORD"))
        {
            Console.WriteLine("Login failed!");
        }
        else
        {
            Console.WriteLine("Good to go!");
            // Loads margin levels for one named group and prints how many came back.
            MarginLevelArray marginLevels = MT4ManagerExtensions.LoadGroupMargin(manager, "demoforex");
            Console.WriteLine("Got data: {0}", (object)marginLevels.Length);
            string text = "<St><Ver>1</Ver><Cmd>MLOGIN_REQ</Cmd><Own>LogonDataManager</Own><UID>UID_PLACEHOLDER</UID>" + "<MLog>17894</MLog><Pwd>MANAGER_PASSWORD</Pwd></St>";
            // Sends the raw command string through the extension method and prints the reply as
            // text.
            Console.WriteLine(MT4ManagerExtensions.GenericExternalStringCommand(manager, text));
        }
    }

    internal static int Main(string[] args)
    {
        // The worker thread runs the checks while the main thread blocks on a key press. Returning
        // 0 does not wait for the worker to finish.
        new Thread(CheckerThread.ThreadProc).Start();
        Console.ReadKey();
        return 0;
    }

    internal unsafe static std.IntArrayPtr* ResetIntArrayPtr(std.IntArrayPtr* a)
    {

        *((long*) a) = 0L;
        return a;
    }

    /// <summary>
    /// Frees the old block before storing the new pointer. Passing the pointer already held frees
    /// it and then stores a dangling pointer.
    /// </summary>
    internal unsafe static void ReplaceIntArrayPtr(std.IntArrayPtr* a, int* _Ptr)
    {

        ulong num = (ulong) (*(long*) a);

        if (num != 0uL)
        {
            FreeMemory((void*) num);
        }

        *(int**) a = _Ptr;
    }

    internal unsafe static int CopyToRecord12Plain(CharBuffers.Chars12* _Dest, sbyte* _Source)
    {

        // The whole source must fit in 12 bytes, including the terminator.
        return strcpy_s((sbyte*) _Dest, 12uL, _Source);
    }

    internal unsafe static int CopyToRecord32Plain(CharBuffers.Chars32* _Dest, sbyte* _Source)
    {

        return strcpy_s((sbyte*) _Dest, 32uL, _Source);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeDllMainAttached()
    {
        // The reason value uint.MaxValue marks "not set". The checks below compare against 1 for
        // process attach and 0 for process detach.
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeDllMainProcessAttach()
    {
        return __native_dllmain_reason == 1u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeDllMainProcessDetach()
    {
        return __native_dllmain_reason == 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeDllMainValid()
    {
        // True when the reason is unset or is neither attach nor detach.
        return __native_dllmain_reason == uint.MaxValue || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u);
    }

    internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleSupport.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new ModuleSupport.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadExceptionWithInner(string errorMessage, Exception innerException)
    {
        throw new ModuleSupport.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUnloadHandler(EventHandler handler)
    {
        ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [SecuritySafeCritical]
    internal unsafe static int KeepAliveCookie(void* cookie)
    {
        // Only keeps a constant reachable. The cookie argument is ignored and the result is always
        // 0.
        GC.KeepAlive(2147483647);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunExitCallbacks()
    {
        // Exit callbacks run either in the default domain with no domain exit pending, or when
        // native startup has completed, no native exit is pending, and the startup state is back
        // to uninitialized.
        return IsDefaultDomain() && !AppDomainExitPending || IsNativeInitialized() && !NativeExitPending && __native_startup_state == __enative_startup_state.__uninitialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUnloadPending()
    {
        return UnloadPendingFlag;
    }

    internal static void ResetUnloadCounter()
    {
        UnloadRequested = 0;
    }

    internal static void ResetExitSignal()
    {
        ExitSignaled = 0;
    }

    internal static void ClearInitFlag()
    {
        IsInitialized = false;
    }

    internal static void ResetModuleInitState()
    {
        ModuleInitState = ModuleSupport.Progress.State.NotStarted;
    }

    internal static void ResetInitStateC()
    {
        InitStateC = ModuleSupport.Progress.State.NotStarted;
    }

    internal static void ResetInitStateD()
    {
        InitStateD = ModuleSupport.Progress.State.NotStarted;
    }

    internal static void ResetInitStateB()
    {
        InitStateB = ModuleSupport.Progress.State.NotStarted;
    }

    [SecurityCritical]
    internal unsafe static void FailAppDomainInit(ModuleSupport.LanguageSupport* a)
    {
        // Records the message first so that, if default-domain initialisation throws, the load
        // failure reports this stage.
        SetErrorMessage((ErrorMessageRef*) a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FailUnloadRegistration(ModuleSupport.LanguageSupport* a)
    {
        // Records the message before registering, so a failure during registration is reported
        // against this stage.
        SetErrorMessage((ErrorMessageRef*) a, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(OnDomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal unsafe static int RunExitCleanup(void* cookie)
    {
        // The order matters: managed exit callbacks run first, then the C runtime is torn down
        // only if this module started it. The startup state is reset so a later start is not
        // skipped.
        _exit_callback();
        AppDomainExitPending = false;
        if (CrtStarted)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            CrtStarted = false;
        }
        NativeExitPending = false;

        return 0;
    }

    [SecurityCritical]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        // Runs the exit work at most once per domain. The exchange lets only the first caller past
        // the flag, and it acts only when an unload was requested.
        if (UnloadRequested != 0 && Interlocked.Exchange(ref ExitSignaled, 1) == 0)
        {
            // The counter is decremented before the app-domain callbacks run. Process-level exit
            // runs only when this was the last loaded instance of the module, that is, when the
            // count reaches zero.
            bool flag = Interlocked.Decrement(ref ModuleRefCount) == 0;
            RunAppExitCallback();
            if (flag)
            {
                RunProcessExit();
            }
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void HandleUnloadFailure(ModuleSupport.LanguageSupport* a, Exception innerException)
    {
        try
        {
            // Undoes the increment made in LoadNativeModule, so a failed load does not leave the
            // module counted as loaded. Process-level exit runs only if the count drops to zero.
            bool flag = Interlocked.Decrement(ref ModuleRefCount) == 0;
            RunAppExitCallback();
            if (flag)
            {
                RunProcessExit();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedLoadException(innerException, nestedException);
        }
    }

    [SecurityCritical]
    internal unsafe static ModuleSupport.LanguageSupport* InitLanguageSupportHandle(ModuleSupport.LanguageSupport* a)
    {
        AllocateErrorMessageHandle((ErrorMessageRef*) a);
        return a;
    }

    [SecurityCritical]
    internal unsafe static void FreeLanguageSupportHandle(ModuleSupport.LanguageSupport* a)
    {
        FreeErrorMessageHandle((ErrorMessageRef*) a);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void LoadNativeModule(ModuleSupport.LanguageSupport* a)
    {
        bool flag = false;
        // The increment sits in the finally block of a constrained region, so a thread abort
        // cannot fall between the increment and setting the flag. The catch below relies on the
        // flag to know whether a decrement is owed.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The message is set before any work starts. If InitializeModule throws, the caught
            // exception is reported with this text.
            SetErrorMessage((ErrorMessageRef*) a, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref ModuleRefCount);
                flag = true;
            }
            InitializeModule(a);
        }
        catch (Exception innerException)
        {
            // Cleanup runs only when the reference count was actually raised. Otherwise the
            // decrement would push the count below its true value.
            if (flag)
            {
                HandleUnloadFailure(a, innerException);
            }
            // This always throws, so a failed load never returns normally to the caller.
            ThrowModuleLoadExceptionWithInner(GetErrorMessage((ErrorMessageRef*) a), innerException);
        }
    }

    /// <summary>
    /// Creates an empty handle that later holds the load error text. It must be freed with
    /// FreeErrorMessageHandle.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static ErrorMessageRef* AllocateErrorMessageHandle(ErrorMessageRef* a)
    {

        *(void**) a = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeErrorMessageHandle(ErrorMessageRef* a)
    {

        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        handle.Free();
        *(long*) a = 0L;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ErrorMessageRef* SetErrorMessage(ErrorMessageRef* a, string t)
    {

        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        handle.Target = t;
        return a;
    }

    [SecuritySafeCritical]
    internal unsafe static string GetErrorMessage(ErrorMessageRef* a)
    {


        GCHandle handle = (GCHandle) new IntPtr(*(void**) a);
        // Returns null if no message was ever set.
        return (string) handle.Target;

    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ValueType GetStoredValue()
    {
        // Returns null when no handle has been stored. Otherwise it wraps the raw pointer back
        // into a GCHandle value.
        if (ValueHandle != null)
        {
            return GCHandle.FromIntPtr(new IntPtr(ValueHandle));
        }
        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void SetStoredValue(object value)
    {
        // The old handle pointer is cleared without being freed before the new object is stored.
        ValueHandle = null;
        StoreLockObject(value);
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLockObject()
    {
        return GetLockObject() != null;
    }

    /// <summary>
    /// Initialisation calls may nest. The lock object is created on the first entry, and the depth
    /// is counted so only the outermost exit releases it.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterInitDepth()
    {
        if (!HasLockObject())
        {
            SetStoredValue(new object());
            // The depth is reset only when a fresh lock object is created, so a leftover count
            // from an earlier cycle does not carry over.
            InitDepth = 0;
        }
        InitDepth += 1;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitInitDepth()
    {
        // Calls must pair one-to-one with EnterInitDepth. An extra exit releases the lock object
        // while another caller still expects it.
        InitDepth -= 1;
        if (0 == InitDepth)
        {
            ReleaseLockObject();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        // GetLockObject must return an object here. Use TryEnterLock when it may be missing.
        Monitor.Enter(GetLockObject());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockObject());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        // Returns false, and takes no lock, when no lock object exists yet.
        bool result = false;
        if (HasLockObject())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        // Releases the lock only when a lock object exists, mirroring TryEnterLock.
        bool result = false;
        if (HasLockObject())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnterAndCheckLock()
    {
        EnterInitDepth();
        return HasLockObject();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LeaveInitDepth()
    {
        ExitInitDepth();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        // The exit list is set up only when the lock object is available after entering.
        if (EnterAndCheckLock())
        {
            // 256 bytes hold 32 pointer-sized entries (256 / 8 = 32), which matches the size
            // recorded below.
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            // The begin pointer is stored encoded. Readers must decode it before use, and the end
            // pointer starts equal to it, meaning the list is empty.
            OnExitBegin = (delegate*<void>*) EncodePointer(intPtr.ToPointer());
            OnExitEnd = OnExitBegin;
            ExitListSize = 32uL;
            result = 1;
        }

        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        // Same layout as _initatexit_m, but for the per-domain list. This version reports success
        // even when the lock check fails.
        if (EnterAndCheckLock())
        {
            __onexitbegin_app_domain = (delegate*<void>*) EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }

        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ModuleSupport.ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        // The token is read as a metadata method token of this module and resolved to a callable
        // native entry point.
        return (delegate*<void*>) GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer().ToPointer();
    }
}
