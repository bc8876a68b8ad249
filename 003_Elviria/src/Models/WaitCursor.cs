/*
 * Shows the wait cursor app-wide from construction until Dispose clears the override, so it fits a
 * using block.
 */
using System;
using System.Windows.Input;

namespace Elviria.Models
{
    public class WaitCursor : IDisposable
    {
        public WaitCursor()
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = null;
        }
    }
}
