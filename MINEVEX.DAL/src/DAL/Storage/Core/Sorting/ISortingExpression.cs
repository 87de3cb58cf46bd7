using System.ComponentModel;
using System.Linq;

namespace MINEVEX.DAL.Storage.Core.Sorting
{
    /// <summary>
    /// Used for sorting query (first using OrderBy... and .ThenBy for all other cases)
    /// </summary>
    /// <typeparam name="TSource"></typeparam>
    internal interface ISortingExpression<TSource>
    {
        IOrderedQueryable<TSource> OrderBy(IQueryable<TSource> source, ListSortDirection sortOrder);
        IOrderedQueryable<TSource> ThenBy(IOrderedQueryable<TSource> source, ListSortDirection sortOrder);
    }
}
