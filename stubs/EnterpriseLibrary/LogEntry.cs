// Stand-in for Enterprise Library 5's LogEntry (Microsoft.Practices.EnterpriseLibrary.Logging),
// which no registry here serves.
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One message to log, with its categories, priority, severity and extra properties.
    /// </summary>
    public class LogEntry
    {
        private IDictionary<string, object> _extendedProperties;

        /// <summary>
        /// Priority and Severity stay 0 here, unlike Enterprise Library, which starts an entry at
        /// priority -1 and severity Information.
        /// </summary>
        public LogEntry()
        {
            Categories = new List<string>();
        }

        public LogEntry(object message, ICollection<string> categories, int priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties)
        {
            Message = message?.ToString();
            Categories = categories;
            Priority = priority;
            EventId = eventId;
            Severity = severity;
            Title = title;
            ExtendedProperties = properties;
        }

        public string Message { get; set; }

        public ICollection<string> Categories { get; set; }

        public int Priority { get; set; }

        public int EventId { get; set; }

        public TraceEventType Severity { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Never null: an entry given none gets an empty dictionary.
        /// </summary>
        public IDictionary<string, object> ExtendedProperties
        {
            get { return _extendedProperties ?? (_extendedProperties = new Dictionary<string, object>()); }
            set { _extendedProperties = value; }
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "Message: {0}\nCategories: {1}\nPriority: {2}\nEventId: {3}\nSeverity: {4}\nTitle: {5}\nExtended Properties: {6}",
                Message,
                string.Join(", ", Categories),
                Priority,
                EventId,
                Severity,
                Title,
                string.Join(", ", ExtendedProperties.Select(pair => pair.Key + " - " + pair.Value)));
        }
    }
}
