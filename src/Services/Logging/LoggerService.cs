#region Using Directives

using Rendazo.ApplicationModel.Contracts;
using Microsoft.Practices.Prism.PubSubEvents;

#endregion

namespace Rendazo.ApplicationModel.Services.Logging
{
    /// <summary>
    /// Provides Services for logging messages
    /// </summary>
    public class LoggerService : ILoggerService
    {
        #region Fields

        /// <summary>The singleton implementation</summary>
        private static LoggerServiceImp _imp;

        #endregion

        #region Construction and 
        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerService"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        public LoggerService(IEventAggregator eventAggregator)
        {
            // Every LoggerService shares this one static implementation, created by the first
            // constructor that finds it unset. It is also the lock object, so calls from all
            // instances run one at a time.
            if (_imp == null)
            {
                _imp = new LoggerServiceImp();
            }

            //  Subscribe to the event.
            if (eventAggregator != null)
                eventAggregator.GetEvent<LogEvent>().Subscribe(OnLogEvent);
        }

        /// <summary>
        /// Occurs when [log event].
        /// </summary>
        /// <param name="eventArgs">The <see cref="LogEventArgs"/> instance containing the event data.</param>
        protected void OnLogEvent(LogEventArgs eventArgs)
        {
            // A null event argument is ignored. The event's Log flag becomes writeMessage, so a
            // published event can show the debug message box without writing anything.
            if (eventArgs != null)
            {
                Log(eventArgs.LogCategory, eventArgs.LogException, eventArgs.Log, eventArgs.LogMessage, eventArgs.LogPriority);
            }
        }

        #endregion



        #region Load and Save Parameters
        /// <summary>
        /// Gets or sets the general log parameter default.
        /// </summary>
        /// <value>The general log parameter default.</value>
        public bool GeneralLogParameterDefault
        {
            get
            {
                // The flag reads and writes take the same lock as the Log calls. A default changed
                // mid-way is therefore never seen half-way through a log call.
                lock (_imp)
                {
                    return _imp.GeneralLogParameterDefault;
                }
            }
            set
            {
                lock (_imp)
                {
                    _imp.GeneralLogParameterDefault = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the exception log parameter default.
        /// </summary>
        /// <value>The exception log parameter default.</value>
        public bool ExceptionLogParameterDefault
        {
            get
            {
                lock (_imp)
                {
                    return _imp.ExceptionLogParameterDefault;
                }
            }
            set
            {
                lock (_imp)
                {
                    _imp.ExceptionLogParameterDefault = value;
                }
            }
        }
        #endregion

        #region Methods
        #region Write into LogFile
        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="logMessage">The log message.</param>
        public void Log(Category logCategory, string logMessage)
        {
            // The lock is held for the whole call, including any modal message box the
            // implementation shows. Other threads that log wait until that box is closed.
            lock (_imp)
            {
                _imp.Log(logCategory, logMessage);
            }
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="logMessage">The log message.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(Category logCategory, string logMessage, bool writeMessage)
        {
            lock (_imp)
            {
                _imp.Log(logCategory, logMessage, writeMessage);
            }
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="logMessage">The log message.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(Category logCategory, string logMessage, bool writeMessage, Priority priority)
        {
            lock (_imp)
            {
                _imp.Log(logCategory, logMessage, writeMessage, priority);
            }
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="exception">The exception.</param>
        public void Log(Category logCategory, System.Exception exception)
        {
            lock (_imp)
            {
                _imp.Log(logCategory, exception);
            }
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(Category logCategory, System.Exception exception, bool writeMessage)
        {
            lock (_imp)
            {
                _imp.Log(logCategory, exception, writeMessage);
            }
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        /// <param name="priority">The priority.</param>
        public void Log(Category logCategory, System.Exception exception, bool writeMessage, Priority priority)
        {
            lock (_imp)
            {
                _imp.Log(logCategory, exception, writeMessage, priority);
            }
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the exception will be written into log file.</param>
        /// <param name="logMessage">The log message.</param>
        /// <param name="priority">The priority.</param>
        public void Log(Category logCategory, System.Exception exception, bool writeMessage, string logMessage, Priority priority)
        {
            lock (_imp)
            {
                _imp.Log(logCategory, exception, writeMessage, logMessage, priority);
            }
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public void Log(System.Exception exception)
        {
            // With no category given, the entry is always logged under Category.Exception.
            lock (_imp)
            {
                _imp.Log(Category.Exception, exception);
            }
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(System.Exception exception, bool writeMessage)
        {
            lock (_imp)
            {
                _imp.Log(Category.Exception, exception, writeMessage);
            }
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the exception will be written into log file.</param>
        /// <param name="priority">The priority.</param>
        public void Log(System.Exception exception, bool writeMessage, Priority priority)
        {
            lock (_imp)
            {
                _imp.Log(Category.Exception, exception, writeMessage, priority);
            }
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the exception will be written into log file.</param>
        /// <param name="logMessage">The log message.</param>
        /// <param name="priority">The priority.</param>
        public void Log(System.Exception exception, bool writeMessage, string logMessage, Priority priority)
        {
            lock (_imp)
            {
                _imp.Log(Category.Exception, exception, writeMessage, logMessage, priority);
            }
        }

        /// <summary>
        /// Resets the log file.
        /// </summary>
        public void ResetLogger()
        {
            // The reset runs under the same lock, so no Log call can write while the library's
            // logger is being reset.
            lock (_imp)
            {
                _imp.ResetLogger();
            }
        }
        #endregion
        #endregion
    }
}
