namespace Elviria.MT4Net
{
    public partial class GroupSecurity
    {
        public unsafe GroupSecurity(MT4.ConGroupSec* record) { m_group_security = record; }
    }

    public partial class GroupSecurityArray
    {
        internal unsafe GroupSecurityArray(MT4.ConGroupSec* block, int size) { m_group_security_array = block; m_array_size = size; }

        /// <summary>
        /// A copy of the record, owned by the returned wrapper.
        /// </summary>
        public unsafe GroupSecurity this[int index] => new GroupSecurity(Module1.CopyRecord(m_group_security_array, index, m_array_size));
    }
}
