/*
 * Tests the project's Logger and LogEntry, which wrap Enterprise Library logging; the using
 * aliases pick the project's types over the library's types of the same names. Each test installs
 * a new LogWriter on the library's static Logger with its own filters and listeners, so entries
 * from earlier tests are not collected. Tests run one at a time because of the assembly-level
 * setting, which keeps that static writer from being swapped mid-test.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Rendazo.ApplicationModel.Contracts;
using Rendazo.ApplicationModel.Services.Logging;
using Xunit;
using Logger = Rendazo.ApplicationModel.Services.Logging.Logger;
using LogEntry = Rendazo.ApplicationModel.Services.Logging.LogEntry;

namespace Rendazo.ApplicationModel.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// The library hands each entry to TraceData. The cast expects it to arrive as the
        /// project's LogEntry, which the later cast to the library type shows is a subclass. Write
        /// and WriteLine are left empty because only the entries are collected.
        /// </summary>
        private sealed class CollectingListener : TraceListener
        {
            public List<LogEntry> Entries { get; } = new List<LogEntry>();

            public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
            {
                Entries.Add((LogEntry)data);
            }

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
            }
        }

        /// <summary>
        /// One object serves as both filter and formatter. The filter rejects entries with the
        /// 'Debug' text category, and the formatter prefixes the message.
        /// </summary>
        private sealed class CategoryRefusingFilter : ILogFilter, ILogFormatter
        {
            public string Name => "OhneDebug";

            public bool Filter(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log) => !log.Categories.Contains("Debug");

            public string Format(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log) => "Formatiert: " + log.Message;
        }

        private static CollectingListener UseListener(params ILogFilter[] filters)
        {
            var listener = new CollectingListener();
            // Replaces the process-wide writer, so it applies to every Logger call until the next
            // test replaces it.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.SetLogWriter(new LogWriter(filters, new TraceListener[] { listener }));
            return listener;
        }

        [Fact]
        public void AnEntryReachesTheListenerWithItsTypedCategoryAndLevel()
        {
            var listener = UseListener();

            // WriteWarning sets Medium priority, Warning severity and the title 'Warning', and
            // keeps event id 7. The typed category Business shows up as the text category
            // 'Business'.
            Logger.WriteWarning("Festplatte fast voll", Category.Business, 7);

            LogEntry entry = Assert.Single(listener.Entries);
            Assert.Equal("Festplatte fast voll", entry.Message);
            Assert.Equal(new[] { Category.Business }, entry.Categories.ToArray());
            Assert.Equal(new[] { "Business" }, ((Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry)entry).Categories);
            Assert.Equal(Priority.Medium, entry.Priority);
            Assert.Equal(TraceEventType.Warning, entry.Severity);
            Assert.Equal("Warning", entry.Title);
            Assert.Equal(7, entry.EventId);
        }

        [Fact]
        public void TypedCategoryChangesReachTheTextCategories()
        {
            // The arguments are message, typed categories, priority, event id, severity, title and
            // a last value passed as null.
            var entry = new LogEntry("Text", new[] { Category.General, Category.UI }, Priority.Low, 1, TraceEventType.Information, "", null);
            // Fetched once and never re-read. The later asserts show that this same collection
            // follows both a removal from the typed categories and their complete replacement.
            var textCategories = ((Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry)entry).Categories;

            entry.Categories.Remove(Category.General);
            Assert.Equal(new[] { "UI" }, textCategories);
            entry.Categories = new CategoriesCollection { Category.Security };
            Assert.Equal(new[] { "Security" }, textCategories);
        }

        [Fact]
        public void WriteDebugAddsTheDebugCategoryOnceAndDebugPriority()
        {
            var listener = UseListener();
            var entry = new LogEntry("Schritt", new[] { Category.Debug, Category.UI }, Priority.High, 1, TraceEventType.Verbose, "", null);

            // An entry that already has Debug keeps a single Debug in its place. An entry without
            // it gets Debug appended after UI. Both leave with Priority.Debug instead of High.
            Logger.WriteDebug(entry);
            Logger.WriteDebug(new LogEntry("Ohne", Category.UI, Priority.High, 1, TraceEventType.Verbose, "", null));

            Assert.Equal(new[] { Category.Debug, Category.UI }, listener.Entries[0].Categories.ToArray());
            Assert.Equal(Priority.Debug, listener.Entries[0].Priority);
            Assert.Equal(new[] { Category.UI, Category.Debug }, listener.Entries[1].Categories.ToArray());
            Assert.Equal(Priority.Debug, listener.Entries[1].Priority);
        }

        [Fact]
        public void ARefusingFilterStopsTheEntry()
        {
            var listener = UseListener(new CategoryRefusingFilter());

            // The entry from WriteDebug carries the Debug category and is rejected by the filter;
            // the error entry passes.
            Logger.WriteDebug("verworfen");
            Logger.WriteError("geschrieben", Category.Exception, 3);

            Assert.Equal("geschrieben", Assert.Single(listener.Entries).Message);
        }

        [Fact]
        public void DebugTraceListenerWritesTheFormattedEntryToTheDebugOutput()
        {
            var output = new StringWriter();
            var debugOutput = new TextWriterTraceListener(output);
            // Captures Debug output in a StringWriter, so the test can read what
            // DebugTraceListener wrote.
            Debug.Listeners.Add(debugOutput);
            // The listener's Formatter is the same object used as a filter above, so its prefix
            // identifies the formatted text.
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.SetLogWriter(new LogWriter(new ILogFilter[0], new TraceListener[] { new DebugTraceListener { Formatter = new CategoryRefusingFilter() } }));
            try
            {
                Logger.Write("Hallo", Category.General);
            }
            finally
            {
                // Removed in finally, so later debug output is not captured.
                Debug.Listeners.Remove(debugOutput);
            }

            Assert.Contains("Formatiert: Hallo", output.ToString());
        }
    }
}
