// Stand-in for MaterialDesignThemes' DialogHost (library not served here); written from the calls of 003_Elviria.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Wraps its Content and shows one dialog at a time above it, on a shaded overlay that blocks
    /// the content. Dialogs are opened from code with Show(content, identifier), which finds the
    /// loaded host whose Identifier equals the one given. CloseDialogCommand closes a dialog with
    /// its parameter as the result: the command is routed from its target (or the focused
    /// element) up to the enclosing DialogHost; when it reaches the window without passing an
    /// open host, the most recently opened dialog is closed.
    /// </summary>
    public class DialogHost : ContentControl
    {
        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand("CloseDialog", typeof(DialogHost));

        private static readonly HashSet<DialogHost> LoadedInstances = new HashSet<DialogHost>();
        private static long _openCounter;

        private TaskCompletionSource<object> _session;
        private DialogClosingEventHandler _closingHandler;
        private long _openedAt;

        static DialogHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogHost), new FrameworkPropertyMetadata(typeof(DialogHost)));
            CommandManager.RegisterClassCommandBinding(typeof(DialogHost),
                new CommandBinding(CloseDialogCommand, OnCloseExecuted, OnCloseCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(Window),
                new CommandBinding(CloseDialogCommand, OnWindowCloseExecuted, OnWindowCloseCanExecute));
        }

        public DialogHost()
        {
            Loaded += (s, e) => LoadedInstances.Add(this);
            Unloaded += (s, e) => LoadedInstances.Remove(this);
        }

        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.Register(
            nameof(Identifier), typeof(object), typeof(DialogHost), new PropertyMetadata(null));

        public object Identifier
        {
            get => GetValue(IdentifierProperty);
            set => SetValue(IdentifierProperty, value);
        }

        private static readonly DependencyPropertyKey IsOpenPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(IsOpen), typeof(bool), typeof(DialogHost), new PropertyMetadata(false));

        public static readonly DependencyProperty IsOpenProperty = IsOpenPropertyKey.DependencyProperty;

        public bool IsOpen => (bool)GetValue(IsOpenProperty);

        private static readonly DependencyPropertyKey DialogContentPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(DialogContent), typeof(object), typeof(DialogHost), new PropertyMetadata(null));

        public static readonly DependencyProperty DialogContentProperty = DialogContentPropertyKey.DependencyProperty;

        /// <summary>The content of the open dialog; null while closed.</summary>
        public object DialogContent => GetValue(DialogContentProperty);

        public static Task<object> Show(object content, object dialogIdentifier)
        {
            return Show(content, dialogIdentifier, null);
        }

        /// <summary>
        /// Opens content as a dialog on the host with that Identifier. The task completes with the
        /// close parameter when the dialog closes; closingEventHandler runs first. The task faults
        /// when no loaded host (or more than one) has that identifier, or that host is already open.
        /// </summary>
        public static Task<object> Show(object content, object dialogIdentifier, DialogClosingEventHandler closingEventHandler)
        {
            if (content == null)
                return Task.FromException<object>(new ArgumentNullException(nameof(content)));

            List<DialogHost> hosts = LoadedInstances.Where(h => Equals(h.Identifier, dialogIdentifier)).ToList();
            if (hosts.Count == 0)
                return Task.FromException<object>(new InvalidOperationException(
                    $"No loaded DialogHost has the Identifier '{dialogIdentifier}'."));
            if (hosts.Count > 1)
                return Task.FromException<object>(new InvalidOperationException(
                    $"More than one loaded DialogHost has the Identifier '{dialogIdentifier}'."));

            DialogHost host = hosts[0];
            if (host.IsOpen)
                return Task.FromException<object>(new InvalidOperationException("DialogHost is already open."));

            return host.Open(content, closingEventHandler);
        }

        private Task<object> Open(object content, DialogClosingEventHandler closingEventHandler)
        {
            _session = new TaskCompletionSource<object>();
            _closingHandler = closingEventHandler;
            _openedAt = ++_openCounter;
            SetValue(DialogContentPropertyKey, content);
            SetValue(IsOpenPropertyKey, true);

            // Moves keyboard focus into the dialog once it is laid out, so keys and a CloseDialogCommand
            // without a target reach this host rather than the blocked content behind it.
            if (content is UIElement element)
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (IsOpen && DialogContent == content)
                        element.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }), DispatcherPriority.Input);

            return _session.Task;
        }

        /// <summary>Runs the closing handler, then closes the dialog and completes Show's task with parameter.</summary>
        private void Close(object parameter)
        {
            if (!IsOpen) return;

            DialogClosingEventHandler handler = _closingHandler;
            TaskCompletionSource<object> session = _session;
            _closingHandler = null;
            _session = null;
            try
            {
                handler?.Invoke(this, new DialogClosingEventArgs(parameter));
            }
            finally
            {
                SetValue(DialogContentPropertyKey, null);
                SetValue(IsOpenPropertyKey, false);
                session?.TrySetResult(parameter);
            }
        }

        private static void OnCloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ((DialogHost)sender).IsOpen;
        }

        private static void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((DialogHost)sender).Close(e.Parameter);
            e.Handled = true;
        }

        private static DialogHost LastOpened(Window window)
        {
            return LoadedInstances
                .Where(h => h.IsOpen && Window.GetWindow(h) == window)
                .OrderByDescending(h => h._openedAt)
                .FirstOrDefault();
        }

        private static void OnWindowCloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = LastOpened((Window)sender) != null;
        }

        private static void OnWindowCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            LastOpened((Window)sender)?.Close(e.Parameter);
            e.Handled = true;
        }
    }
}
