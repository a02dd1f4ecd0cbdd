/*
 * Hands out loggers that write through System.Diagnostics.Trace. GetLogger builds a new
 * TraceLogger on each call, labelled with the type's full name, and both levels share one
 * formatting method.
 */
using System;
using System.Diagnostics;

namespace ZALNERA.SSO.Utility.Logging
{
    public interface ILogger
    {
        void Debug(string message);
        void Error(string message, Exception exception);
    }

    public static class LogManager
    {
        public static ILogger GetLogger(Type type)
        {
            return new TraceLogger(type.FullName);
        }

        /// <summary>
        /// Writes each entry as one line with its time, level and type through System.Diagnostics.Trace.
        /// </summary>
        private class TraceLogger : ILogger
        {
            private readonly string typeName;

            public TraceLogger(string typeName)
            {
                this.typeName = typeName;
            }

            public void Debug(string message)
            {
                Write("DEBUG", message, null);
            }

            public void Error(string message, Exception exception)
            {
                Write("ERROR", message, exception);
            }

            private void Write(string level, string message, Exception exception)
            {
                // Error("failed", ex) writes the time to the millisecond, ERROR, the type name, a
                // dash and "failed" on one line, then the exception's ToString text on the next
                // line; a null exception adds nothing.
                Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} - {3}{4}",
                    DateTime.Now, level, typeName, message, exception == null ? "" : Environment.NewLine + exception));
            }
        }
    }
}
