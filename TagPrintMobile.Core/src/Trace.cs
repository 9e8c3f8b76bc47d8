/*
 * Sends formatted log messages through MvvmCross tracing at three levels, all tagged with one
 * fixed name so they can be filtered together.
 */
using Cirrious.CrossCore.Platform;

namespace TagPrintMobile.Core
{
    public class Trace
    {
        const string Tag = "TagPrint Xpress";

        public static void Info(string message, params object[] args)
        {
            // Info is logged at the Diagnostic level.
            MvxTrace.TaggedTrace(MvxTraceLevel.Diagnostic, Tag, message, args);
        }

        public static void Warn(string message, params object[] args)
        {
            MvxTrace.TaggedTrace(MvxTraceLevel.Warning, Tag, message, args);
        }

        public static void Error(string message, params object[] args)
        {
            MvxTrace.TaggedTrace(MvxTraceLevel.Error, Tag, message, args);
        }
    }
}
