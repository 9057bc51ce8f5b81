/*
 * Carries one log request: a category with a message, an exception or both, and a priority that
 * defaults to Priority.Default.
 */
using System;

namespace Rendazo.ApplicationModel.Contracts
{
    public class LogEventArgs : EventArgs
    {
        public Category LogCategory { get; set; }
        public string LogMessage { get; set; }
        public Exception LogException { get; set; }
        public Priority LogPriority { get; set; } = Priority.Default;
        /// <summary>
        /// No constructor sets this flag, so it starts false.
        /// </summary>
        public bool Log { get; set; }

        public LogEventArgs(Category category, string message)
        {
            LogCategory = category;
            LogMessage = message;
        }

        /// <summary>
        /// LogMessage stays null here, and the exception alone carries the detail.
        /// </summary>
        public LogEventArgs(Category category, Exception exception)
        {
            LogCategory = category;
            LogException = exception;
        }

        public LogEventArgs(Category category, Exception exception, string message)
        {
            LogCategory = category;
            LogException = exception;
            LogMessage = message;
        }
    }
}
