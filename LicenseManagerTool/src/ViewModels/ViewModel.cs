using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;

// ReSharper disable InheritdocConsiderUsage

#if LICENSE_SETTING_TOOL
namespace LicenseSettingTool.ViewModels
#else
namespace LicenseManagerTool.ViewModels
#endif
{
    /// <summary>
    /// Base view model for the wizard. It adds cached commands, expression-based property change
    /// notification and message-box helpers on top of the Livet view model.
    /// </summary>
    internal abstract class ViewModel : Livet.ViewModel
    {
        /// <summary>
        /// Caches one command per delegate instance, so a command property that calls ByAction on
        /// every get keeps returning the same ICommand object.
        /// </summary>
        protected class CommandStocker
        {
            #region Property and indexers ////////////////////////////////

            /// <summary>
            /// Keyed by the execute delegate. Method-group delegates for the same instance method
            /// compare equal, so repeated lookups hit the cache; a new lambda each time would add a
            /// new entry every call.
            /// </summary>
            private readonly Dictionary<object, ActionCommand> _commands = new Dictionary<object, ActionCommand>();


            #endregion Property and indexers

            #region Methods //////////////////////////////////////////////

            public ICommand ByAction(Action execute)
            {
                return GetCommand<Action, object>(execute, _ => true, CreateCommand);
            }

            public ICommand ByAction(Action<object> execute)
            {
                return GetCommand<Action<object>, object>(execute, _ => true, CreateCommand);
            }

            public ICommand ByAction<T>(Action<T> execute)
            {
                return GetCommand<Action<T>, object>(execute, _ => true, e => new ActionCommand(parameter => e.Invoke((T)parameter)));
            }

            public ICommand ByAction(Action execute, Func<bool> canExecute)
            {
                // The canExecute passed here only matters the first time, because a cached command
                // keeps the predicate it was built with.
                return GetCommand<Action, object>(execute, _ => canExecute.Invoke(), CreateCommand);
            }

            public ICommand ByAction(Action<object> execute, Predicate<object> canExecute)
            {
                return GetCommand(execute, canExecute, CreateCommand);
            }

            private ICommand GetCommand<TExecute, TParameter>(
                TExecute execute, Predicate<TParameter> canExecute, Func<TExecute, ActionCommand> createCommand)
            {
                // A delegate found in the cache returns its existing command even if a different
                // canExecute is passed on this call.
                if (!_commands.TryGetValue(execute, out var command))
                {
                    command = createCommand.Invoke(execute);

                    // A null predicate leaves CanExecutePredicate unset, so CanExecute always
                    // returns true.
                    if (canExecute != null)
                        command.CanExecutePredicate = parameter => canExecute.Invoke((TParameter)parameter);

                    _commands.Add(execute, command);
                }

                return command;
            }

            private ActionCommand CreateCommand(Action execute)
            {
                return new ActionCommand(_ => execute.Invoke());
            }

            private ActionCommand CreateCommand(Action<object> execute)
            {
                return new ActionCommand(execute);
            }

            #endregion Methods

            #region Nested type //////////////////////////////////////////

            private class ActionCommand : ICommand
            {
                private readonly Action<object> _execute;

                public event EventHandler CanExecuteChanged
                {
                    // Rides on WPF's global requery, so CanExecute is re-evaluated whenever the
                    // CommandManager suggests it, with no per-command raise.
                    add => CommandManager.RequerySuggested += value;
                    remove => CommandManager.RequerySuggested -= value;
                }

                public Predicate<object> CanExecutePredicate { get; set; }

                public ActionCommand(Action<object> execute)
                {
                    _execute = execute;
                }

                public bool CanExecute(object parameter) => CanExecutePredicate == null || CanExecutePredicate.Invoke(parameter);

                public void Execute(object parameter) => _execute.Invoke(parameter);
            }

            #endregion Nested type
        }

        #region Static fields and constants //////////////////////////////
        #endregion Static fields and constants

        #region Public properties ////////////////////////////////////////
        #endregion Public properties

        #region Internal properties //////////////////////////////////////////

        protected CommandStocker Commands => _commands;

        #endregion Internal properties

        #region Private and protected fields //////////////////////////////

        private readonly CommandStocker _commands = new CommandStocker();

        #endregion Private and protected fields

        #region Private and protected properties /////////////////////////
        #endregion Private and protected properties

        #region Constructor and destructor ///////////////////////////////////

        protected ViewModel()
        {
            
        }

        #endregion Constructor and destructor

        #region Events ///////////////////////////////////////////////////
        #endregion Events

        #region Public mehtods ////////////////////////////////////////////
        #endregion Public methods

        #region Internal methods /////////////////////////////////////////////

        #endregion Internal mehtods

        #region Protected methods /////////////////////////////////////////

        /// <summary>
        /// Raises PropertyChanged once per expression, in order, for example
        /// RaisePropertyChanged(() =&gt; A, () =&gt; B) notifies A and then B.
        /// </summary>
        protected virtual void RaisePropertyChanged(params Expression<Func<object>>[] propertyExpressions)
        {
            foreach (var propertyExpression in propertyExpressions)
                RaisePropertyChanged(GetPropertyNameFromExpression(propertyExpression));
        }

        protected string GetPropertyNameFromExpression(LambdaExpression expression)
        {
            System.Linq.Expressions.Expression bodyExpression = expression.Body;
            // Value-type properties arrive wrapped in a Convert node because the lambda returns
            // object, so the conversions are peeled off before the member is read.
            while (bodyExpression is UnaryExpression unaryExpression)
                bodyExpression = unaryExpression.Operand;
            // Throws InvalidCastException if the body is not a member access, for example a method
            // call.
            var memberExpression = (MemberExpression)bodyExpression;
            return memberExpression.Member.Name;
        }

        protected void ShowInformationDialog(string text, string caption, MessageBoxImage image)
        {
            // The "Information" key must match the messenger action in the view, or no dialog is
            // shown.
            Messenger.Raise(new InformationMessage(text, caption, image, "Information"));
        }

        protected bool? ShowConfirmationDialog(string text, string caption, MessageBoxImage image)
        {
            var message = new ConfirmationMessage(text, caption, image, MessageBoxButton.YesNo, "Confirmation");
            Messenger.Raise(message);
            // Null when the view does not handle the message or the box is dismissed without an
            // answer.
            return message.Response;
        }

        #endregion Protected mehtods
    }
}
