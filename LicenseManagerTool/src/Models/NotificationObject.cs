/*
 * Lets subclasses raise change notifications with lambdas such as () => Name instead of string
 * literals. The property name is read from each lambda's expression tree and passed to the
 * inherited string overload.
 */
using System;
using System.Linq.Expressions;

namespace LicenseManagerTool.Models
{
    internal abstract class NotificationObject : Livet.NotificationObject
    {
        protected virtual void RaisePropertyChanged(
            params Expression<Func<object>>[] propertyExpressions)
        {
            foreach (var propertyExpression in propertyExpressions)
            {
                RaisePropertyChanged(GetPropertyNameFromExpression(propertyExpression));
            }
        }

        protected string GetPropertyNameFromExpression(LambdaExpression expression)
        {
            var currentExpression = expression.Body;
            // A value-type property boxed to object, such as () => Count, is wrapped in a Convert
            // node. Unwrapping it here keeps the cast below from failing.
            while (currentExpression is UnaryExpression unaryExpression)
            {
                currentExpression = unaryExpression.Operand;
            }
            // Throws InvalidCastException if the body is not a member access, for example a method
            // call.
            var body = (MemberExpression)currentExpression;
            return body.Member.Name;
        }
    }
}
