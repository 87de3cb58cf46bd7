/*
 * Turns a property name known only at run time into a sorting expression. It builds the lambda
 * parameter => parameter.Property over TSource, reads the property's real type, and closes
 * SortingExpression over TSource and that type through reflection. The result comes back as
 * ISortingExpression, so callers never need the key type.
 */
using System;
using System.Linq.Expressions;
using System.Text;

namespace MINEVEX.DAL.Storage.Core.Sorting
{
    /// <summary>
    /// Represents a factory of key sorting expessions
    /// </summary>
    /// <typeparam name="TSource">Entity type.</typeparam>
    internal static class SortingExpressionFactory<TSource>
    {
        public static ISortingExpression<TSource> GetSortingExpression(string keyName)
        {
            if (keyName == null) throw new ArgumentNullException("keyName");
            // Null and empty names are rejected up front; a name that matches no property still
            // fails later, inside Expression.Property, with an ArgumentException.
            if (keyName.Length == 0) throw new ArgumentException("The value should not be an empty string.", "keyName");
            return CreateSortingExpressionInstance(keyName);
        }

        private static ISortingExpression<TSource> CreateSortingExpressionInstance(string propertyName)
        {
            var sourceType = typeof(TSource);
            var sourceTypeName = GetParamName(sourceType);
            var param = Expression.Parameter(sourceType, sourceTypeName);
            var prop = Expression.Property(param, propertyName);
            var returnType = prop.Type;
            // Building the delegate type from the property's own type, e.g. Func<Order, DateTime>,
            // keeps the key from being typed as object in the expression.
            var returnLambdaType = typeof(Func<,>).MakeGenericType(sourceType, returnType);
            var lambdaExpr = Expression.Lambda(returnLambdaType, prop, param);
            return CreateSortingExpressionInstance(lambdaExpr, sourceType, returnType);
        }

        /// <summary>
        /// Derives the lambda parameter name from the type name. An upper-case first letter is
        /// lowered, so "Order" becomes "order", while a first letter that is already lower case is
        /// replaced with '_', so "order" becomes "_rder".
        /// </summary>
        private static string GetParamName(Type paramType)
        {
            var sb = new StringBuilder(paramType.Name);
            var firstChar = sb[0];
            sb[0] = char.IsLower(firstChar) ? '_' : char.ToLowerInvariant(firstChar);
            return sb.ToString();
        }

        private static ISortingExpression<TSource> CreateSortingExpressionInstance(LambdaExpression lambdaExpression,
            Type sourceType, Type returnType)
        {
            var expressionType = typeof(SortingExpression<,>).MakeGenericType(sourceType, returnType);
            // At run time the lambda built above is an Expression<Func<TSource, TKey>>, so it
            // matches the single constructor of the closed SortingExpression type.
            var expressionInstance = Activator.CreateInstance(expressionType, lambdaExpression);
            return (ISortingExpression<TSource>) expressionInstance;
        }
    }

}
