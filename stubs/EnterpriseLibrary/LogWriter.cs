// Stand-in for Enterprise Library 5's LogWriter and static Logger
// (Microsoft.Practices.EnterpriseLibrary.Logging), its ILogFilter (...Logging.Filters),
// ILogFormatter (...Logging.Formatters) and CustomTraceListener (...Logging.TraceListeners),
// which no registry here serves.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Writes the entries its filters pass to its trace listeners.
    /// </summary>
    public class LogWriter : IDisposable
    {
        private readonly List<ILogFilter> _filters;
        private readonly List<TraceListener> _traceListeners;

        public LogWriter(IEnumerable<ILogFilter> filters, IEnumerable<TraceListener> traceListeners)
        {
            _filters = new List<ILogFilter>(filters);
            _traceListeners = new List<TraceListener>(traceListeners);
        }

        /// <summary>
        /// An entry that every filter passes goes to each listener, with the current context items
        /// added to its extended properties.
        /// </summary>
        public void Write(LogEntry log)
        {
            if (!ShouldLog(log))
            {
                return;
            }

            foreach (KeyValuePair<object, object> item in Logger.ContextItems)
            {
                log.ExtendedProperties[item.Key.ToString()] = item.Value;
            }

            foreach (TraceListener listener in _traceListeners)
            {
                listener.TraceData(new TraceEventCache(), string.Empty, log.Severity, log.EventId, log);
                listener.Flush();
            }
        }

        /// <summary>
        /// The first filter of type T, created and added when there is none.
        /// </summary>
        public T GetFilter<T>() where T : class, ILogFilter
        {
            return _filters.OfType<T>().FirstOrDefault() ?? AddFilter((T)Activator.CreateInstance(typeof(T)));
        }

        /// <summary>
        /// The filter of type T with that name, created with the name and added when there is none.
        /// </summary>
        public T GetFilter<T>(string name) where T : class, ILogFilter
        {
            return _filters.OfType<T>().FirstOrDefault(filter => filter.Name == name) ?? AddFilter((T)Activator.CreateInstance(typeof(T), name));
        }

        /// <summary>
        /// The filter with that name, or null.
        /// </summary>
        public ILogFilter GetFilter(string name)
        {
            return _filters.FirstOrDefault(filter => filter.Name == name);
        }

        /// <summary>
        /// Logging is enabled while the writer has a listener.
        /// </summary>
        public bool IsLoggingEnabled()
        {
            return _traceListeners.Count > 0;
        }

        public bool ShouldLog(LogEntry log)
        {
            return IsLoggingEnabled() && _filters.All(filter => filter.Filter(log));
        }

        public void Dispose()
        {
            foreach (TraceListener listener in _traceListeners)
            {
                listener.Dispose();
            }
        }

        private T AddFilter<T>(T filter) where T : ILogFilter
        {
            _filters.Add(filter);
            return filter;
        }
    }

    /// <summary>
    /// Holds the application's log writer and the context items of each thread.
    /// </summary>
    public static class Logger
    {
        private static readonly object WriterLock = new object();
        private static LogWriter _writer;

        [ThreadStatic]
        private static Dictionary<object, object> _contextItems;

        internal static Dictionary<object, object> ContextItems
        {
            get { return _contextItems ?? (_contextItems = new Dictionary<object, object>()); }
        }

        /// <summary>
        /// The writer the host handed in; without one, an empty writer, as an unconfigured
        /// application has.
        /// </summary>
        public static LogWriter Writer
        {
            get
            {
                lock (WriterLock)
                {
                    return _writer ?? (_writer = new LogWriter(new ILogFilter[0], new TraceListener[0]));
                }
            }
        }

        public static void SetLogWriter(LogWriter logWriter)
        {
            lock (WriterLock)
            {
                _writer = logWriter;
            }
        }

        /// <summary>
        /// Disposes the current writer and forgets it.
        /// </summary>
        public static void Reset()
        {
            lock (WriterLock)
            {
                _writer?.Dispose();
                _writer = null;
            }
        }

        public static void SetContextItem(object key, object value)
        {
            ContextItems[key] = value;
        }

        public static void FlushContextItems()
        {
            ContextItems.Clear();
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Filters
{
    /// <summary>
    /// Decides whether an entry is written.
    /// </summary>
    public interface ILogFilter
    {
        string Name { get; }

        bool Filter(LogEntry log);
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    /// <summary>
    /// Turns an entry into text.
    /// </summary>
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

    /// <summary>
    /// Base of a trace listener that formats its entries.
    /// </summary>
    public abstract class CustomTraceListener : TraceListener
    {
        public ILogFormatter Formatter { get; set; }
    }
}
