namespace QuasaVo.MT5CommonAPI
{
    /// <summary>
    /// The calls of the native arrays (IMTAccountArray, IMTSubscriptionArray,
    /// IMTSubscriptionHistoryArray; slot order in NativeTypes.cs), shared by the three array bases.
    /// A base names its native array and wraps and unwraps its elements.
    /// </summary>
    public abstract unsafe class NativeArrayBase<TElement> where TElement : class
    {
        private protected abstract void* ArrayNative { get; }

        private protected abstract TElement Wrap(void* element);

        private protected abstract void* ElementNative(TElement element);

        public MTRetCode Assign(NativeArrayBase<TElement> source) => CallPtr(1, source.ArrayNative);

        public MTRetCode Clear() => (MTRetCode)((delegate* unmanaged<void*, uint>)Slot(2))(ArrayNative);

        public MTRetCode Add(NativeArrayBase<TElement> source) => CallPtr(3, source.ArrayNative);

        /// <summary> The array takes the element's native object. </summary>
        public MTRetCode Add(TElement element) => CallPtr(4, ElementNative(element));

        public MTRetCode AddCopy(NativeArrayBase<TElement> source) => CallPtr(5, source.ArrayNative);

        public MTRetCode AddCopy(TElement element) => CallPtr(6, ElementNative(element));

        public MTRetCode Delete(uint pos) => (MTRetCode)((delegate* unmanaged<void*, uint, uint>)Slot(7))(ArrayNative, pos);

        /// <summary> Takes the element out of the array; the caller owns it (null when there is none). </summary>
        public TElement Detach(uint pos) => CallElement(8, pos);

        public MTRetCode Update(uint pos, TElement element) => CallAt(9, pos, ElementNative(element));

        public MTRetCode UpdateCopy(uint pos, TElement element) => CallAt(10, pos, ElementNative(element));

        public MTRetCode Shift(uint pos, int shift) => (MTRetCode)((delegate* unmanaged<void*, uint, int, uint>)Slot(11))(ArrayNative, pos, shift);

        public uint Total() => ((delegate* unmanaged<void*, uint>)Slot(12))(ArrayNative);

        /// <summary> The element at index, still owned by the array (null when there is none). </summary>
        public TElement Next(uint index) => CallElement(13, index);

        public TElement[] ToArray()
        {
            TElement[] elements = new TElement[Total()];
            for (uint i = 0; i < elements.Length; i++)
                elements[i] = Next(i);
            return elements;
        }

        private void* Slot(int slot) => NativeObject.Slot(ArrayNative, slot);

        private MTRetCode CallPtr(int slot, void* arg) => (MTRetCode)((delegate* unmanaged<void*, void*, uint>)Slot(slot))(ArrayNative, arg);

        private MTRetCode CallAt(int slot, uint pos, void* arg) => (MTRetCode)((delegate* unmanaged<void*, uint, void*, uint>)Slot(slot))(ArrayNative, pos, arg);

        private TElement CallElement(int slot, uint pos)
        {
            void* element = ((delegate* unmanaged<void*, uint, void*>)Slot(slot))(ArrayNative, pos);
            return element == null ? null : Wrap(element);
        }
    }
}
