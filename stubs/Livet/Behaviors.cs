// Stand-in for the Livet MVVM library: the XAML side (message triggers and their actions, the
// close-cancel behaviour and disposing a window's DataContext), written with WPF alone
// (see README, "Stand-ins").
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;
using Microsoft.Win32;

[assembly: XmlnsDefinition("http://schemas.livet-mvvm.net/2011/wpf", "Livet.Behaviors")]

namespace Livet.Behaviors
{
    /// <summary>
    /// The attached l:Interaction.Triggers collection. Its DP is registered under another name so
    /// that XAML fills the collection made by GetTriggers.
    /// </summary>
    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(FreezableCollection<MessageTrigger>), typeof(Interaction));

        public static FreezableCollection<MessageTrigger> GetTriggers(DependencyObject element)
        {
            var triggers = (FreezableCollection<MessageTrigger>)element.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new FreezableCollection<MessageTrigger>();
                ((INotifyCollectionChanged)triggers).CollectionChanged += (sender, e) =>
                {
                    foreach (MessageTrigger trigger in e.NewItems ?? Array.Empty<MessageTrigger>())
                    {
                        trigger.AssociatedObject = element;
                    }
                };
                // Set on the element, the collection and its triggers take the element's DataContext for bindings.
                element.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    /// <summary>
    /// Listens on a messenger and runs its actions, on the UI thread, for each message with its key.
    /// </summary>
    [ContentProperty(nameof(Actions))]
    public class MessageTrigger : Freezable
    {
        public static readonly DependencyProperty MessengerProperty =
            DependencyProperty.Register(nameof(Messenger), typeof(InteractionMessenger), typeof(MessageTrigger), new PropertyMetadata(null, OnMessengerChanged));

        public InteractionMessenger Messenger
        {
            get { return (InteractionMessenger)GetValue(MessengerProperty); }
            set { SetValue(MessengerProperty, value); }
        }

        public string MessageKey { get; set; }

        public Collection<MessageAction> Actions { get; } = new Collection<MessageAction>();

        internal DependencyObject AssociatedObject { get; set; }

        private static void OnMessengerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (MessageTrigger)d;
            if (e.OldValue is InteractionMessenger oldMessenger)
            {
                oldMessenger.Raised -= trigger.OnRaised;
            }
            if (e.NewValue is InteractionMessenger newMessenger)
            {
                newMessenger.Raised += trigger.OnRaised;
            }
        }

        private void OnRaised(InteractionMessage message)
        {
            if (message.MessageKey != MessageKey || AssociatedObject == null)
            {
                return;
            }
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => OnRaised(message)));
                return;
            }
            foreach (var action in Actions)
            {
                action.Invoke(AssociatedObject, message);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new MessageTrigger();
        }
    }

    public abstract class MessageAction
    {
        internal abstract void Invoke(DependencyObject element, InteractionMessage message);
    }

    /// <summary>
    /// TransitionMessage: shows a window of WindowType modally, owned by the element's window.
    /// Its DataContext is the message's view model, else the one its own XAML sets, else the element's.
    /// </summary>
    public class TransitionAction : MessageAction
    {
        public Type WindowType { get; set; }

        internal override void Invoke(DependencyObject element, InteractionMessage message)
        {
            if (message is TransitionMessage transition)
            {
                var window = (Window)Activator.CreateInstance(WindowType);
                window.Owner = Window.GetWindow(element);
                window.DataContext = transition.TransitionViewModel ?? window.DataContext ?? (element as FrameworkElement)?.DataContext;
                transition.Response = window.ShowDialog();
            }
        }
    }

    /// <summary>
    /// InformationMessage and ConfirmationMessage: a message box; a confirmation gets its answer back.
    /// </summary>
    public class MessageBoxAction : MessageAction
    {
        internal override void Invoke(DependencyObject element, InteractionMessage message)
        {
            if (message is InformationMessage information)
            {
                var confirmation = information as ConfirmationMessage;
                var button = confirmation?.Button ?? MessageBoxButton.OK;
                var owner = Window.GetWindow(element);
                var result = owner != null
                    ? MessageBox.Show(owner, information.Text, information.Caption, button, information.Image)
                    : MessageBox.Show(information.Text, information.Caption, button, information.Image);
                if (confirmation != null)
                {
                    confirmation.Response = result == MessageBoxResult.Yes || result == MessageBoxResult.OK ? true
                        : result == MessageBoxResult.No ? false : (bool?)null;
                }
            }
        }
    }

    /// <summary>
    /// WindowActionMessage: closes the element's window.
    /// </summary>
    public class WindowCloseAction : MessageAction
    {
        internal override void Invoke(DependencyObject element, InteractionMessage message)
        {
            if (message is WindowActionMessage windowAction && windowAction.Action == WindowAction.Close)
            {
                Window.GetWindow(element)?.Close();
            }
        }
    }

    /// <summary>
    /// OpeningFileSelectionMessage and SavingFileSelectionMessage: the open or save file dialog;
    /// Response gets the chosen paths, or null when cancelled.
    /// </summary>
    public class FileDialogAction : MessageAction
    {
        internal override void Invoke(DependencyObject element, InteractionMessage message)
        {
            if (message is FileSelectionMessage selection)
            {
                FileDialog dialog = selection is OpeningFileSelectionMessage opening
                    ? new OpenFileDialog { Multiselect = opening.MultiSelect }
                    : (FileDialog)new SaveFileDialog();
                dialog.Filter = selection.Filter;
                dialog.InitialDirectory = selection.InitialDirectory;
                var owner = Window.GetWindow(element);
                var chosen = owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
                selection.Response = chosen == true ? dialog.FileNames : null;
            }
        }
    }

    /// <summary>
    /// Window behaviours: CloseCanceledCallback cancels a close while the DataContext's CanClose is
    /// false and calls the named method of the DataContext; DisposeDataContext disposes the
    /// DataContext once the window has closed.
    /// </summary>
    public static class WindowBehavior
    {
        public static readonly DependencyProperty CloseCanceledCallbackProperty =
            DependencyProperty.RegisterAttached("CloseCanceledCallback", typeof(string), typeof(WindowBehavior), new PropertyMetadata(null, OnCloseCanceledCallbackChanged));

        public static readonly DependencyProperty DisposeDataContextProperty =
            DependencyProperty.RegisterAttached("DisposeDataContext", typeof(bool), typeof(WindowBehavior), new PropertyMetadata(false, OnDisposeDataContextChanged));

        public static string GetCloseCanceledCallback(Window window)
        {
            return (string)window.GetValue(CloseCanceledCallbackProperty);
        }

        public static void SetCloseCanceledCallback(Window window, string value)
        {
            window.SetValue(CloseCanceledCallbackProperty, value);
        }

        public static bool GetDisposeDataContext(Window window)
        {
            return (bool)window.GetValue(DisposeDataContextProperty);
        }

        public static void SetDisposeDataContext(Window window, bool value)
        {
            window.SetValue(DisposeDataContextProperty, value);
        }

        private static void OnCloseCanceledCallbackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window && e.OldValue == null)
            {
                window.Closing += OnClosing;
            }
        }

        private static void OnClosing(object sender, CancelEventArgs e)
        {
            var window = (Window)sender;
            var dataContext = window.DataContext;
            if (dataContext?.GetType().GetProperty("CanClose")?.GetValue(dataContext) is bool canClose && !canClose)
            {
                e.Cancel = true;
                dataContext.GetType().GetMethod(GetCloseCanceledCallback(window), Type.EmptyTypes)?.Invoke(dataContext, null);
            }
        }

        private static void OnDisposeDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window && (bool)e.NewValue)
            {
                window.Closed += (sender, args) => (window.DataContext as IDisposable)?.Dispose();
            }
        }
    }
}
