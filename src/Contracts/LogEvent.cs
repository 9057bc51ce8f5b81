/*
 * Prism pub-sub event over which LogEventArgs log entries are published.
 */
using Microsoft.Practices.Prism.PubSubEvents;

namespace Rendazo.ApplicationModel.Contracts
{
    public class LogEvent : PubSubEvent<LogEventArgs> { }
}
