// Stand-in for Enterprise Library 5's TextExceptionFormatter
// (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling), which no registry here serves.
using System;
using System.IO;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Writes an exception as text: type, message and stack trace, then its inner exceptions.
    /// </summary>
    public class TextExceptionFormatter
    {
        private readonly TextWriter _writer;
        private readonly Exception _exception;

        public TextExceptionFormatter(TextWriter writer, Exception exception)
        {
            _writer = writer;
            _exception = exception;
        }

        public void Format()
        {
            string indent = string.Empty;
            for (Exception current = _exception; current != null; current = current.InnerException)
            {
                if (current != _exception)
                {
                    _writer.WriteLine(indent + "Inner Exception");
                }

                _writer.WriteLine(indent + "Type : " + current.GetType().AssemblyQualifiedName);
                _writer.WriteLine(indent + "Message : " + current.Message);
                _writer.WriteLine(indent + "Stack Trace : " + current.StackTrace);
                indent += "\t";
            }
        }
    }
}
