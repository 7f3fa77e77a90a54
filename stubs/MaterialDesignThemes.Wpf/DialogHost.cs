// Stand-in for the toolkit's DialogHost: a host that shows one dialog at a time over its content.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaterialDesignThemes.Wpf
{
    [TemplatePart(Name = OverlayPartName, Type = typeof(UIElement))]
    public class DialogHost : ContentControl
    {
        public const string OverlayPartName = "PART_Overlay";

        /// <summary>
        /// Closes the dialog of the host that the command is routed to; the parameter is the
        /// result of the dialog's Show task.
        /// </summary>
        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand();

        public static readonly DependencyProperty IdentifierProperty = DependencyProperty.Register(
            nameof(Identifier), typeof(object), typeof(DialogHost));

        /// <summary>
        /// This stub registers IsOpen without a change callback and without two-way binding by
        /// default, unlike the toolkit's DialogHost. So setting IsOpen to false here only hides the
        /// dialog. The pending Show task is completed only through Close, that is by
        /// CloseDialogCommand or a click away.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(DialogHost));

        public static readonly DependencyProperty DialogContentProperty = DependencyProperty.Register(
            nameof(DialogContent), typeof(object), typeof(DialogHost));

        public static readonly DependencyProperty CloseOnClickAwayProperty = DependencyProperty.Register(
            nameof(CloseOnClickAway), typeof(bool), typeof(DialogHost));

        private static readonly List<DialogHost> _loadedHosts = new List<DialogHost>();
        private TaskCompletionSource<object> _session;

        static DialogHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogHost), new FrameworkPropertyMetadata(typeof(DialogHost)));
        }

        public DialogHost()
        {
            Loaded += (sender, e) => _loadedHosts.Add(this);
            Unloaded += (sender, e) => _loadedHosts.Remove(this);
            CommandBindings.Add(new CommandBinding(CloseDialogCommand, (sender, e) => Close(e.Parameter), (sender, e) => e.CanExecute = IsOpen));
        }

        public object Identifier
        {
            get { return GetValue(IdentifierProperty); }
            set { SetValue(IdentifierProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public object DialogContent
        {
            get { return GetValue(DialogContentProperty); }
            set { SetValue(DialogContentProperty, value); }
        }

        public bool CloseOnClickAway
        {
            get { return (bool)GetValue(CloseOnClickAwayProperty); }
            set { SetValue(CloseOnClickAwayProperty, value); }
        }

        public static Task<object> Show(object content)
        {
            return Show(content, null);
        }

        /// <summary>
        /// Shows content in the loaded host with that identifier (any host without one). Throws
        /// when none or more than one fits, or it is already open.
        /// </summary>
        public static Task<object> Show(object content, object identifier)
        {
            var hosts = _loadedHosts.Where(h => identifier == null || Equals(h.Identifier, identifier)).ToList();
            if (hosts.Count != 1)
            {
                throw new InvalidOperationException(hosts.Count + " loaded DialogHosts have the identifier " + identifier);
            }
            DialogHost host = hosts[0];
            if (host.IsOpen)
            {
                throw new InvalidOperationException("The DialogHost is already open.");
            }
            host._session = new TaskCompletionSource<object>();
            host.DialogContent = content;
            host.IsOpen = true;
            return host._session.Task;
        }

        private void Close(object result)
        {
            if (!IsOpen)
            {
                return;
            }
            IsOpen = false;
            DialogContent = null;
            _session?.TrySetResult(result);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild(OverlayPartName) is UIElement overlay)
            {
                overlay.MouseLeftButtonUp += (sender, e) =>
                {
                    if (CloseOnClickAway)
                    {
                        Close(null);
                    }
                };
            }
        }
    }
}
