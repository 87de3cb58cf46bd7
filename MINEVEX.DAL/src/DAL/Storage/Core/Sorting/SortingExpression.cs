/*
 * Wraps a typed property-selector lambda and applies it to a query, either as the first ordering
 * or as a later tie-breaking ordering, in the direction passed in. Because the key type is a
 * generic parameter, the selector goes straight to Queryable's OrderBy and ThenBy with no cast, so
 * query providers see the property's own type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace MINEVEX.DAL.Storage.Core.Sorting
{
    /// <summary>
    /// Represents a expression which creates a query with sorting by property.
    /// </summary>
    /// <typeparam name="TSource">Entity type.</typeparam>
    /// <typeparam name="TKey">Key (property) for sorting type.</typeparam>
    internal sealed class SortingExpression<TSource, TKey> : ISortingExpression<TSource>
    {
        private readonly Expression<Func<TSource, TKey>> _propertySelector;

        /// <summary>
        /// Null is rejected here, so every later call can use the selector without checking it.
        /// </summary>
        public SortingExpression(Expression<Func<TSource, TKey>> propertySelector)
        {
            if (propertySelector == null)
                throw new ArgumentNullException("propertySelector");

            _propertySelector = propertySelector;
        }

        public Expression<Func<TSource, TKey>> PropertySelector
        {
            get { return _propertySelector; }
        }

        public IOrderedQueryable<TSource> OrderBy(IQueryable<TSource> source, ListSortDirection sortOrder)
        {
            // Any value other than Ascending, including Descending, sorts descending.
            var orderedQuery = sortOrder == ListSortDirection.Ascending
                ? source.OrderBy(PropertySelector)
                : source.OrderByDescending(PropertySelector);

            return orderedQuery;
        }

        /// <summary>
        /// Needs an already ordered query; it adds a secondary key and keeps the existing order
        /// instead of replacing it.
        /// </summary>
        public IOrderedQueryable<TSource> ThenBy(IOrderedQueryable<TSource> source, ListSortDirection sortOrder)
        {
            var orderedQuery = sortOrder == ListSortDirection.Ascending
                ? source.ThenBy(PropertySelector)
                : source.ThenByDescending(PropertySelector);

            return orderedQuery;
        }

        public override string ToString()
        {
            return PropertySelector.ToString();
        }
    }
}
