// Stand-in for the native byte stream the MT5 manager API hands out (CustomCreateStream): a block
// from NativeMemory whose first field is the vtable, slot order per 001's IMTByteStream
// (0 Release, 1 Len, 2 AddStr, 3 Read), so that 001's CIMTByteStream does the work through it.
using System;
using System.Runtime.InteropServices;
using QuasaVo.MT5CommonAPI;

namespace QuasaVo.MT5ManagerAPI
{
    internal static unsafe class ManagerByteStreamNative
    {
        private struct StreamBlock
        {
            public void** lpVtbl;
            public byte* data;
            public uint length;
            public uint capacity;
            public uint readPos;
        }

        private static readonly void** vtable = CreateVtable();

        private static void** CreateVtable()
        {
            var v = (void**)NativeMemory.Alloc(4, (nuint)sizeof(void*));
            v[0] = (delegate* unmanaged<IMTByteStream*, void>)&Release;
            v[1] = (delegate* unmanaged<IMTByteStream*, uint>)&Len;
            v[2] = (delegate* unmanaged<IMTByteStream*, char*, uint>)&AddStr;
            v[3] = (delegate* unmanaged<IMTByteStream*, void*, uint, uint>)&Read;
            return v;
        }

        public static IMTByteStream* Create()
        {
            var block = (StreamBlock*)NativeMemory.AllocZeroed((nuint)sizeof(StreamBlock));
            block->lpVtbl = vtable;
            return (IMTByteStream*)block;
        }

        [UnmanagedCallersOnly]
        private static void Release(IMTByteStream* self)
        {
            var block = (StreamBlock*)self;
            NativeMemory.Free(block->data);
            NativeMemory.Free(block);
        }

        [UnmanagedCallersOnly]
        private static uint Len(IMTByteStream* self)
        {
            return ((StreamBlock*)self)->length;
        }

        /// <summary>Appends the NUL-terminated UTF-16 string's bytes without the terminator.</summary>
        [UnmanagedCallersOnly]
        private static uint AddStr(IMTByteStream* self, char* str)
        {
            var block = (StreamBlock*)self;
            uint bytes = (uint)MemoryMarshal.CreateReadOnlySpanFromNullTerminated(str).Length * sizeof(char);
            if (block->length + bytes > block->capacity)
            {
                uint capacity = Math.Max(block->capacity * 2, block->length + bytes);
                block->data = (byte*)NativeMemory.Realloc(block->data, capacity);
                block->capacity = capacity;
            }
            Buffer.MemoryCopy(str, block->data + block->length, bytes, bytes);
            block->length += bytes;
            return (uint)MTRetCode.MT_RET_OK;
        }

        /// <summary>Copies the next len bytes and advances; MT_RET_ERR_DATA when fewer remain.</summary>
        [UnmanagedCallersOnly]
        private static uint Read(IMTByteStream* self, void* buf, uint len)
        {
            var block = (StreamBlock*)self;
            if (block->length - block->readPos < len)
            {
                return (uint)MTRetCode.MT_RET_ERR_DATA;
            }
            Buffer.MemoryCopy(block->data + block->readPos, buf, len, len);
            block->readPos += len;
            return (uint)MTRetCode.MT_RET_OK;
        }
    }
}
