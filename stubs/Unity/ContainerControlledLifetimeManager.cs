// Stand-in for Unity 2's ContainerControlledLifetimeManager (Microsoft.Practices.Unity): the
// served Unity 5 moved to another namespace.
namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// Holds one value for the container under a lock.
    /// </summary>
    public class ContainerControlledLifetimeManager
    {
        private readonly object _lock = new object();
        private object _value;

        public object GetValue()
        {
            lock (_lock)
            {
                return SynchronizedGetValue();
            }
        }

        public void SetValue(object newValue)
        {
            lock (_lock)
            {
                SynchronizedSetValue(newValue);
            }
        }

        protected virtual object SynchronizedGetValue()
        {
            return _value;
        }

        protected virtual void SynchronizedSetValue(object newValue)
        {
            _value = newValue;
        }
    }
}
