/*
 * Provides a lazy DistinctBy that keeps the first element for each key and preserves the order of
 * the source.
 */
namespace MINEVEX.Common
{
using System;
using System.Collections.Generic;

public static class LinqExtensions
{
    public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
        // HashSet.Add returns false for a key already seen. Example: keys 1, 2, 1 yield only the
        // first two elements.
        var seenKeys = new HashSet<TKey>();
        foreach (var element in source)
            if (seenKeys.Add(keySelector(element)))
                yield return element;
    }
}
}
