/*
 * Declares a logging contract that takes a category, a message or an exception, and optionally a
 * write flag and a Priority. Overloads without a category leave it out, and two properties hold
 * defaults for general and exception logging.
 */
using System;

namespace Rendazo.ApplicationModel.Contracts
{
    public interface ILoggerService
    {
        void Log(Category logCategory, string logMessage);
        void Log(Category logCategory, string logMessage, bool writeMessage);
        void Log(Category logCategory, string logMessage, bool writeMessage, Priority priority);
        void Log(Category logCategory, Exception exception);
        void Log(Category logCategory, Exception exception, bool writeMessage);
        void Log(Category logCategory, Exception exception, bool writeMessage, Priority priority);
        /// <summary>
        /// This overload and the last one below are the only ones that take both an exception and a
        /// message.
        /// </summary>
        void Log(Category logCategory, Exception exception, bool writeMessage, string logMessage, Priority priority);
        /// <summary>
        /// The overloads from here on take no Category argument.
        /// </summary>
        void Log(Exception exception);
        void Log(Exception exception, bool writeMessage);
        void Log(Exception exception, bool writeMessage, Priority priority);
        void Log(Exception exception, bool writeMessage, string logMessage, Priority priority);

        void ResetLogger();

        bool GeneralLogParameterDefault { get; set; }
        bool ExceptionLogParameterDefault { get; set; }
    }
}
