/*
 * Extends Livet's NotificationObject so change notifications can be raised from lambdas such as ()
 * => Name instead of string names.
 */
using System;
using System.Linq.Expressions;

namespace LicenseSettingTool.Models
{
    internal abstract class NotificationObject : Livet.NotificationObject
    {
        protected virtual void RaisePropertyChanged(params Expression<Func<object>>[] propertyExpressions)
        {
            foreach (var propertyExpression in propertyExpressions)
            {
                RaisePropertyChanged(GetPropertyNameFromExpression(propertyExpression));
            }
        }

        protected string GetPropertyNameFromExpression(LambdaExpression expression)
        {
            Expression body = expression.Body;

            // Strips conversions, e.g. the boxing Convert around a value-type property returned as
            // object, so () => IsEnabled still yields "IsEnabled"; a body that is not a member
            // access then fails the cast.
            while (body is UnaryExpression unaryExpression)
            {
                body = unaryExpression.Operand;
            }

            return ((MemberExpression)body).Member.Name;
        }
    }
}
