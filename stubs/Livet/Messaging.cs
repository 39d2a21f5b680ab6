// Stand-in for the Livet MVVM library: the interaction messenger and the messages the licence
// tools raise to their views (see README, "Stand-ins").
using System;
using System.Windows;

namespace Livet.Messaging
{
    /// <summary>
    /// Delivers messages from a view model to the view's triggers, synchronously: Raise returns
    /// after the view has handled the message.
    /// </summary>
    public class InteractionMessenger
    {
        internal event Action<InteractionMessage> Raised;

        public void Raise(InteractionMessage message)
        {
            Raised?.Invoke(message);
        }

        /// <summary>
        /// Raises the message and returns it with the view's Response filled in.
        /// </summary>
        public T GetResponse<T>(T message) where T : InteractionMessage
        {
            Raise(message);
            return message;
        }
    }

    public class InteractionMessage
    {
        public InteractionMessage(string messageKey)
        {
            MessageKey = messageKey;
        }

        public string MessageKey { get; }
    }

    public class ResponsiveInteractionMessage<TResponse> : InteractionMessage
    {
        public ResponsiveInteractionMessage(string messageKey) : base(messageKey)
        {
        }

        public TResponse Response { get; set; }
    }

    /// <summary>
    /// Opens a window; Response is its dialog result.
    /// </summary>
    public class TransitionMessage : ResponsiveInteractionMessage<bool?>
    {
        public TransitionMessage(string messageKey) : this(null, messageKey)
        {
        }

        public TransitionMessage(ViewModel transitionViewModel, string messageKey) : base(messageKey)
        {
            TransitionViewModel = transitionViewModel;
        }

        public ViewModel TransitionViewModel { get; }
    }

    public class InformationMessage : InteractionMessage
    {
        public InformationMessage(string text, string caption, MessageBoxImage image, string messageKey) : base(messageKey)
        {
            Text = text;
            Caption = caption;
            Image = image;
        }

        public string Text { get; }

        public string Caption { get; }

        public MessageBoxImage Image { get; }
    }

    /// <summary>
    /// A message box with buttons; Response is true for Yes/OK, false for No, null otherwise.
    /// </summary>
    public class ConfirmationMessage : InformationMessage
    {
        public ConfirmationMessage(string text, string caption, MessageBoxImage image, MessageBoxButton button, string messageKey)
            : base(text, caption, image, messageKey)
        {
            Button = button;
        }

        public MessageBoxButton Button { get; }

        public bool? Response { get; set; }
    }
}

namespace Livet.Messaging.Windows
{
    public enum WindowAction
    {
        Close
    }

    public class WindowActionMessage : InteractionMessage
    {
        public WindowActionMessage(WindowAction action, string messageKey) : base(messageKey)
        {
            Action = action;
        }

        public WindowAction Action { get; }
    }
}

namespace Livet.Messaging.IO
{
    /// <summary>
    /// A file dialog; Response holds the chosen paths, or null when cancelled.
    /// </summary>
    public abstract class FileSelectionMessage : ResponsiveInteractionMessage<string[]>
    {
        protected FileSelectionMessage(string messageKey) : base(messageKey)
        {
        }

        public string Filter { get; set; }

        public string InitialDirectory { get; set; }
    }

    public class SavingFileSelectionMessage : FileSelectionMessage
    {
        public SavingFileSelectionMessage(string messageKey) : base(messageKey)
        {
        }
    }

    public class OpeningFileSelectionMessage : FileSelectionMessage
    {
        public OpeningFileSelectionMessage(string messageKey) : base(messageKey)
        {
        }

        public bool MultiSelect { get; set; }
    }
}
