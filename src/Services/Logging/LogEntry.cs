/*
 * Extends the Enterprise Library log entry so that categories are typed Category objects and
 * priority is a Priority enum. The typed CategoriesCollection is the working list. InitClass hooks
 * its add, remove and clear events, so each change is copied into the base string category list
 * through ToString. The constructors that take categories call InitClass before adding any, so
 * every category reaches the base list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Instrumentation;
using Rendazo.ApplicationModel.Contracts;

namespace Rendazo.ApplicationModel.Services.Logging
{
  /// <summary>
  /// Represents a log message.
  /// </summary>
  /// <remarks>
  /// Overload of the default LogEntry class to offer category as strongly typed value.
  /// </remarks>
  public class LogEntry : Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry
  {

    private readonly CategoriesCollection _catgories = new CategoriesCollection();

    public LogEntry()
    {
      InitClass();
    }

    public LogEntry(object message, Category category, Priority priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties)
      : this(message, new[] { category }, priority, eventId, severity, title, properties)
    {
    }

    /// <summary>
    /// The base starts with an empty string category list, and the AddRange below fills it through
    /// the event handlers.
    /// </summary>
    public LogEntry(object message, ICollection<Category> categories, Priority priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties)
      : base(message, new List<string>(), (int)priority, eventId, severity, title, properties)
    {
      InitClass();
      _catgories.AddRange(categories);
    }

    [IgnoreMember]
    public CategoriesCollection Categories
    {
      get
      {
        return _catgories;
      }
      set
      {
        // Clear fires CategoriesCleared first, so the base list is emptied before the new values
        // are copied in.
        _catgories.Clear();
        _catgories.AddRange(value);
      }
    }

    public new Priority Priority
    {
      get
      {
        // The base stores priority as an int, and the casts map it to and from the Priority enum.
        return (Priority)base.Priority;
      }
      set
      {
        base.Priority = (int)value;
      }
    }

    private void InitClass()
    {
      _catgories.CategoryAdded += _catgories_CategoryAdded;
      _catgories.CategoryRemoved += _catgories_CategoryRemoved;
      _catgories.CategoriesCleared += _catgories_CategoriesCleared;
    }

    private void _catgories_CategoriesCleared(object sender, EventArgs e)
    {
      base.Categories.Clear();
    }

    private void _catgories_CategoryRemoved(object sender, CategoryEventArgs e)
    {
      base.Categories.Remove(e.Category.ToString());
    }

    private void _catgories_CategoryAdded(object sender, CategoryEventArgs e)
    {
      base.Categories.Add(e.Category.ToString());
    }
  }
}
