using System.Runtime.InteropServices;
using QuasaVo.MT5CommonAPI;

namespace Elviria.Tests;

/// <summary>
/// Native objects the MT5Common tests hand to 001's wrappers, with vtables of [UnmanagedCallersOnly]
/// functions in 001's slot order (NativeTypes.cs). One layout serves a record (Released), an
/// array (Count, Items) and a byte stream (Count bytes of Data, read from Pos).
/// </summary>
public static unsafe class MT5CommonFakes
{
    /// <summary>
    /// Items holds at most 8 elements and Data at most 256 bytes. Count is the element count for an
    /// array and the byte count for a stream.
    /// </summary>
    public struct Obj { public void** Vtbl; public int Released; public uint Count, Pos; public fixed long Items[8]; public fixed byte Data[256]; }

    /// <summary>
    /// Each table has its slot count as size. Slot 0 is always Release, and any slot never set
    /// stays null.
    /// </summary>
    private static readonly void** ObjectVtbl = Table(1), ArrayVtbl = Table(14), StreamVtbl = Table(4);

    static MT5CommonFakes()
    {
        ArrayVtbl[4] = (delegate* unmanaged<Obj*, void*, uint>)&Add;
        ArrayVtbl[8] = (delegate* unmanaged<Obj*, uint, void*>)&Detach;
        // The array's Total and the stream's Len share one function, since both only return Count.
        ArrayVtbl[12] = StreamVtbl[1] = (delegate* unmanaged<Obj*, uint>)&Count;
        ArrayVtbl[13] = (delegate* unmanaged<Obj*, uint, void*>)&Next;
        StreamVtbl[2] = (delegate* unmanaged<Obj*, char*, uint>)&AddStr;
        StreamVtbl[3] = (delegate* unmanaged<Obj*, byte*, uint, uint>)&Read;
    }

    public static Obj* Object() => New(ObjectVtbl);
    public static Obj* Array() => New(ArrayVtbl);
    public static Obj* Stream() => New(StreamVtbl);

    private static Obj* New(void** vtbl)
    {
        Obj* o = (Obj*)NativeMemory.AllocZeroed((nuint)sizeof(Obj));
        o->Vtbl = vtbl;
        return o;
    }

    private static void** Table(int slots)
    {
        void** t = (void**)NativeMemory.AllocZeroed((nuint)(slots * sizeof(void*)));
        t[0] = (delegate* unmanaged<Obj*, void>)&Release;
        return t;
    }

    /// <summary>
    /// This counts calls instead of freeing anything, so tests can check that a wrapper releases
    /// exactly once.
    /// </summary>
    [UnmanagedCallersOnly] private static void Release(Obj* o) => o->Released++;
    [UnmanagedCallersOnly] private static uint Count(Obj* o) => o->Count;
    [UnmanagedCallersOnly] private static void* Next(Obj* o, uint i) => i < o->Count ? (void*)o->Items[i] : null;

    [UnmanagedCallersOnly]
    private static uint Add(Obj* o, void* element)
    {
        o->Items[o->Count++] = (long)element;
        return (uint)MTRetCode.MT_RET_OK;
    }

    [UnmanagedCallersOnly]
    private static void* Detach(Obj* o, uint i)
    {
        void* element = (void*)o->Items[i];
        // Count is lowered first so the loop moves items i+1 to Count-1 down by one. Removing
        // index 0 of 2 leaves the second item at index 0.
        for (o->Count--; i < o->Count; i++)
            o->Items[i] = o->Items[i + 1];
        return element;
    }

    [UnmanagedCallersOnly]
    private static uint AddStr(Obj* o, char* str)
    {
        // This appends UTF-16 bytes at offset Count, so "ab" adds 4 bytes.
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(new string(str));
        bytes.CopyTo(new Span<byte>(o->Data + o->Count, bytes.Length));
        o->Count += (uint)bytes.Length;
        return (uint)MTRetCode.MT_RET_OK;
    }

    [UnmanagedCallersOnly]
    private static uint Read(Obj* o, byte* buffer, uint len)
    {
        // Pos never passes Count, so the unsigned difference cannot wrap. A short read fails and
        // leaves Pos where it was.
        if (o->Count - o->Pos < len)
            return (uint)MTRetCode.MT_RET_ERR_DATA;
        Buffer.MemoryCopy(o->Data + o->Pos, buffer, len, len);
        o->Pos += len;
        return (uint)MTRetCode.MT_RET_OK;
    }
}
