using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Runtime.CompilerServices;

using MINEVEX.DAL.Entities;

namespace MINEVEX.DAL.Storage.Core
{
	/// <summary>
	/// Every database read in this layer goes through these helpers. This keeps sorting, paging,
	/// total page counting and tracking handled the same way everywhere.
	/// </summary>
	internal static class ExecuteDbQueryExtensions
	{
		#region Public methods

		/// <summary>
		///		Этот метод нужно использовать для получения результата запроса (выборки данных) к БД.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <param name="sortingAndPaging">
		///		Сортировка и/или выборка результата запроса.
		///		<para> В случае если ссылка <see langword="null" />, сортировка и постраничная выборка отключаются.</para>
		/// </param>
		/// <param name="cacheEntitiesInContext">
		///		Отслеживать (кешировать) некоторые сущности в контексте БД для обеспечения высокой производительности
		///		запросов (например при их модификации в будущем).
		/// </param>
		/// <returns>Результат выполнения запроса.</returns>
		public static TSource[] ExecuteDbQuery<TSource>(this IQueryable<TSource> query, SortingAndPaging<TSource> sortingAndPaging = null,
			bool cacheEntitiesInContext = true) where TSource : class
		{
			if (query == null) throw new ArgumentNullException("query");

			// The count query is built from the query before sorting and paging. So TotalPages
			// covers every matching row, not just the current page.
			QueryWithPaging<TSource> resultQueriesWithPaging = BuildQuery(query, sortingAndPaging, cacheEntitiesInContext);
			// The count runs as its own database round trip, before the page is fetched, and only
			// when total pages were requested.
			ExecuteCalcTotalPages(sortingAndPaging, resultQueriesWithPaging.TotalItemsCountQuery);

			return ExecuteQueryInternal(resultQueriesWithPaging.ResultQuery);
		}

		/// <summary>
		///		Этот метод нужно использовать для получения результата запроса (выборки данных) к БД в случаях,
		///		когда оригинальный запрос собран в коде.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <returns>Результат выполнения запроса.</returns>
		public static TSource[] ExecuteDbQuery<TSource>(this IQueryable<TSource> query)
		{
			// This overload has no class constraint, so it also serves projections to value types.
			// It never changes tracking.
			return ExecuteQueryInternal(query);
		}

		/// <summary>
		///		Этот метод нужно использовать для получения результата запроса (выборки данных) к БД.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <param name="cacheEntitiesInContext">
		///		Отслеживать (кешировать) некоторые сущности в контексте БД для обеспечения высокой производительности
		///		запросов (например при их модификации в будущем).
		/// </param>
		/// <returns>Результат выполнения запроса.</returns>
		public static TSource[] ExecuteDbQuery<TSource>(this DbSqlQuery<TSource> query, bool cacheEntitiesInContext = true) where TSource : class
		{
			// With tracking off, the materialized entities are not attached, so changes made to
			// them are not saved by this context.
			DbSqlQuery<TSource> result = cacheEntitiesInContext ? query : query.AsNoTracking();
			return ExecuteQueryInternal(result);
		}

		/// <summary>
		///		Этот метод нужно использовать для получения результата запроса (выборки данных) к БД в случаях,
		///		когда оригинальный запрос собран в коде.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <returns>Результат выполнения запроса.</returns>
		public static TSource[] ExecuteDbQuery<TSource>(this DbSqlQuery<TSource> query) where TSource : class
		{
			return ExecuteQueryInternal(query);
		}

		/// <summary>
		///		Этот метод нужно использовать для выполнения некоторой модификации сущностей, получаемых в результате запроса.
		///		<para> Метод выполняет переданнное в него Action для каждой сущности из результата запроса к БД.</para>
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <param name="entityProcessAction">Action для выполнения действий с результирующими сущностями.</param>
		/// <param name="sortingAndPaging">
		///		Сортировка и/или выборка результата запроса.
		///		<para> В случае если ссылка <see langword="null" />, сортировка и постраничная выборка отключаются.</para>
		/// </param>
		/// <param name="cacheEntitiesInContext">
		///		Отслеживать (кешировать) некоторые сущности в контексте БД для обеспечения высокой производительности
		///		запросов (например при их модификации в будущем).
		/// </param>
		/// <returns>В случае , если сущности модифицированы удачно <see langword="true" />, иначе — <see langword="false" />.</returns>
		public static bool ProcessDbQuery<TSource>(this IQueryable<TSource> query, Func<TSource, bool> entityProcessAction,
			SortingAndPaging<TSource> sortingAndPaging = null, bool cacheEntitiesInContext = true) where TSource : class
		{
			if (query == null) throw new ArgumentNullException("query");
			if (entityProcessAction == null) throw new ArgumentNullException("entityProcessAction");

			QueryWithPaging<TSource> resultQueriesWithPaging = BuildQuery(query, sortingAndPaging, cacheEntitiesInContext);
			ExecuteCalcTotalPages(sortingAndPaging, resultQueriesWithPaging.TotalItemsCountQuery);

			// Stops at the first entity for which the action returns false. Entities after it are
			// never processed. An empty result gives true.
			return ProcessQueryInternal(resultQueriesWithPaging.ResultQuery, entityProcessAction);
		}

		/// <summary>
		///		Этот метод нужно использовать для выполнения некоторой модификации сущностей, получаемых в результате запроса, в случаях,
		///		когда оригинальный запрос собран в коде.
		///		<para> Метод выполняет переданнное в него Action для каждой сущности из результата запроса к БД.</para>
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <param name="entityProcessAction">Action для выполнения действий с результирующими сущностями.</param>
		/// <returns>В случае , если сущности модифицированы удачно <see langword="true" />, иначе — <see langword="false" />.</returns>
		public static bool ProcessDbQuery<TSource>(this IQueryable<TSource> query, Func<TSource, bool> entityProcessAction)
		{
			// Runs the action over the query exactly as given, with no paging or tracking changes.
			return ProcessQueryInternal(query, entityProcessAction);
		}

		/// <summary>
		///		Этот метод нужно использовать для выполнения некоторой модификации сущностей, получаемых в результате запроса, в случаях,
		///		когда оригинальный запрос собран в коде.
		///		<para> Метод выполняет переданнное в него Action для каждой сущности из результата запроса к БД.</para>
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <param name="entityProcessAction">Action для выполнения действий с результирующими сущностями.</param>
		/// <returns>В случае , если сущности модифицированы удачно <see langword="true" />, иначе — <see langword="false" />.</returns>
		public static bool ProcessDbQuery<TSource>(this DbSqlQuery<TSource> query, Func<TSource, bool> entityProcessAction) where TSource : class
		{
			return ProcessQueryInternal(query, entityProcessAction);
		}

		/// <summary>
		///		Этот метод нужно использовать для получения первой записи в результирующей выборке из БД или значения по умолчанию в случае
		///		отсутствия в результате запроса каких-либо записей (выборка данных) к БД.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <param name="sorting">
		///		Сортировка и/или выборка результата запроса.
		///		<para> В случае если ссылка <see langword="null" />, сортировка и постраничная выборка отключаются.</para>
		/// </param>
		/// <param name="cacheEntitiesInContext">
		///		Отслеживать (кешировать) некоторые сущности в контексте БД для обеспечения высокой производительности
		///		запросов (например при их модификации в будущем).
		/// </param>
		/// <returns>Первый элемент результирующей выборки из БД или значение по умолчанию в случае отсутствия в результате запроса каких-либо записей.</returns>
		public static TSource ExecuteDbQueryFirstOrDefault<TSource>(this IQueryable<TSource> query, Sorting<TSource> sorting = null,
			bool cacheEntitiesInContext = true, bool includeRelations = false) where TSource : class
		{
			if (query == null) throw new ArgumentNullException("query");

			// With includeRelations the entity's navigation properties (other entities, or
			// collections of them) are loaded with it.
			if (includeRelations)
				foreach (var property in typeof(TSource).GetProperties().Where(p => typeof(IEntity).IsAssignableFrom(p.PropertyType)
					|| p.PropertyType.IsGenericType && typeof(IEntity).IsAssignableFrom(p.PropertyType.GetGenericArguments()[0])))
					query = query.Include(property.Name);

			// The Sorting argument becomes a SortingAndPaging through its implicit conversion.
			// Even a null sorting is wrapped into a non-null object with no keys and no paging.
			IQueryable<TSource> resultQuery = BuildQuery(query, sorting, cacheEntitiesInContext).ResultQuery;
			return ExecuteFirstOrDefaultQueryInternal(resultQuery);
		}

		/// <summary>
		///		Этот метод нужно использовать для получения единственной записи в результирующей выборке из БД или <see langword="null" />
		///		в случае отсутствия в результате запроса каких-либо записей (выборка данных) к БД.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <param name="cacheEntitiesInContext">
		///		Отслеживать (кешировать) некоторые сущности в контексте БД для обеспечения высокой производительности
		///		запросов (например при их модификации в будущем).
		/// </param>
		/// <returns>Единственный элемент результирующей выборки из БД или <see langword="null" /> в случае отсутствия в результате запроса каких-либо записей.</returns>
		public static TSource ExecuteDbQuerySingleOrDefault<TSource>(this IQueryable<TSource> query, bool cacheEntitiesInContext = true) where TSource : class
		{
			if (query == null) throw new ArgumentNullException("query");

			// Passing null turns off sorting and paging, so only the tracking choice is applied.
			IQueryable<TSource> resultQuery = BuildQuery(query, null, cacheEntitiesInContext).ResultQuery;
			// Throws if the query returns more than one row.
			return ExecuteSingleOrDefaultQueryInternal(resultQuery);
		}

		/// <summary>
		///		Этот метод нужно использовать для получения количества записей в результирующей выборке из БД.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <returns>Количество записей в результирующей выборке из БД.</returns>
		public static int ExecuteDbQueryCount<TSource>(this IQueryable<TSource> query)
		{
			if (query == null) throw new ArgumentNullException("query");

			// Counts every row of the query as given; any paging already inside it is kept.
			return ExecuteCountQueryInternal(query);
		}

		/// <summary>
		///		Этот метод нужно использовать для получения максимального значения в результирующей выборке из БД.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <returns>Максимальное значение из результирующей выборки из БД.</returns>
		public static TSource ExecuteDbQueryMax<TSource>(this IQueryable<TSource> query)
		{
			if (query == null) throw new ArgumentNullException("query");
			// On an empty result this throws for a non-nullable value type and returns null for a
			// nullable or reference type.
			return ExecuteMaxQueryInternal(query);
		}

		/// <summary>
		///		Этот метод нужно использовать для определения существования записей в результирующей выборке из БД.
		/// </summary>
		/// <typeparam name="TSource">Тип сущностей БД, работа с которыми производятся в этом запросе запросе.</typeparam>
		/// <param name="query">Запрос к базе данных.</param>
		/// <returns><see langword="true" /> в случае, если полученная результирующая выборка содержит какие-либо записи, иначе — <see langword="false" />.</returns>
		public static bool ExecuteDbQueryAny<TSource>(this IQueryable<TSource> query)
		{
			if (query == null) throw new ArgumentNullException("query");

			return ExecuteAnyQueryInternal(query);
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Returns two queries built from the same source. The result query gets sorting, paging
		/// and the tracking choice. The count query gets none of them.
		/// </summary>
		private static QueryWithPaging<TSource> BuildQuery<TSource>(IQueryable<TSource> query, SortingAndPaging<TSource> sortingAndPaging,
			bool cacheEntitiesInContext) where TSource : class
		{
			IQueryable<TSource> resultQuery = query;
			IQueryable<TSource> totalCountQuery = query;

			if (sortingAndPaging != null)
			{
				resultQuery = resultQuery.SortAndPage(sortingAndPaging);
			}

			// AsNoTracking is applied last, after any ordering and paging.
			resultQuery = resultQuery.AsCachedInContext(cacheEntitiesInContext);

			//Query with return total items count
			return new QueryWithPaging<TSource>(resultQuery, totalCountQuery);
		}

		/// <summary>
		/// Pairs the page query with the query used to count every matching row.
		/// </summary>
		private struct QueryWithPaging<TSource>
		{
			public QueryWithPaging(IQueryable<TSource> resultQuery, IQueryable<TSource> totalCountQuery) : this()
			{
				ResultQuery = resultQuery;
				TotalItemsCountQuery = totalCountQuery;
			}

			public IQueryable<TSource> ResultQuery { get; private set; }

			public IQueryable<TSource> TotalItemsCountQuery { get; private set; }
		}

		#endregion

		#region Helpers

		private static IQueryable<TSource> AsCachedInContext<TSource>(this IQueryable<TSource> source, bool cacheEntities) where TSource : class
		{
			return cacheEntities ? source : source.AsNoTracking();
		}

		/// <summary>
		/// Nothing happens unless paging is active (Size &gt; 0) and total pages were asked for.
		/// Otherwise TotalPages keeps its old value.
		/// </summary>
		private static void ExecuteCalcTotalPages<TEntity>(SortingAndPaging<TEntity> sortingAndPaging, IQueryable<TEntity> totalItemsCountQuery)
		{
			if (sortingAndPaging != null && sortingAndPaging.HasPaging && sortingAndPaging.Paging.CalculateTotalPages)
			{
				int totalItemsCount = ExecuteCountQueryInternal(totalItemsCountQuery);
				sortingAndPaging.Paging.SetTotalPages(totalItemsCount);
			}
		}

		private static bool ProcessQueryInternal<TSource>(IEnumerable<TSource> query, Func<TSource, bool> entityProcessAction)
		{
			// All short-circuits: it stops at the first false and is true for an empty sequence.
			return query.All(entityProcessAction);
		}

		private static TSource[] ExecuteQueryInternal<TSource>(IEnumerable<TSource> resultQuery)
		{
			// The query runs here; the results are materialized in full into an array.
			return resultQuery.ToArray();
		}

		private static TSource ExecuteFirstOrDefaultQueryInternal<TSource>(IQueryable<TSource> resultQuery)
		{
			return resultQuery.FirstOrDefault();
		}

		private static TSource ExecuteSingleOrDefaultQueryInternal<TSource>(IQueryable<TSource> resultQuery)
		{
			return resultQuery.SingleOrDefault();
		}

		private static int ExecuteCountQueryInternal<TSource>(IQueryable<TSource> resultQuery)
		{
			return resultQuery.Count();
		}

		private static TSource ExecuteMaxQueryInternal<TSource>(IQueryable<TSource> resultQuery)
		{
			return resultQuery.Max();
		}

		private static bool ExecuteAnyQueryInternal<TSource>(IQueryable<TSource> resultQuery)
		{
			return resultQuery.Any();
		}

		#endregion

		#region EVIL HACKS

		/// <summary>
		///		<para>
		///			Выполняет данный Action без автоматического отслеживания изменений сущностей в контексте.
		///			<para>Полезно для массовых операций (конвертации и т.п.).</para>
		///		</para>
		/// </summary>
		/// <param name="dbContext">Контекст БД.</param>
		/// <param name="dbContextAction">Выполняемый action над БД.</param>
		public static void ExecuteDbContextActionWithoutAutoDetectChanges(this DbContext dbContext, Action dbContextAction)
		{
			if (dbContext == null) throw new ArgumentNullException("dbContext");
			if (dbContextAction == null) throw new ArgumentNullException("dbContextAction");

			//Save current sheck state
			bool detectChangesEnabled = dbContext.Configuration.AutoDetectChangesEnabled;

			try
			{
				//DetectChanges - is evil!
				dbContext.Configuration.AutoDetectChangesEnabled = false;
				dbContextAction();
			}
			finally
			{
				// Restored even when the action throws, so the context is not left with detection
				// off.
				dbContext.Configuration.AutoDetectChangesEnabled = detectChangesEnabled;
			}
		}

		#endregion
	}
}
