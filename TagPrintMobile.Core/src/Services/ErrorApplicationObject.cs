using System;
using Cirrious.CrossCore.Core;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Services
{
    /// <summary>
    /// Takes reported errors from any thread and raises them to the error source's listeners on
    /// the main thread.
    /// </summary>
    public class ErrorApplicationObject : MvxMainThreadDispatchingObject, IErrorReporter, IErrorSource
    {
        public event EventHandler<ErrorEventArgs> ErrorReported;

        public void ReportError(string error)
        {
            InvokeOnMainThread(() =>
            {
                var handler = ErrorReported;
                if (handler != null)
                {
                    handler(this, new ErrorEventArgs(error));
                }
            });
        }
    }
}
