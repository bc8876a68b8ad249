/*
 * Tracks an allocation update that runs as a series of commands, each reporting order totals.
 * Callers pass each status to ReportProgress. It collects failed logins across calls, sets the
 * state to Complete or Processing, and raises the callback given to the constructor with a
 * snapshot. NextCommand advances the command count and clears the tracking ID, so an ID must be
 * set again for each command that needs tracking.
 */
using System.Collections.Generic;

namespace Elviria.Resources
{
    public class AllocationUpdateProgressChecker
    {
        private readonly int totalCommands;
        private readonly int totalLogins;

        /// <summary>
        /// Grows with every report and is never cleared, so failures from earlier commands are
        /// still listed at completion.
        /// </summary>
        private readonly List<string> failedLogins = new List<string>();
        private int processedCommands;

        public RequestState State { get; private set; }

        public bool HasErrors => failedLogins.Count > 0;

        public AllocationUpdateProgressChecker(int totalCommands, int totalLogins, System.Action<AllocationUpdateStatusEventArgs> onProgressUpdate)
        {
            this.totalCommands = totalCommands;
            this.totalLogins = totalLogins;
            this.OnRequestStatusUpdateEvent += onProgressUpdate;
        }

        private event System.Action<AllocationUpdateStatusEventArgs> OnRequestStatusUpdateEvent;

        public void SetRequestTrackingID(string id)
        {
            if (!string.IsNullOrWhiteSpace(id))
            {
                // A purely numeric ID turns tracking off: for example "42" leaves
                // IsTrackingRequired false. Null or blank input leaves the previous ID in place.
                if (int.TryParse(id, out int result))
                {
                    this.RequestTrackingID = string.Empty;
                }
                else
                {
                    this.RequestTrackingID = id;
                }
            }
        }

        public bool IsTrackingRequired()
        {
            return !string.IsNullOrWhiteSpace(RequestTrackingID);
        }

        public string RequestTrackingID { get; private set; } = string.Empty;

        private void UpdateFailedLogins(string logins)
        {
            if (string.IsNullOrWhiteSpace(logins))
            {
                return;
            }

            // Expects "prefix:login,login". For example, "X: 101, 102" splits into "X" and " 101,
            // 102", then yields 101 and 102 after trimming. Text without a colon stops here.
            var split = logins.Split(new[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (split.Length ==1)
            {
                return;
            }

            var failedLogins = split[1].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach(var login in failedLogins)
            {
                this.failedLogins.Add(login.Trim());
            }
        }

        public void ReportProgress(int total, int success, int failed, string failedLogins)
        {
            UpdateFailedLogins(failedLogins);

            // Complete means every order is accounted for: (10, 7, 3) completes, while (10, 7, 2)
            // stays Processing.
            if (total == (success + failed))
            {
                State = RequestState.Complete;
            }
            else
            {
                State = RequestState.Processing;
            }

            // The failed-login list is sent only on completion, and it is the checker's own list
            // rather than a copy.
            var status = new AllocationUpdateStatusEventArgs(State, totalCommands, processedCommands, total,
                success, failed, totalLogins, State == RequestState.Complete ? this.failedLogins : null);

            OnRequestStatusUpdateEvent?.Invoke(status);
        }

        public void NextCommand()
        {
            this.processedCommands++;
            RequestTrackingID = string.Empty;
        }
    }

    public static class AllocationUpdateProgressCheckerExtensions
    {
        /// <summary>
        /// Reports one failed order: total 1 = 0 + 1, so the state becomes Complete.
        /// </summary>
        public static void ReportFailure(this AllocationUpdateProgressChecker checker)
        {
            checker.ReportProgress(1, 0, 1, string.Empty);
        }

        public static void ReportSuccess(this AllocationUpdateProgressChecker checker)
        {
            checker.ReportProgress(1, 1, 0, string.Empty);
        }
    }
}
