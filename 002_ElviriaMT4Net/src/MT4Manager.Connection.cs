using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Elviria.MT4Net
{
    unsafe public partial class MT4Manager
    {
        /// <summary>
        /// The manager library, loaded by name from beside the assemblies (stubs/mtmanapi stands in
        /// for it).
        /// </summary>
        const string ManagerLibrary = "mtmanapi";

        MT4.CManagerFactory* factory;

        public MT4Manager() : this(false)
        {
        }

        /// <summary>
        /// Loads the manager library and creates a manager. With pumping, the two handler slots that
        /// pumping callbacks read (IPumpingHandler, PumpingDelegates) are set up as well. Throws when
        /// the library cannot be loaded or does not offer this glue's interface version.
        /// </summary>
        public MT4Manager(bool pumping)
        {
            msclr.interop.details.MarshalHandle path;
            factory = (MT4.CManagerFactory*) Module1.@new((ulong) sizeof(MT4.CManagerFactory));
            Module1.InitManagerFactory(factory, Module1.MarshalString(&path, ManagerLibrary));
            Module1.FreeHandleBuffer(&path);
            manager = Module1.CreateManager(factory);
            if (manager == null)
            {
                ReleaseUnmanagedResources();
                throw new DllNotFoundException("The MT4 manager library '" + ManagerLibrary + "' could not be loaded or does not offer interface version " + Module1.ManagerInterfaceVersion + ".");
            }
            if (pumping)
            {
                pumping_handler = Module1.InitPumpingHandler((PumpingHandler*) Module1.@new((ulong) sizeof(PumpingHandler)));
                pumping_delegates = Module1.InitPumpingDelegateHandler((PumpingDelegateHander*) Module1.@new((ulong) sizeof(PumpingDelegateHander)));
            }
        }

        ~MT4Manager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Connects to the trade server ("host:port"), closing an earlier connection first.
        /// </summary>
        public bool Connect(string server)
        {
            ObjectDisposedException.ThrowIf(manager == null, this);
            msclr.interop.details.MarshalHandle text;
            sbyte* address = Module1.MarshalString(&text, server);
            Module1.ManagerDisconnect(manager);
            int code = Module1.ManagerConnect(manager, address);
            Module1.FreeHandleBuffer(&text);
            return code == (int) RetCode.RET_OK;
        }

        public bool Login(int login, string password)
        {
            ObjectDisposedException.ThrowIf(manager == null, this);
            msclr.interop.details.MarshalHandle text;
            int code = Module1.ManagerLogin(manager, login, Module1.MarshalString(&text, password));
            Module1.FreeHandleBuffer(&text);
            return code == (int) RetCode.RET_OK;
        }

        /// <summary>
        /// All groups of the server; empty when it sends none (for example before login).
        /// </summary>
        public ConGroupArray GroupsGet()
        {
            ObjectDisposedException.ThrowIf(manager == null, this);
            int total = 0;
            MT4.ConGroup* groups = Module1.ManagerCfgRequestGroup(manager, &total);
            return new ConGroupArray(Module1.TakeManagerBlock(manager, groups, total), total);
        }

        /// <summary>
        /// Hands the text to the server's plugin and returns its answer; null when there is none
        /// (no connection, not logged in, or an empty answer).
        /// </summary>
        public string GenericExternalStringCommandLong(string command)
        {
            ObjectDisposedException.ThrowIf(manager == null, this);
            byte[] data = Encoding.UTF8.GetBytes(command);
            sbyte* answer = null;
            int size = 0;
            int code;
            fixed (byte* p = data)
            {
                code = Module1.ManagerExternalCommand(manager, (sbyte*) p, data.Length, &answer, &size);
            }
            string text = code == (int) RetCode.RET_OK && answer != null && size > 0 ? Marshal.PtrToStringUTF8((IntPtr) answer, size) : null;
            if (answer != null)
            {
                Module1.ManagerMemFree(manager, answer);
            }
            return text;
        }

        /// <summary>
        /// The manager library's text for a RetCode value.
        /// </summary>
        public String ErrorDescription(int code)
        {
            ObjectDisposedException.ThrowIf(manager == null, this);
            return Marshal.PtrToStringUTF8((IntPtr) Module1.ManagerErrorDescription(manager, code));
        }

        /// <summary>
        /// The wrapper holds no managed resources of its own, so both paths release the native ones.
        /// </summary>
        void ReleaseManagedResources()
        {
            ReleaseUnmanagedResources();
        }

        /// <summary>
        /// Releases the handler slots, the manager (which disconnects) and the factory. Each field is
        /// nulled, so a second call does nothing.
        /// </summary>
        void ReleaseUnmanagedResources()
        {
            if (pumping_handler != null)
            {
                Module1.DeletePumpingHandlerWithFlags(pumping_handler, 1u);
                pumping_handler = null;
            }
            if (pumping_delegates != null)
            {
                Module1.FreeDelegatesRef((PumpingDelegatesRef*) pumping_delegates);
                Module1.delete(pumping_delegates);
                pumping_delegates = null;
            }
            if (manager != null)
            {
                Module1.DeleteManagerWithFlags(manager, 1u);
                manager = null;
            }
            if (factory != null)
            {
                // Winsock is started by the factory only on Windows (Module1.LoadManagerFactory).
                if (OperatingSystem.IsWindows())
                {
                    Module1.CleanupManagerFactory(factory);
                }
                Module1.delete(factory);
                factory = null;
            }
        }
    }
}
