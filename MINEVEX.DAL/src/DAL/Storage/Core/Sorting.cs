/*
 * Sorting collects sort keys, given by name, by SortingKey or by property expression, through
 * fluent calls that return the same instance. Sort hands all keys to the query's Sort extension in
 * the order they were added. SortingAndPaging bundles one Sorting with one Paging, substituting
 * empty defaults so neither is ever null. An implicit conversion lets a Sorting be passed where a
 * SortingAndPaging is expected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

using MINEVEX.DAL.Storage.Core.Sorting;

namespace MINEVEX.DAL.Storage.Core
{
	public sealed class Sorting<TSource>
	{
		private readonly List<ISortingKey<TSource>> _sortingKeys;

		public Sorting()
		{
			// Ten is only the starting capacity; the list grows as keys are added.
			_sortingKeys = new List<ISortingKey<TSource>>(10);
		}

		/// <summary>
		/// Appends to and returns this instance, so a Sorting that is shared elsewhere is changed
		/// too. The static OrderBy methods start from a fresh one.
		/// </summary>
		public Sorting<TSource> ThenBy(string key, ListSortDirection sortOrder)
		{
			Add(SortingKeyInternal<TSource>.Create(key, sortOrder));
			return this;
		}

		public Sorting<TSource> ThenBy(params SortingKey[] sortingKeys)
		{
			// An empty array adds nothing, leaving HasSorting false.
			if (sortingKeys == null) throw new ArgumentNullException("sortingKeys");

			foreach (SortingKey sortingKey in sortingKeys)
			{
				Add(SortingKeyInternal<TSource>.Create(sortingKey));
			}

			return this;
		}

		public Sorting<TSource> ThenBy<TKey>(Expression<Func<TSource, TKey>> propertySelector, ListSortDirection sortOrder = ListSortDirection.Ascending)
		{
			Add(SortingKeyInternal<TSource>.Create(propertySelector, sortOrder));
			return this;
		}

		public static Sorting<TSource> OrderBy(string key, ListSortDirection sortOrder)
		{
			var sorting = new Sorting<TSource>();
			return sorting.ThenBy(key, sortOrder);
		}

		public static Sorting<TSource> OrderBy(params SortingKey[] sortingKeys)
		{
			var sorting = new Sorting<TSource>();
			return sorting.ThenBy(sortingKeys);
		}

		public static Sorting<TSource> OrderBy<TKey>(Expression<Func<TSource, TKey>> propertySelector, ListSortDirection sortOrder = ListSortDirection.Ascending)
		{
			var sorting = new Sorting<TSource>();
			return sorting.ThenBy(propertySelector, sortOrder);
		}

		private void Add(ISortingKey<TSource> sortingKey)
		{
			_sortingKeys.Add(sortingKey);
		}

		#region Properties

		public bool HasSorting
		{
			get { return _sortingKeys.Count > 0; }
		}

		#endregion

		#region Methods

		internal IOrderedQueryable<TSource> Sort(IQueryable<TSource> source)
		{
			if (source == null) throw new ArgumentNullException("source");
			// Callers must check HasSorting first, since an empty key list throws here.
			if (!HasSorting) throw new InvalidOperationException("No sorting keys");

			return source.Sort(_sortingKeys.ToArray());
		}

		#endregion

		public override string ToString()
		{
			if (!HasSorting)
			{
				return base.ToString();
			}

			// Keys are joined with ", ", so keys rendering as "a" and "b" give "a, b". The 128
			// characters per key only size the initial buffer.
			var sb = new StringBuilder(_sortingKeys.Count * 128);

			sb.Append(_sortingKeys[0].ToString());

			for (int i = 1; i < _sortingKeys.Count; i++)
			{
				ISortingKey<TSource> key = _sortingKeys[i];
				sb.Append(", ");
				sb.Append(key.ToString());
			}

			return sb.ToString();
		}
	}

	public static class SortingAndPaging
	{
		public static SortingAndPaging<TSource> Create<TSource>(Sorting<TSource> sorting = null, Paging paging = null)
		{
			return new SortingAndPaging<TSource>(sorting, paging);
		}

		public static SortingAndPaging<TSource> Create<TSource>(Paging paging)
		{
			return new SortingAndPaging<TSource>(paging);
		}
	}

	public sealed class SortingAndPaging<TSource>
	{
		private readonly Paging _paging;
		private readonly Sorting<TSource> _sorting;

		public SortingAndPaging(Sorting<TSource> sorting = null, Paging paging = null)
		{
			// Null arguments become an empty Sorting and a size-0 Paging. The properties are
			// therefore never null, and HasSorting and HasPaging start false.
			_paging = paging ?? new Paging();
			_sorting = sorting ?? new Sorting<TSource>();
		}

		public SortingAndPaging(Paging paging) : this(null, paging)
		{
		}

		#region Properties

		public Paging Paging
		{
			get { return _paging; }
		}

		public Sorting<TSource> Sorting
		{
			get { return _sorting; }
		}

		public bool HasSorting
		{
			get { return Sorting.HasSorting; }
		}

		public bool HasPaging
		{
			get { return Paging.HasPaging; }
		}

		#endregion

		public override string ToString()
		{
			// Doubled braces print literally, giving for example "Sorting={a}, Paging={Index=2,
			// Size=10}". With neither part set, the type name is returned.
			if (!HasSorting && !HasPaging)
			{
				return base.ToString();
			}

			var sb = new StringBuilder();

			if (HasSorting)
			{
				sb.Append(String.Format("Sorting={{{0}}}", Sorting));
			}

			if (HasPaging)
			{
				if (HasSorting) sb.Append(", ");
				sb.Append(String.Format("Paging={{{0}}}", Paging));
			}

			return sb.ToString();
		}

		/// <summary>
		/// A Sorting variable holding null converts to a non-null bundle with no sorting and no
		/// paging, not to null.
		/// </summary>
		public static implicit operator SortingAndPaging<TSource>(Sorting<TSource> sorting)
		{
			return new SortingAndPaging<TSource>(sorting);
		}
	}
}
