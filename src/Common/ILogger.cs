/*
 * Declares the logging contract: error, warning and information traces, each with an optional
 * exception, and plain writes that take a message or value and an optional category.
 */
using System;

namespace CompareXml.CompareXmlLog
{
    interface ILogger
    {
        void TraceError(String message);
        void TraceError(String message, Exception e);
        void TraceWarning(String message);
        void TraceWarning(String message, Exception e);
        void TraceInformation(String message);
        void TraceInformation(String message, Exception e);
        void Write(String message);
        void Write(Object value, String category);
        void Write(String message, String category);
    }
}
