/*
 * Points the static log folder and file path at a fresh temp folder, registers the listener, and
 * checks that a traced error lands in that file.
 */
using System.IO;
using CompareXml.CompareXmlLog;
using Xunit;

namespace CompareXml.Tests
{
    public class LogFactoryTests
    {
        [Fact]
        public void RegisteredListenerWritesLogFile()
        {
            LogFactory.LOGDIR = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            LogFactory.LOGFILE_PATH = LogFactory.LOGDIR + "/" + LogFactory.LOGFILE;
            LogFactory.RegisterLogListener();

            LogFactory.GetLogger().TraceError("compare failed");

            Assert.Contains("compare failed", File.ReadAllText(LogFactory.LOGFILE_PATH));
        }
    }
}
