/*
 * Pairs a sorting expression with a direction so that one object can start or extend the ordering
 * of a query. Instances come only from the static Create methods. These take a typed selector, a
 * property name resolved by reflection through SortingExpressionFactory, or a SortingKey that
 * carries a name and a direction. In each case the actual ordering is delegated to the wrapped
 * expression.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace MINEVEX.DAL.Storage.Core.Sorting
{
    /// <summary>
    /// Represents a mechanism for sorting query results.
    /// </summary>
    /// <typeparam name="TSource">Query entity type.</typeparam>
    internal sealed class SortingKeyInternal<TSource> : ISortingKey<TSource>
    {
        private readonly ISortingExpression<TSource> _sortingExpression;
        private readonly ListSortDirection _sortOrder;


        private SortingKeyInternal(ISortingExpression<TSource> sortingExpression, ListSortDirection sortOrder)
        {
            if (sortingExpression == null)
                throw new ArgumentNullException("sortingExpression");

            _sortingExpression = sortingExpression;
            _sortOrder = sortOrder;
        }

        public ListSortDirection SortOrder
        {
            get { return _sortOrder; }
        }

        /// <summary>
        /// Use this for the first key of a sort; later keys go through ThenBy so that earlier
        /// orderings are kept.
        /// </summary>
        public IOrderedQueryable<TSource> OrderBy(IQueryable<TSource> source)
        {
            return SortingExpression.OrderBy(source, SortOrder);
        }

        public IOrderedQueryable<TSource> ThenBy(IOrderedQueryable<TSource> source)
        {
            return SortingExpression.ThenBy(source, SortOrder);
        }

        internal ISortingExpression<TSource> SortingExpression
        {
            get { return _sortingExpression; }
        }

        public static SortingKeyInternal<TSource> Create<TKey>(Expression<Func<TSource, TKey>> propertySelector,
            ListSortDirection sortOrder)
        {
            return new SortingKeyInternal<TSource>(new SortingExpression<TSource, TKey>(propertySelector), sortOrder);
        }

        /// <summary>
        /// The name is resolved against TSource's properties at creation time, so an unknown name
        /// fails here rather than when the query runs.
        /// </summary>
        public static SortingKeyInternal<TSource> Create(string keyName, ListSortDirection sortOrder)
        {
            var sortingExpression = SortingExpressionFactory<TSource>.GetSortingExpression(keyName);
            return new SortingKeyInternal<TSource>(sortingExpression, sortOrder);
        }

        public static SortingKeyInternal<TSource> Create(SortingKey sortingKey)
        {
            // Null is rejected before KeyName and SortOrder are read.
            if (sortingKey == null) throw new ArgumentNullException("sortingKey");
            return Create(sortingKey.KeyName, sortingKey.SortOrder);
        }

        /// <summary>
        /// Renders as the selector text followed by the direction, e.g. "order =&gt; order.Name
        /// Descending".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}", SortingExpression, SortOrder);
        }
    }
}
