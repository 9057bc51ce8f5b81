#region Using Directives

using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Rendazo.ApplicationModel.Contracts;

#endregion

namespace Rendazo.ApplicationModel.Services.Logging
{
    /// <summary>
    /// Provides static methods for writing trace messages.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// One instance is shared by every entry written through the overloads that take no
        /// category. Adding a category to it would add that category to all of those entries.
        /// </summary>
        private static readonly CategoriesCollection emptyCategoriesList = new CategoriesCollection();
        /// <summary>
        /// These defaults fill in whatever a shorter overload leaves out. Changing one changes
        /// every caller that relies on that overload.
        /// </summary>
        private const Priority DefaultPriority = Priority.Default;
        private const TraceEventType DefaultSeverity = TraceEventType.Information;
        private const int DefaultEventId = 1;
        private const string DefaultTitle = "";

        /// <summary>
        /// Sets a new context item with the specified key and value.
        /// </summary>
        /// <param name="key">The key used to point to the context item.</param>
        /// <param name="value">The value of the context item.</param>
        public static void SetContextItem(object key, object value)
        {
            // Context items live in the library's static Logger, not in this class. They stay set
            // until FlushContextItems is called.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.SetContextItem(key, value);
        }

        /// <summary>
        /// Clears any current context items. Call this when you are done using the context items and want to reuse this thread for another task.
        /// </summary>
        public static void FlushContextItems()
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.FlushContextItems();
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void Write(object message)
        {
            // No category is given here, so the entry carries the shared empty collection.
            // Priority, event id, severity and title all take the class defaults.
            Write(message, emptyCategoriesList, DefaultPriority, DefaultEventId, DefaultSeverity, DefaultTitle, null);
        }

        /// <summary>
        /// Writes a log entry with the given <see cref="Category"/>.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        public static void Write(object message, Category category)
        {
            // A single Category goes through the seven-argument overload, which wraps it in a new
            // collection for this entry only.
            Write(message, category, DefaultPriority, DefaultEventId, DefaultSeverity, DefaultTitle, null);
        }

        /// <summary>
        /// Writes a log entry with the given <see cref="Category"/>.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        public static void Write(object message, Category category, Priority priority)
        {
            Write(message, category, priority, DefaultEventId, DefaultSeverity, DefaultTitle, null);
        }

        /// <summary>
        /// Writes a log entry with the given <see cref="Category"/>.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        public static void Write(object message, Category category, Priority priority, int eventId)
        {
            Write(message, category, priority, eventId, DefaultSeverity, DefaultTitle, null);
        }

        /// <summary>
        /// Writes a log entry with the given <see cref="Category"/>.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="severity">The severity to write the entry with.</param>
        public static void Write(object message, Category category, Priority priority, int eventId, TraceEventType severity)
        {
            Write(message, category, priority, eventId, severity, DefaultTitle, null);
        }

        /// <summary>
        /// Writes a log entry with the given <see cref="Category"/>.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="severity">The severity to write the entry with.</param>
        /// <param name="title">The title to write the entry with.</param>
        public static void Write(object message, Category category, Priority priority, int eventId, TraceEventType severity, string title)
        {
            Write(message, category, priority, eventId, severity, title, null);
        }

        /// <summary>
        /// Writes a log entry with the given dictionary of custom properties.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="properties">The dictionary of custom properties.</param>
        public static void Write(object message, IDictionary<string, object> properties)
        {
            // Custom properties with no category also end up with the shared empty collection.
            Write(message, emptyCategoriesList, DefaultPriority, DefaultEventId, DefaultSeverity, DefaultTitle, properties);
        }

        /// <summary>
        /// Writes a log entry with the given dictionary of custom properties.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        /// <param name="properties">The dictionary of custom properties.</param>
        public static void Write(object message, Category category, IDictionary<string, object> properties)
        {
            Write(message, category, DefaultPriority, DefaultEventId, DefaultSeverity, DefaultTitle, properties);
        }

        /// <summary>
        /// Writes a log entry with the given dictionary of custom properties.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="properties">The dictionary of custom properties.</param>
        public static void Write(object message, Category category, Priority priority, IDictionary<string, object> properties)
        {
            Write(message, category, priority, DefaultEventId, DefaultSeverity, DefaultTitle, properties);
        }

        /// <summary>
        /// Writes a log entry with the given dictionary of custom properties.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="category">The category to write the entry with.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="severity">The severity to write the entry with.</param>
        /// <param name="title">The title to write the entry with.</param>
        /// <param name="properties">The dictionary of custom properties.</param>
        public static void Write(object message, Category category, Priority priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties)
        {
            // A new collection is built on every call. Changes made to this entry's categories,
            // for example by WriteDebug(LogEntry), therefore reach no other entry.
            CategoriesCollection categories = new CategoriesCollection();
            categories.Add(category);
            Write(message, categories, priority, eventId, severity, title, properties);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        public static void Write(object message, CategoriesCollection categories)
        {
            // The six-argument collection overload passes null properties, so these overloads
            // write no extended properties.
            Write(message, categories, DefaultPriority, DefaultEventId, DefaultSeverity, DefaultTitle);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        public static void Write(object message, CategoriesCollection categories, Priority priority)
        {
            Write(message, categories, priority, DefaultEventId, DefaultSeverity, DefaultTitle);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        public static void Write(object message, CategoriesCollection categories, Priority priority, int eventId)
        {
            Write(message, categories, priority, eventId, DefaultSeverity, DefaultTitle);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="severity">The severity to write the entry with.</param>
        public static void Write(object message, CategoriesCollection categories, Priority priority, int eventId, TraceEventType severity)
        {
            Write(message, categories, priority, eventId, severity, DefaultTitle);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="severity">The severity to write the entry with.</param>
        /// <param name="title">The title to write the entry with.</param>
        public static void Write(object message, CategoriesCollection categories, Priority priority, int eventId, TraceEventType severity, string title)
        {
            Write(message, categories, priority, eventId, severity, title, null);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        /// <param name="properties">The dictionary of custom properties.</param>
        public static void Write(object message, CategoriesCollection categories, IDictionary<string, object> properties)
        {
            Write(message, categories, DefaultPriority, DefaultEventId, DefaultSeverity, DefaultTitle, properties);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="properties">The dictionary of custom properties.</param>
        public static void Write(object message, CategoriesCollection categories, Priority priority, IDictionary<string, object> properties)
        {
            Write(message, categories, priority, DefaultEventId, DefaultSeverity, DefaultTitle, properties);
        }

        /// <summary>
        /// Writes a log entry with a variety of parameters to all categories specified.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="categories">The categories to write the entry to.</param>
        /// <param name="priority">The priority to write the entry with.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="severity">The severity to write the entry with.</param>
        /// <param name="title">The title to write the entry with.</param>
        /// <param name="properties">The dictionary of custom properties.</param>
        public static void Write(object message, CategoriesCollection categories, Priority priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties)
        {
            LogEntry log = new LogEntry();
            // ToString is called only on a non-null message. A null message stays null rather than
            // becoming a string.
            if (message != null)
                log.Message = message.ToString();
            else
                log.Message = null;
            // The caller's collection is handed to the entry itself, not a copy made here. With
            // the shared empty list, this is what ties every category-less entry to the same
            // instance.
            log.Categories = categories;
            log.Priority = priority;
            log.EventId = eventId;
            log.Severity = severity;
            log.Title = title;
            log.ExtendedProperties = properties;

            // Every Write overload ends in this call, so the entry's fields are final once it is
            // reached.
            Write(log);
        }

        /// <summary>
        /// Writes a log entry to the underlying <see cref="LogWriter"/>.
        /// </summary>
        /// <param name="log">The log entry to write.</param>
        public static void Write(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log)
        {
            // The entry goes to whichever writer the library's static Logger holds at the moment
            // of the call. No writer is cached by this class.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.Write(log);
        }

        /// <summary>
        /// Gets the first existing <typeparamref name="T"/> log filters or creates and adds a new one to the log filter collection, and then returns it.
        /// </summary>
        /// <typeparam name="T">The type of log filter to find, create and add.</typeparam>
        /// <returns>The first instance of <typeparamref name="T"/>.</returns>
        public static T GetFilter<T>() where T : class, ILogFilter
        {
            return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.GetFilter<T>();
        }

        /// <summary>
        /// Gets the existing named <typeparamref name="T"/> log filter or creates and adds a new named filter to the log filter collection, and then returns it.
        /// </summary>
        /// <typeparam name="T">The type of log filter to find, create and add.</typeparam>
        /// <param name="name">The name of the named log filter to retrieve or create if it does not already exist.</param>
        /// <returns>The named <typeparamref name="T"/> log filter instance.</returns>
        public static T GetFilter<T>(string name) where T : class, ILogFilter
        {
            return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.GetFilter<T>(name);
        }

        /// <summary>
        /// Finds and returns the named <see cref="ILogFilter"/> if it exists in the logging configuration.
        /// </summary>
        /// <param name="name">The name of the filter to get from the logging configuration.</param>
        /// <returns>The named log filter or <see langword="null"/> if it isn't found in the configuration.</returns>
        public static ILogFilter GetFilter(string name)
        {
            // This returns null when no filter of that name exists in the configuration; it does
            // not create one.
            return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.GetFilter(name);
        }

        /// <summary>
        /// Determines if the <see cref="LogWriter"/> is configured to write any types of log entries.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if the <see cref="LogWriter"/> is configured to write log entries.
        /// Otherwise, <see langword="false"/> if no <see cref="TraceListener"/> objects are configured to
        /// listen for log messages.
        /// </returns>
        public static bool IsLoggingEnabled()
        {
            // False means no trace listener is configured, so any Write call produces no output.
            return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.IsLoggingEnabled();
        }

        /// <summary>
        /// Determines if the <see cref="LogWriter"/> is enabled and detects if the log entry
        /// meets the write criteria.
        /// </summary>
        /// <param name="log">The log entry to evaluate.</param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="log"/> can be written, and the writer is enabled.
        /// Otherwise <see langword="false"/>.
        /// </returns>
        public static bool ShouldLog(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log)
        {
            // This evaluates the configured filters without writing anything. Use it to skip
            // building a costly message that would be dropped anyway.
            return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.ShouldLog(log);
        }

        /// <summary>
        /// Gets the default log writer.
        /// </summary>
        /// <value>
        /// The configuration-created <see cref="LogWriter"/> to which log entries are written.
        /// </value>
        public static LogWriter Writer
        {
            get
            {
                // The writer is read fresh on every access, so callers see any writer set after a
                // reset.
                return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer;
            }
        }

        /// <summary>
        /// Resets the logger and disposes all used instances.
        /// </summary>
        public static void ResetLogger()
        {
            // The writer in use is disposed before the reset, so the writer that a later entry
            // creates stays usable.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.Dispose();
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Reset();
        }

        public static void WriteAssert(object message)
        {
            // Only category and priority are set here. Severity stays Information and the title
            // stays at the default.
            Write(message, Rendazo.ApplicationModel.Contracts.Category.Assert, Priority.Low);
        }

        public static void WriteDebug(object message)
        {
            // Debug output is marked both by the Debug category and by Priority.Debug, so filters
            // on either one can drop it.
            Write(message, Rendazo.ApplicationModel.Contracts.Category.Debug, Priority.Debug);
        }

        public static void WriteDebug(object message, IDictionary<string, object> properties)
        {
            Write(message, Category.Debug, Priority.Debug, properties);
        }

        /// <summary>
        /// A null entry is dropped without writing anything. The entry's Categories must not be
        /// null. The caller's entry is changed in place and is not copied.
        /// </summary>
        public static void WriteDebug(LogEntry log)
        {
            if (log == null)
            {
                return;
            }

            // The membership check stops Debug from being listed twice when an entry already
            // carries it.
            if (!log.Categories.Contains(Category.Debug))
            {
                log.Categories.Add(Category.Debug);
            }

            // Any priority the caller set is overwritten, so debug entries always carry
            // Priority.Debug.
            log.Priority = Priority.Debug;
            Write(log);
        }

        public static void WriteTrace(string step)
        {
        }

        public static void WriteInformation(object message, Category category, int eventId)
        {
            // Severity, priority and title are tied together: Information maps to Low, Warning to
            // Medium and Error to High. The title repeats the severity name.
            Write(message, category, Priority.Low, eventId, TraceEventType.Information, "Information");
        }

        public static void WriteInformation(object message, Category category, int eventId, IDictionary<string, object> properties)
        {
            Write(message, category, Priority.Low, eventId, TraceEventType.Information, "Information", properties);
        }

        public static void WriteWarning(object message, Category category, int eventId)
        {
            // Warning entries use Medium priority.
            Write(message, category, Priority.Medium, eventId, TraceEventType.Warning, "Warning");
        }

        public static void WriteWarning(object message, Category category, int eventId, IDictionary<string, object> properties)
        {
            Write(message, category, Priority.Medium, eventId, TraceEventType.Warning, "Warning", properties);
        }

        public static void WriteError(object message, Category category, int eventId)
        {
            // Error entries use High priority, so filters set on priority keep errors longest.
            Write(message, category, Priority.High, eventId, TraceEventType.Error, "Error");
        }

        public static void WriteError(object message, Category category, int eventId, IDictionary<string, object> properties)
        {
            Write(message, category, Priority.High, eventId, TraceEventType.Error, "Error", properties);
        }
    }
}
