// Stand-in for the Livet MVVM library: the view-model base classes, dispatcher holder and
// property-change listener that the licence tools call (see README, "Stand-ins").
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Threading;
using Livet.Messaging;

namespace Livet
{
    /// <summary>
    /// Base of models and view models: raises PropertyChanged by property name.
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Base of view models: a messenger the view listens on, and disposables released with the view model.
    /// </summary>
    public abstract class ViewModel : NotificationObject, IDisposable
    {
        public InteractionMessenger Messenger { get; } = new InteractionMessenger();

        public LivetCompositeDisposable CompositeDisposable { get; } = new LivetCompositeDisposable();

        public void Dispose()
        {
            CompositeDisposable.Dispose();
        }
    }

    /// <summary>
    /// Disposables released together.
    /// </summary>
    public class LivetCompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> _items = new List<IDisposable>();

        public void Add(IDisposable item)
        {
            _items.Add(item);
        }

        public void Dispose()
        {
            _items.ForEach(item => item.Dispose());
            _items.Clear();
        }
    }

    /// <summary>
    /// Holds the UI thread's dispatcher, set by the application at start-up.
    /// </summary>
    public static class DispatcherHelper
    {
        public static Dispatcher UIDispatcher { get; set; }
    }
}

namespace Livet.EventListeners
{
    /// <summary>
    /// Calls a handler when the source raises PropertyChanged for a given property (or for all
    /// properties, with an empty name); filled with a collection initializer, released by Dispose.
    /// </summary>
    public class PropertyChangedEventListener : IDisposable, IEnumerable
    {
        private readonly INotifyPropertyChanged _source;
        private readonly List<KeyValuePair<string, PropertyChangedEventHandler>> _handlers = new List<KeyValuePair<string, PropertyChangedEventHandler>>();

        public PropertyChangedEventListener(INotifyPropertyChanged source)
        {
            _source = source;
            _source.PropertyChanged += OnPropertyChanged;
        }

        public void Add<T>(Expression<Func<T>> propertyExpression, PropertyChangedEventHandler handler)
        {
            var body = propertyExpression.Body;
            while (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            _handlers.Add(new KeyValuePair<string, PropertyChangedEventHandler>(((MemberExpression)body).Member.Name, handler));
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var pair in _handlers.ToArray())
            {
                if (string.IsNullOrEmpty(e.PropertyName) || pair.Key == e.PropertyName)
                {
                    pair.Value(sender, e);
                }
            }
        }

        public void Dispose()
        {
            _source.PropertyChanged -= OnPropertyChanged;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _handlers.GetEnumerator();
        }
    }
}

namespace Livet.Commands
{
    /// <summary>
    /// The tools import Livet.Commands but use none of its types (their commands are their own);
    /// this keeps the namespace in existence.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
