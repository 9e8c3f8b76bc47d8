/*
 * Raises an event that carries each reported error to its listeners.
 */
using System;

namespace TagPrintMobile.Core.Interfaces
{
    public interface IErrorSource
    {
        event EventHandler<ErrorEventArgs> ErrorReported;
    }
}
