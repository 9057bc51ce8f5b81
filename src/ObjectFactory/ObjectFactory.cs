/*
 * Creates TValue instances by asking the service locator, and offers the same result both typed
 * and through the untyped IObjectFactory interface.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.ServiceLocation;

namespace Rendazo.ApplicationModel.ObjectFactory
{
    public class ObjectFactory<TValue> : IObjectFactory where TValue : class
    {
        private readonly IServiceLocator _serviceLocator;

        public ObjectFactory(IServiceLocator serviceLocator, IEventAggregator eventAggregator)
        {
            _serviceLocator = serviceLocator;
        }

        #region Implementation of IObjectFactory

        public TValue CreateNewInstance()
        {
            // The lifetime of the returned object follows the locator's registration for TValue.
            return _serviceLocator.GetInstance<TValue>();
        }


        /// <summary>
        /// Explicit implementation so callers holding only IObjectFactory get the typed result.
        /// </summary>
        object IObjectFactory.CreateNewInstance()
        {
            return CreateNewInstance();
        }

        #endregion
    }
}
