/*
 * Carries the array of analysis results alongside the error, cancellation flag and user state of a
 * finished asynchronous operation, and exposes the stored array through the read-only Result
 * property.
 */
using System;
using System.ComponentModel;

namespace MINEVEX.Valkyrie
{
    /// <summary>
    /// Notifies when the asynchronous operation has completed. 
    /// </summary>
    public class AnalyzeCompletedEventArgs<T>:AsyncCompletedEventArgs
    {
        private readonly T[] _analysisResult;

        public AnalyzeCompletedEventArgs(T[] analysisResult, Exception e, bool canceled, object state) : base(e, canceled, state)
        {
            _analysisResult = analysisResult;
        }

        public T[] Result
        {
            get { return _analysisResult; }
        }
    }
}
