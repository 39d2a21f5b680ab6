/*
 * Base class that lets derived models raise PropertyChanged, either with the caller's member name
 * filled in by the compiler or with lambdas such as () => Count, each naming one property.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace NAZCA5.License.Models
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void RaisePropertyChanged(params Expression<Func<object>>[] propertyExpressions)
        {
            foreach (var propertyExpression in propertyExpressions) {
                RaisePropertyChanged(GetPropertyNameFromExpression(propertyExpression));
            }
        }

        protected string GetPropertyNameFromExpression(LambdaExpression expression)
        {
            Expression converted = expression.Body;
            // Boxing a value-type property to object wraps the member access in a Convert node, so
            // unary nodes are peeled off until the member access is reached.
            while (converted is UnaryExpression) {
                converted = ((UnaryExpression)converted).Operand;
            }

            return ((MemberExpression)converted).Member.Name;
        }
    }
}
