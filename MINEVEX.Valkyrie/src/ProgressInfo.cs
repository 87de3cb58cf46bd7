/*
 * Immutable snapshot of a batch analysis that holds the total file count, the processed count and
 * the results gathered so far, and derives a completion percentage from the counts. Empty and
 * CreateFromTotal build starting snapshots whose result array is empty.
 */
namespace MINEVEX.Valkyrie
{
    public class ProgressInfo<T>
    {
        private readonly int _totalCount;
        private readonly int _processedCount;
        private readonly T[] _results;

        public T[] Results
        {
            get { return _results; }
        }

        public static ProgressInfo<T> Empty
        {
            get
            {
                return new ProgressInfo<T>(0, 0, new T[0]);
            }
        }

        public ProgressInfo(int total, int processed, T[] results)
        {
            _results = results;
            _totalCount = total;
            _processedCount = processed;
        }

        public int TotalFileCount
        {
            get { return _totalCount; }
        }

        public int ProcessedFileCount
        {
            get { return _processedCount; }
        }

        /// <summary>
        /// A zero total returns 0 rather than dividing by zero, and the double cast avoids integer
        /// division, so 3 processed of 12 gives 25.0 rather than 0.
        /// </summary>
        public double Percentage
        {
            get
            {
                if (TotalFileCount == 0)
                {
                    return 0;
                }

                return ((double) ProcessedFileCount/TotalFileCount)*100.0;
            }
        }

        public static ProgressInfo<T> CreateFromTotal(int totalFileCount)
        {
            return new ProgressInfo<T>(totalFileCount, 0, new T[0]);
        }
    }
}
