/*
 * Creates one shared logger on first request. When the LOG_ENABLED setting is on, it also attaches
 * a trace listener that appends to LOGDIR/LOGFILE.
 */
using CompareXml.Properties;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace CompareXml.CompareXmlLog {
    class LogFactory {

        public static string LOGDIR = Settings.Default.LOGDIR;

        public static string LOGFILE = Settings.Default.LOGFILE;

        public static string LOGFILE_PATH = LOGDIR + "/" + LOGFILE;
        private static ILogger defaultLogger;
        public static ILogger GetLogger() {
            // Later calls return the same instance without registering the listener again.
            if (defaultLogger == null) {
                defaultLogger = new Logger();
                if (Settings.Default.LOG_ENABLED) {
                    RegisterLogListener();
                }
            }
            return defaultLogger;
        }

        public static void RegisterLogListener() {
            Directory.CreateDirectory(LOGDIR);
            // Append mode keeps output from earlier runs, and ReadWrite sharing lets the file be
            // opened elsewhere while it is written. AutoFlush pushes each trace call out at once.
            FileStream fileStream = new FileStream(LOGFILE_PATH, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            TextWriterTraceListener textListener = new TextWriterTraceListener(fileStream);
            Trace.Listeners.Add(textListener);
            Trace.AutoFlush = true;
        }
    }
}
