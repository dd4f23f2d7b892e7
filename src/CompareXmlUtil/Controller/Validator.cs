/*
 * Checks the two file paths entered by the user before a comparison and reports the first problem
 * both to the log and in a message box. validateFile returns an error message for a blank path or
 * a missing file, and null when the file exists, so file 2 is checked only after file 1 passes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CompareXml.CompareXmlLog;

namespace CompareXmlUtil
{
    class Validator
    {
        private static ILogger LOGGER = LogFactory.GetLogger();

        public static bool validateUserInput(String filePath1, String filePath2)
        {
            String msg = validateFile(filePath1, "1");
            if (msg != null)
            {
                LOGGER.TraceError(msg);
                MessageBox.Show(msg);
                return false;
            }
            msg = validateFile(filePath2, "2");
            if (msg != null)
            {
                LOGGER.TraceError(msg);
                MessageBox.Show(msg);
                return false;
            }
            return true;
        }

        public static String validateFile(String filePath, String suffix)
        {
            if (String.IsNullOrWhiteSpace(filePath))
            {
                return "Please Enter Path for File" + suffix;
            }
            if (!File.Exists(filePath))
            {
                return "File" + suffix + ": " + filePath + " does not exist!!!";
            }
            return null;
        }

    }
}
