/*
 * Carries one read-only snapshot of allocation-update progress from
 * AllocationUpdateProgressChecker to its callback. It holds the state, the command and order
 * counts, the total logins and, on completion, the failed logins.
 */
using System;
using System.Collections.Generic;

namespace Elviria.Resources
{
    public class AllocationUpdateStatusEventArgs : EventArgs
    {
        public readonly RequestState State;
        public readonly int TotalCommands;
        public readonly int ProcessedCommands;
        public readonly int TotalOrders;
        public readonly int SuccessfulOrders;
        public readonly int FailedOrders;
        /// <summary>
        /// Null unless the checker reported Complete, so readers must allow for null.
        /// </summary>
        public readonly ICollection<string> FailedLogins;
        public readonly int TotalLogins;

        public AllocationUpdateStatusEventArgs(RequestState state, int totalCommands, int processedCommands,
            int totalOrders, int successfulOrders, int failedOrders, int totalLogins,
            ICollection<string> failedLogins = null)
        {
            this.State = state;
            this.TotalLogins = totalLogins;
            this.TotalCommands = totalCommands;
            this.ProcessedCommands = processedCommands;
            this.TotalOrders = totalOrders;
            this.SuccessfulOrders = successfulOrders;
            this.FailedOrders = failedOrders;
            this.FailedLogins = failedLogins;
        }

        /// <summary>
        /// Builds a compact log line with short labels, such as "TO:10, SO:7, FO:3, ...". FL prints
        /// as empty when FailedLogins is null.
        /// </summary>
        public override string ToString()
        {
            return $"TO:{TotalOrders}, SO:{SuccessfulOrders}, FO:{FailedOrders}, TC:{TotalCommands}," +
                $" PC:{ProcessedCommands}, State:{State}, FL:{FailedLogins?.Count}, TL:{TotalLogins}";
        }
    }
}
