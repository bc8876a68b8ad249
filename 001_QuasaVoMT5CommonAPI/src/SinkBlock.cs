using System;
using System.Runtime.InteropServices;

namespace QuasaVo.MT5CommonAPI
{
    /// <summary>
    /// Builds the native sink blocks (CNative*Sink): the vtable pointer, then one callback pointer
    /// per delegate, in the delegates' field order. The vtable functions take the block as self and
    /// call the callback of their slot (slot orders in NativeTypes.cs). Blocks come from
    /// NativeMemory.Alloc; the sink handles free them with Module1.delete / NativeAllocator.Delete.
    /// </summary>
    internal static unsafe class SinkBlock
    {
        /// <summary> Vtable of the group, symbol, automation, common and email sinks. </summary>
        internal static readonly void** Config = Table(
            (delegate* unmanaged<void**, void*, void>)&Record0, (delegate* unmanaged<void**, void*, void>)&Record1,
            (delegate* unmanaged<void**, void*, void>)&Record2, (delegate* unmanaged<void**, ulong, void>)&Clean,
            (delegate* unmanaged<void**, void>)&Sync);

        /// <summary> Vtable of the account sink. </summary>
        internal static readonly void** Account = Table(
            (delegate* unmanaged<void**, void*, void*, void>)&Account0, (delegate* unmanaged<void**, void*, void*, void>)&Account1,
            (delegate* unmanaged<void**, void*, void*, void>)&Account2, (delegate* unmanaged<void**, void*, void*, void>)&Account3);

        /// <summary> Vtable of the book sink: its one slot takes a pointer, as a record sink's first slot does. </summary>
        internal static readonly void** Book = Table((delegate* unmanaged<void**, void*, void>)&Record0);

        /// <summary> Allocates a sink block of 8 + 8 * callbacks.Length bytes and stores it in sink. </summary>
        internal static MTRetCode Register<T>(out T* sink, void** vtable, params Delegate[] callbacks) where T : unmanaged
        {
            void** block = (void**)NativeMemory.Alloc((nuint)(sizeof(void*) * (1 + callbacks.Length)));
            block[0] = vtable;
            for (int i = 0; i < callbacks.Length; i++)
                block[1 + i] = (void*)Marshal.GetFunctionPointerForDelegate(callbacks[i]);
            sink = (T*)block;
            return MTRetCode.MT_RET_OK;
        }

        private static void** Table(params void*[] functions)
        {
            void** table = (void**)NativeMemory.Alloc((nuint)(sizeof(void*) * functions.Length));
            for (int i = 0; i < functions.Length; i++)
                table[i] = functions[i];
            return table;
        }

        [UnmanagedCallersOnly] private static void Record0(void** self, void* record) => ((delegate* unmanaged<void*, void>)self[1])(record);
        [UnmanagedCallersOnly] private static void Record1(void** self, void* record) => ((delegate* unmanaged<void*, void>)self[2])(record);
        [UnmanagedCallersOnly] private static void Record2(void** self, void* record) => ((delegate* unmanaged<void*, void>)self[3])(record);
        [UnmanagedCallersOnly] private static void Clean(void** self, ulong id) => ((delegate* unmanaged<ulong, void>)self[4])(id);
        [UnmanagedCallersOnly] private static void Sync(void** self) => ((delegate* unmanaged<void>)self[5])();

        [UnmanagedCallersOnly] private static void Account0(void** self, void* account, void* group) => ((delegate* unmanaged<void*, void*, void>)self[1])(account, group);
        [UnmanagedCallersOnly] private static void Account1(void** self, void* account, void* group) => ((delegate* unmanaged<void*, void*, void>)self[2])(account, group);
        [UnmanagedCallersOnly] private static void Account2(void** self, void* account, void* group) => ((delegate* unmanaged<void*, void*, void>)self[3])(account, group);
        [UnmanagedCallersOnly] private static void Account3(void** self, void* account, void* group) => ((delegate* unmanaged<void*, void*, void>)self[4])(account, group);
    }
}
