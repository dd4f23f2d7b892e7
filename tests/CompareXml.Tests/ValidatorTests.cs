/*
 * Checks that validateFile names the file number for a blank path or a missing file, and returns
 * null for an existing file.
 */
using System.IO;
using CompareXmlUtil;
using Xunit;

namespace CompareXml.Tests
{
    public class ValidatorTests
    {
        [Fact]
        public void ValidateFileNamesWhatIsWrong()
        {
            Assert.Equal("Please Enter Path for File1", Validator.validateFile(" ", "1"));
            string missing = Path.Combine(Path.GetTempPath(), "missing-compare.xml");
            Assert.Equal("File2: " + missing + " does not exist!!!", Validator.validateFile(missing, "2"));
            Assert.Null(Validator.validateFile(Path.GetTempFileName(), "1"));
        }
    }
}
