/*
 * Holds a page size, a page index and a fixed flag asking for a total page count. The query
 * helpers read these and, when the flag is set, pass the unpaged row count to SetTotalPages.
 */
using System;

namespace MINEVEX.DAL.Storage.Core
{
	public sealed class Paging
	{
		private readonly bool _calculateTotalPages;

		public Paging(int pageSize, int pageIndex, bool calculateTotalPages = false)
		{
			Size = pageSize;
			Index = pageIndex;
			_calculateTotalPages = calculateTotalPages;
		}

		public Paging() : this(0, 0)
		{
		}

		#region Properties

		public bool CalculateTotalPages
		{
			get { return _calculateTotalPages; }
		}

		public int Index { get; set; }

		public int Size { get; set; }

		public bool HasPaging
		{
			get { return Size > 0 && Index >= 0; }
		}

		public int TotalPages { get; private set; }

		#endregion

		public override string ToString()
		{
			if (!HasPaging)
			{
				return base.ToString();
			}

			return String.Format("Index={0}, Size={1}", Index, Size);
		}

		internal void SetTotalPages(int totalItemsCount)
		{
			int pages = 0;

			// Rounds up: 25 items at size 10 gives 2 whole pages with remainder 5, so 3. A zero
			// size or no items gives 0.
			if (Size > 0 && totalItemsCount > 0)
			{
				int pagesAndRemainder = totalItemsCount / Size;
				pages = (totalItemsCount % Size > 0 ? pagesAndRemainder + 1 : pagesAndRemainder);
			}
			TotalPages = pages;
		}
	}
}
