namespace QuasaVo.MT5CommonAPI
{
    /// <summary> Calls into native objects through their vtables (slot orders in NativeTypes.cs). </summary>
    internal static unsafe class NativeObject
    {
        /// <summary>
        /// Calls the object's Release (slot 0) once and forgets the pointer, so a second call,
        /// and a second Dispose, does nothing.
        /// </summary>
        internal static void Release<T>(ref T* obj) where T : unmanaged
        {
            void* self = obj;
            if (self == null)
                return;
            obj = null;
            ((delegate* unmanaged<void*, void>)Slot(self, 0))(self);
        }

        /// <summary> Function pointer in the given vtable slot of a native object. </summary>
        internal static void* Slot(void* self, int slot)
        {
            return (*(void***)self)[slot];
        }
    }
}
