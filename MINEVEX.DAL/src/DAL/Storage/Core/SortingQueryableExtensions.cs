/*
 * Public entry points for ordering and paging queries. Name-based and key-based sorts are
 * converted to SortingKeyInternal objects and applied in array order: the first as OrderBy and
 * each later one as ThenBy, so earlier keys take priority. SortAndPage applies an optional Sorting
 * first and then optional paging. Paging turns a page index and a page size into Skip and Take.
 */
using System;
using System.Linq;

using MINEVEX.DAL.Storage.Core.Sorting;

namespace MINEVEX.DAL.Storage.Core
{
    /// <summary>
    /// <see cref="IQueryable{T}"/> extensions.
    /// </summary>
    public static class SortingQueryableExtensions
    {
        public static IOrderedQueryable<TSource> Sort<TSource>(this IQueryable<TSource> source, params SortingKey[] sortingKeys)
        {
            if (sortingKeys == null) throw new ArgumentNullException("sortingKeys");
            
            // The method group binds to the Create(SortingKey) overload, which rejects a null
            // element with ArgumentNullException.
            return Sort(source, Array.ConvertAll(sortingKeys, SortingKeyInternal<TSource>.Create));
        }

        public static IOrderedQueryable<TSource> Sort<TSource>(this IQueryable<TSource> source, params string[] sortingKeys)
        {
            if (sortingKeys == null) throw new ArgumentNullException("sortingKeys");

            // Each name is wrapped in a SortingKey and sent through the SortingKey overload above.
            return Sort(source, Array.ConvertAll(sortingKeys, sortingKey => new SortingKey(sortingKey)));
        }

        public static IQueryable<TSource> SortAndPage<TSource>(
            this IQueryable<TSource> source, SortingAndPaging<TSource> sortingAndPaging)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (sortingAndPaging == null) throw new ArgumentNullException("sortingAndPaging");

            var sortedAndPagedQuery = source;

            // Sorting runs before paging so that Skip and Take cut pages from an ordered sequence.
            if (sortingAndPaging.HasSorting)
            {
                sortedAndPagedQuery = sortingAndPaging.Sorting.Sort(sortedAndPagedQuery);
            }

            if (sortingAndPaging.HasPaging)
            {
                sortedAndPagedQuery = PageInternal(sortedAndPagedQuery, sortingAndPaging.Paging);
            }

            return sortedAndPagedQuery;
        }

        public static IQueryable<TSource> Page<TSource>(this IQueryable<TSource> source, Paging paging)
        {
            if (source == null) throw new ArgumentNullException("source");

            return PageInternal(source, paging);
        }

        public static IOrderedQueryable<TSource> Sort<TSource>(this IQueryable<TSource> source, Sorting<TSource> sorting)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (sorting == null) throw new ArgumentNullException("sorting");

            return sorting.Sort(source);
        }

        internal static IOrderedQueryable<TSource> Sort<TSource>(this IQueryable<TSource> source,
            params ISortingKey<TSource>[] sortingKeys)
        {
            if (sortingKeys == null) throw new ArgumentNullException("sortingKeys");
            // An empty key list is refused because there is no key to start the ordering with.
            if (sortingKeys.Length == 0)
                throw new ArgumentOutOfRangeException("sortingKeys");

            var sortedQuery = sortingKeys[0].OrderBy(source);

            // Starting at 1 skips the key already used by OrderBy; each further key only breaks
            // ties left by the ones before it.
            for (var i = 1; i < sortingKeys.Length; i++)
            {
                sortedQuery = sortingKeys[i].ThenBy(sortedQuery);
            }

            return sortedQuery;
        }

        private static IQueryable<TSource> PageInternal<TSource>(IQueryable<TSource> source, Paging paging)
        {
            var pagedQuery = source;

            // Index is zero-based: Index 2 with Size 20 gives skip 40 and take 20, which is rows
            // 41 to 60.
            var skip = paging.Index * paging.Size;
            var take = paging.Size;

            // A zero or negative skip or take leaves that operator off, so Size 0 returns the
            // query unpaged.
            if (skip > 0) pagedQuery = pagedQuery.Skip(skip);
            if (take > 0) pagedQuery = pagedQuery.Take(take);

            return pagedQuery;
        }
    }
}
