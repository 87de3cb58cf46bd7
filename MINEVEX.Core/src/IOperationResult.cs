/*
 * Declares a settable outcome: a success flag, an exception and an error message.
 */
using System;

namespace MINEVEX.Core
{
    public interface IOperationResult
    {
        Exception Error { get; set; }
        string ErrorMessage { get; set; }
        bool IsSucceeded { get; set; }
    }
}
