#region Using Directives

using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Rendazo.ApplicationModel.Contracts;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Rendazo.ApplicationModel.Services.Logging
{
    /// <summary>
    /// Implementation of Global Services for Logging
    /// </summary>
    public class LoggerServiceImp : ILoggerService
    {
        /// <summary>
        /// Gets or sets a value indicating whether [show message box for debugging].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show message box for debugging]; otherwise, <c>false</c>.
        /// </value>
        public static bool ShowMessageBox4ExceptionsWhenDebuggerIsAttached { get; set; } = true;

        /// <summary>
        /// This is the version of the assembly that contains this class, not of the host
        /// application. It is read once in the constructor and added to every written line.
        /// </summary>
        private readonly string _versionsnummer;

        #region Load and Save Parameters
        /// <summary>
        /// Gets or sets the general log parameter default.
        /// </summary>
        /// <value>The general log parameter default.</value>
        public bool GeneralLogParameterDefault { get; set; }

        /// <summary>
        /// Gets or sets the exception log parameter default.
        /// </summary>
        /// <value>The exception log parameter default.</value>
        public bool ExceptionLogParameterDefault { get; set; }
        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerServiceImp"/> class.
        /// </summary>
        public LoggerServiceImp()
        {
            // are default init without reading backup files

            // General default init
            GeneralLogParameterDefault = true;

            // Load default init
            ExceptionLogParameterDefault = true;

            _versionsnummer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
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
            // Whether plain messages are written is decided by GeneralLogParameterDefault.
            // Exceptions use ExceptionLogParameterDefault instead, so the two can be switched on
            // and off separately.
            Log(logCategory, logMessage, GeneralLogParameterDefault);
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="logMessage">The log message.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(Category logCategory, string logMessage, bool writeMessage)
        {
            Log(logCategory, logMessage, writeMessage, Priority.Default);
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="logMessage">The log message.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(Category logCategory, string logMessage, bool writeMessage, Priority priority)
        {
            // The message box depends on the static flag, an attached debugger and the Exception
            // category. It does not depend on writeMessage, so it can appear even when nothing is
            // written. It blocks the calling thread until it is dismissed.
            if
            (
                ShowMessageBox4ExceptionsWhenDebuggerIsAttached  == true
                &&
                Debugger.IsAttached == true
                &&
                logCategory == Category.Exception
            )
            {
                // when debugging, we can show an anoying messgae box on "everything"
                MessageBox.Show(logMessage, "Exception");
            }

            // Should we write these message?
            if (writeMessage == true)
            {
                // The arguments are out of numeric order. The first line holds the time and {4},
                // the version; the message follows on the next line after a tab. Only the first
                // line of a multi-line message is indented. Severity is not passed, so the entry
                // gets Logger's default of Information.
                Logger.Write(String.Format(CultureInfo.InvariantCulture, "Logging Zeit --> {0} Version --> {4}{1}{2}{3}", DateTime.Now, Environment.NewLine, "\t", logMessage, _versionsnummer), logCategory, priority);
            }
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="exception">The exception.</param>
        public void Log(Category logCategory, System.Exception exception)
        {
            // An exception overload with no flag takes its writeMessage from
            // ExceptionLogParameterDefault.
            Log(logCategory, exception, ExceptionLogParameterDefault);
        }

        /// <summary>
        /// Logs the specified log category.
        /// </summary>
        /// <param name="logCategory">The log category.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(Category logCategory, System.Exception exception, bool writeMessage)
        {
            Log(logCategory, exception, writeMessage, Priority.Default);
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
            // An empty message means the text holds only the formatted exception.
            Log(logCategory, exception, writeMessage, String.Empty, priority);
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
            // format exception
            StringBuilder stringBuilder = new StringBuilder();

            // The writer fills stringBuilder directly, so the text is still there after the writer
            // is disposed.
            using (StringWriter stringWriter = new StringWriter(stringBuilder, CultureInfo.InvariantCulture))
            {
                // The caller's message comes first, then the exception text. With a null exception
                // only the message is logged. When both are empty, an empty message still goes on
                // to be logged.
                if (!String.IsNullOrEmpty(logMessage))
                {
                    stringWriter.WriteLine(logMessage);
                }

                if (exception != null)
                {
                    // The formatter writes the exception details into the same writer, so they are
                    // appended after the message.
                    TextExceptionFormatter formatter = new TextExceptionFormatter(stringWriter, exception);
                    formatter.Format();
                }
            }

            Log(logCategory, stringBuilder.ToString(), writeMessage, priority);
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public void Log(System.Exception exception)
        {
            Log(Category.Exception, exception, ExceptionLogParameterDefault);
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the message will be written into log file.</param>
        public void Log(System.Exception exception, bool writeMessage)
        {
            Log(Category.Exception, exception, writeMessage, Priority.Default);
        }

        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="writeMessage">if set to <c>true</c> the exception will be written into log file.</param>
        /// <param name="priority">The priority.</param>
        public void Log(System.Exception exception, bool writeMessage, Priority priority)
        {
            Log(Category.Exception, exception, writeMessage, String.Empty, priority);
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
            Log(Category.Exception, exception, writeMessage, logMessage, priority);
        }

        /// <summary>
        /// Resets the log file.
        /// </summary>
        public void ResetLogger()
        {
            Logger.ResetLogger();
        }
        #endregion
        #endregion
    }
}
