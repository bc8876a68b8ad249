using System;

namespace Elviria.MT4Net
{
    public static class MT4ManagerExtensions
    {
        /// <summary>
        /// The margin levels of the accounts of one group; empty when the server sends none (for
        /// example before login).
        /// </summary>
        public static unsafe MarginLevelArray LoadGroupMargin(this MT4Manager manager, string group)
        {
            CManager* native = manager.GetNativeManager();
            ObjectDisposedException.ThrowIf(native == null, manager);
            msclr.interop.details.MarshalHandle text;
            int total = 0;
            MT4.MarginLevel* levels = Module1.ManagerMarginLevelRequestGroup(native, Module1.MarshalString(&text, group), &total);
            Module1.FreeHandleBuffer(&text);
            return new MarginLevelArray(Module1.TakeManagerBlock(native, levels, total), total);
        }

        /// <summary>
        /// Sends the text to the server's plugin; its answer, or null.
        /// </summary>
        public static string GenericExternalStringCommand(this MT4Manager manager, string command)
        {
            return manager.GenericExternalStringCommandLong(command);
        }
    }
}
