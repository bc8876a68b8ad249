/*
 * Wraps native plugin structures (plugin info, plugin configuration, plugin parameters, group
 * command info) and the trade record array in managed classes. Each class owns a single native
 * pointer. Most expose that pointer through ToAPI so callers can hand the native struct to native
 * calls, and they read text fields straight from the struct's start. Array wrappers pair a native
 * block with a count or a native container and enumerate it through private enumerator classes.
 * Each wrapper frees its native memory in Dispose, using Module1.delete for single structs and
 * Module1.FreeMemory for the configuration array.
 */
using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Elviria.MT4Net
{
    /// <summary>
    /// Owns one native plugin info record. ToAPI hands out the pointer without transferring
    /// ownership.
    /// </summary>
    public class PluginInfo : IDisposable
    {
        // Fields
        private unsafe MT4.PluginInfo* m_plugin_info;

        unsafe public string Name
        {
            get
            {
                // Decodes bytes from the struct's start up to the first zero byte, so the name
                // must be the record's first field.
                return new string((sbyte*)m_plugin_info);
            }
        }

        // CPP_DESCRIPTION: Cast from managed to native structure. 
        unsafe public MT4.PluginInfo* ToAPI()
        {
            // The returned pointer stays owned by this wrapper and is nulled once Dispose deletes
            // the record, so callers must not keep it beyond the wrapper's lifetime.
            return m_plugin_info;
        }

        private unsafe void DestroyNative()
        {
            Module1.delete(m_plugin_info);
            m_plugin_info = null;
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_plugin_info);
            m_plugin_info = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the record the same way and leave the pointer null.
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class ConPlugin : IDisposable
    {
        // Fields
        private unsafe MT4.ConPlugin* m_con_plugin;

        public unsafe String File
        {
            get
            {
                // File is read from offset zero of the native plugin record, ending at the first
                // zero byte.
                return new string((sbyte*)m_con_plugin);
            }
        }

        // CPP_DESCRIPTION: Cast from managed to native structure.
        unsafe public MT4.ConPlugin* ToAPI()
        {
            return m_con_plugin;
        }

        private unsafe void DestroyNative()
        {
            Module1.delete(m_con_plugin);
            m_con_plugin = null;
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_con_plugin);
            m_con_plugin = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class PluginCfg : IDisposable
    {
        /// <summary>
        /// Native plugin configuration record, owned by this wrapper and deleted on Dispose.
        /// </summary>
        private unsafe MT4.PluginCfg* m_plugin;

        // CPP_DESCRIPTION: Plugin name.
        unsafe public string Name
        {
            get
            {
                // Name comes from the first bytes of the configuration record, read up to the
                // first zero byte.
                return new string((sbyte*)m_plugin);
            }
        }

        private unsafe void DestroyNative()
        {
            Module1.delete(m_plugin);
            m_plugin = null;
        }

        // CPP_DESCRIPTION: Cast from managed to native structure.
        unsafe public MT4.PluginCfg* ToAPI()
        {
            return m_plugin;
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_plugin);
            m_plugin = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class PluginCfgArray : System.Collections.Generic.IEnumerable<PluginCfg>, IDisposable
    {
        // Methods
        public virtual System.Collections.Generic.IEnumerator<PluginCfg> GetEnumerator()
        {
            return new PluginCfgArray.PluginCfgEnumerator(this);
        }

        public virtual System.Collections.IEnumerator EnumerableEnumerator()
        {
            return GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return EnumerableEnumerator();
        }

        // Fields
        // CPP_NAME: m_config_array.
        // CPP_INITIALIZER: 0.
        private unsafe MT4.PluginCfg* m_config_array;
        // CPP_NAME: m_config_array_size.
        // CPP_INITIALIZER: 0.
        private int m_config_array_size;

        public int Length
        {
            get
            {
                return m_config_array_size;
            }
        }

        // Constructors
        public unsafe PluginCfgArray()
        {
            m_config_array = null;
            m_config_array_size = 0;
        }

        /// <summary>
        /// Besides freeing the block, this resets the count so Length reports 0 afterwards. Any
        /// later enumeration then stops on its first MoveNext instead of indexing freed memory.
        /// </summary>
        private unsafe void DestroyNative()
        {
            Module1.FreeMemory(m_config_array);
            m_config_array = null;
            m_config_array_size = 0;
        }

        private unsafe void FinalizeNative()
        {
            Module1.FreeMemory(m_config_array);
            m_config_array = null;
            m_config_array_size = 0;
        }

        // CPP_NAME: ToAPI().
        // CPP_DESCRIPTION: Cast managed to native structure.
        unsafe public MT4.PluginCfg* ToAPI()
        {
            // Returns the start of the contiguous native configuration block. Its element count is
            // Length, and the pointer is null for a new or disposed array.
            return m_config_array;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private class PluginCfgEnumerator : System.Collections.Generic.IEnumerator<PluginCfg>
        {
            // Fields
            private PluginCfgArray m_infos;
            private int m_index;

            // Constructors
            public PluginCfgEnumerator(PluginCfgArray infos)
            {
                m_infos = infos;
                // Positions the enumerator before the first element.
                m_index = -1;
            }

            public virtual bool MoveNext()
            {
                m_index += 1;
                // The index advances before the bound check, so with Length 2 the calls return
                // true for 0 and 1 and false at 2.
                return (m_index < m_infos.Length);
            }

            PluginCfg System.Collections.Generic.IEnumerator<PluginCfg>.Current
            {
                get
                {
                    // Reads through the array's indexer and is meaningful only after MoveNext has
                    // returned true.
                    return m_infos[m_index];
                }
            }

            public object Current
            {
                get
                {
                    return ((System.Collections.Generic.IEnumerator<PluginCfg>)this).Current;
                }
            }

            public virtual void Reset()
            {
                m_index = -1;
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }

    /// <summary>
    /// Owns one native group command info record whose len field is read and written in place
    /// through Len.
    /// </summary>
    public class GroupCommandInfo : IDisposable
    {
        // Fields
        private unsafe MT4.GroupCommandInfo* m_group_command_info;

        public unsafe int Len
        {
            get
            {
                return m_group_command_info->len;
            }
            set
            {
                // Writes go straight into the native record, so a value set here is what native
                // code sees when given ToAPI's pointer.
                m_group_command_info->len = value;
            }
        }

        private unsafe void DestroyNative()
        {
            Module1.delete(m_group_command_info);
            m_group_command_info = null;
        }

        // CPP_DESCRIPTION: Cast from managed to native structure.
        unsafe public MT4.GroupCommandInfo* ToAPI()
        {
            // Gives native calls the same record that Len edits; ownership stays with this
            // wrapper.
            return m_group_command_info;
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_group_command_info);
            m_group_command_info = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class TradeRecordArray : System.Collections.Generic.IEnumerable<TradeRecord>, IDisposable
    {
        // Methods
        public virtual System.Collections.Generic.IEnumerator<TradeRecord> GetEnumerator()
        {
            return new TradeRecordArray.TradeRecordEnumerator(this);
        }

        public virtual System.Collections.IEnumerator EnumerableEnumerator()
        {
            return GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.EnumerableEnumerator();
        }

        // Fields
        // CPP_NAME: m_trade_record_array.
        private unsafe TradeRecordNativeArray* m_trade_record_array;

        // Constructors
        unsafe public TradeRecordArray(TradeRecordNativeArray* s_array)
        {
            // No copy is made, so the native container must stay alive for as long as this wrapper
            // uses it.
            m_trade_record_array = s_array;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private partial class TradeRecordEnumerator : System.Collections.Generic.IEnumerator<TradeRecord>
        {
            // Fields
            private TradeRecordArray m_infos;
            private int m_index;
            /// <summary>
            /// Native iterator state, null at construction and cleared again by ReleaseIterator.
            /// </summary>
            private unsafe TradeRecordNativeIterator* m_it;

            // Constructors
            unsafe public TradeRecordEnumerator(TradeRecordArray infos)
            {
                m_infos = infos;
                m_index = -1;
                m_it = null;
            }

            private unsafe void ReleaseIterator()
            {
                TradeRecordNativeIterator* it = m_it;
                // The null check and the reset after deletion make repeated calls harmless: a
                // second Dispose finds null and does nothing.
                if (it != null)
                {
                    Module1.delete(it);
                    m_it = null;
                }
            }

            public object Current
            {
                get
                {
                    return ((System.Collections.Generic.IEnumerator<TradeRecord>)this).Current;
                }
            }

            public virtual void Reset()
            {
                // Rewinds only the index; the native iterator held in m_it is left as it is.
                m_index = -1;
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                // The iterator is released only on explicit disposal; a call with disposing false
                // leaves it untouched.
                if (disposing)
                {
                    ReleaseIterator();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }

    public partial class ConPluginParam : IDisposable
    {
        // Fields
        // CPP_NAME: m_con_plugin_param.
        private unsafe MT4.ConPluginParam* m_con_plugin_param;

        // Constructors
        public unsafe ConPluginParam()
        {
            m_con_plugin_param = null;
        }

        public unsafe ConPlugin Plugin
        {
            get
            {
                // Wraps the address of the plugin field embedded in this parameter record. The
                // returned ConPlugin points into this object's native memory and is valid only
                // while that memory is. Each read creates a new wrapper.
                return new ConPlugin(&m_con_plugin_param->plugin);
            }
        }

        private unsafe void DestroyNative()
        {
            // Deletes the whole parameter record, including the embedded plugin that Plugin
            // wrappers point into.
            Module1.delete(m_con_plugin_param);
            m_con_plugin_param = null;
        }

        private unsafe void FinalizeNative()
        {
            Module1.delete(m_con_plugin_param);
            m_con_plugin_param = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
