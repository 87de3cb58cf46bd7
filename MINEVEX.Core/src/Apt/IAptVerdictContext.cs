/*
 * Extends an FLS result with a modification time and a copy operation.
 */
using System;

namespace MINEVEX.Core.Apt
{
    public interface IAptVerdictContext: IFlsResult
    {
        DateTime ModifiedDateTime { get; }
        IAptVerdictContext Clone();
    }
}
