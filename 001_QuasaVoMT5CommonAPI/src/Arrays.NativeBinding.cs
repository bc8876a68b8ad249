namespace QuasaVo.MT5CommonAPI
{
    // The array bases on NativeArrayBase, with their Release, and the constructors of the arrays.
    public unsafe partial class AccountArrayHandle : NativeArrayBase<CIMTAccount>
    {
        /// <summary>
        /// Release takes the field by ref, so it acts on the pointer stored in this array.
        /// </summary>
        public void Release() => NativeObject.Release(ref m_this);
        /// <summary>
        /// This is read on every access, so the base class always sees the current m_this,
        /// including after Release.
        /// </summary>
        private protected override void* ArrayNative => m_this;
        private protected override CIMTAccount Wrap(void* element) => new CIMTAccount((IMTAccount*)element);
        /// <summary>
        /// This is the inverse of Wrap. It hands the native pointer of a wrapped element back to
        /// the native array.
        /// </summary>
        private protected override void* ElementNative(CIMTAccount element) => element.GetNative();
    }

    public unsafe partial class SubscriptionArrayBase : NativeArrayBase<CIMTSubscription>
    {
        /// <summary>
        /// No Release here, because SubscriptionArrayBase declares it next to Dispose.
        /// </summary>
        private protected override void* ArrayNative => m_this;
        private protected override CIMTSubscription Wrap(void* element) => new CIMTSubscription((IMTSubscription*)element);
        private protected override void* ElementNative(CIMTSubscription element) => element.GetNative();
    }

    public unsafe partial class SubscriptionHistoryArrayBase : NativeArrayBase<CIMTSubscriptionHistory>
    {
        public void Release() => NativeObject.Release(ref m_this);
        private protected override void* ArrayNative => m_this;
        private protected override CIMTSubscriptionHistory Wrap(void* element) => new CIMTSubscriptionHistory((IMTSubscriptionHistory*)element);
        private protected override void* ElementNative(CIMTSubscriptionHistory element) => element.GetNative();
    }

    public unsafe partial class CIMTAccountArray
    {
        public CIMTAccountArray(IMTAccountArray* ptr) : base(ptr) { }
    }

    public unsafe partial class CIMTSubscriptionArray
    {
        public CIMTSubscriptionArray(IMTSubscriptionArray* ptr) : base(ptr) { }
    }

    public unsafe partial class CIMTSubscriptionHistoryArray
    {
        public CIMTSubscriptionHistoryArray(IMTSubscriptionHistoryArray* ptr) : base(ptr) { }
    }
}
