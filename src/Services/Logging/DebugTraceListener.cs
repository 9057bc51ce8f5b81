/*
 * Sends Enterprise Library trace output to the debugger's Debug output. TraceData formats an entry
 * of this namespace's LogEntry type through the configured Formatter when one is set, and both
 * paths of TraceData end in WriteLine.
 */
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Rendazo.ApplicationModel.Services.Logging
{
  [ConfigurationElementType(typeof(CustomTraceListenerData))]
  public class DebugTraceListener : CustomTraceListener
  {
		public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
    {
      if (data is LogEntry && Formatter != null)
      {
        WriteLine(Formatter.Format(data as LogEntry));
      }
      else
      {
        // Any other data, or a LogEntry with no Formatter, is written as its ToString text.
        WriteLine(data.ToString());
      }
    }

    /// <summary>
    /// Write and WriteLine send the text to the debug output.
    /// </summary>
    public override void Write(string message)
    {
      Debug.Write(message);
    }

    public override void WriteLine(string message)
    {
      Debug.WriteLine(message);
    }
  }
}
