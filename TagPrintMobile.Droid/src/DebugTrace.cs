/*
 * Implements the MvvmCross trace interface with every overload discarding its input, so no trace
 * output is produced.
 */
using Cirrious.CrossCore.Platform;

namespace TagPrintMobile.Droid
{
    public class DebugTrace : IMvxTrace
    {
		#region Public Methods and Operators

		/// <summary>
		/// The message delegate is never invoked, so building its text costs nothing.
		/// </summary>
		public void Trace(MvxTraceLevel level, string tag, System.Func<string> message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            try
            {
            }
            catch (System.FormatException)
            {
                Trace(MvxTraceLevel.Error, tag, "Exception during trace of {0} {1} {2}", level, message);
            }
        }
		#endregion
	}
}
