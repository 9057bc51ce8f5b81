/*
 * Prism event with an untyped payload that subscribers must cast themselves.
 */
using Microsoft.Practices.Prism.PubSubEvents;

namespace Rendazo.ApplicationModel.Events
{
    public class ApplicationExitEvent : PubSubEvent<object> { }
}
