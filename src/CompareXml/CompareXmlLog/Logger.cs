/*
 * Implements ILogger by forwarding to System.Diagnostics.Trace, so output goes to whatever
 * listeners are registered, such as the file listener from LogFactory.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CompareXml.CompareXmlLog {
    class Logger : ILogger {

        private string GetException(Exception e) {
            return e.ToString();
        }
        private string getText(string input) {
            // Prefixes the local time from DateTime.Now in brackets, formatted by the current
            // culture.
            return "[" + DateTime.Now + "] " + input;
        }
        public void TraceError(string message) {
            Trace.TraceError(getText(message));
        }

        /// <summary>
        /// The overloads that take an exception emit two separate trace entries: the stamped
        /// message, then the exception's full ToString text with no stamp.
        /// </summary>
        public void TraceError(string message, Exception e) {
            Trace.TraceError(getText(message));
            Trace.TraceError(GetException(e));
        }

        public void TraceWarning(string message) {
            Trace.TraceWarning(getText(message));
        }

        public void TraceWarning(string message, Exception e) {
            Trace.TraceWarning(getText(message));
            Trace.TraceWarning(GetException(e));
        }

        public void TraceInformation(string message) {
            Trace.TraceInformation(getText(message));
        }

        public void TraceInformation(string message, Exception e) {
            Trace.TraceInformation(getText(message));
            Trace.TraceInformation(GetException(e));
        }

        public void Write(string message) {
            Trace.Write(getText(message));
        }

        /// <summary>
        /// Unlike the other Write overloads, the object value is passed through with no timestamp.
        /// </summary>
        public void Write(object value, string category) {
            Trace.Write(value, category);
        }

        public void Write(string message, string category) {
            Trace.Write(getText(message), category);
        }
    }
}
