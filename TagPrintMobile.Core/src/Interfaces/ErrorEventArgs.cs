/*
 * Carries an error message to event listeners; the constructor sets it once, and it stays
 * read-only afterwards.
 */
using System;
using System.Runtime;

namespace TagPrintMobile.Core.Interfaces
{
    /// <summary>
    /// a connection EventArgs model envelope
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message)
        {
            this.Message = message;
        }

        public string Message { get; private set; }
    }
}
