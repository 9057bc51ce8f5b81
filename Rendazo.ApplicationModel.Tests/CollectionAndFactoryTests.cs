/*
 * Tests three small helpers: add and remove callbacks on an ObservableCollection, an object
 * factory that gets each instance from a service locator, and a lifetime manager that holds one
 * value. Each test builds its own objects, so the tests share no state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.ServiceLocation;
using Rendazo.ApplicationModel.ObjectFactory;
using Xunit;

namespace Rendazo.ApplicationModel.Tests
{
    public class CollectionAndFactoryTests
    {
        /// <summary>
        /// Counts its calls and returns a new List&lt;string&gt; on every call, whatever type is
        /// asked for. The cast through object therefore fails at runtime unless TService can hold a
        /// List&lt;string&gt;.
        /// </summary>
        private sealed class CountingLocator : IServiceLocator
        {
            public int Calls { get; private set; }

            public TService GetInstance<TService>()
            {
                Calls++;
                return (TService)(object)new List<string>();
            }
        }

        [Fact]
        public void AddAndRemoveCallbacksFollowTheCollection()
        {
            var calls = new List<string>();
            var collection = new ObservableCollection<object> { "a" };
            // The callbacks are typed to string, so adding the int 5 produces no call. After the
            // removal the collection is ["b", 5]. Setting index 0 replaces "b" with "c", and the
            // expected list shows that a replacement reports the new item before the old one.
            // Clear raises a Reset without old items, and the expected list shows no callback for
            // "c".
            collection.RegisterAddAndRemoveDelegates<string>(item => calls.Add("+" + item), item => calls.Add("-" + item));

            collection.Add("b");
            collection.Add(5);
            collection.Remove("a");
            collection[0] = "c";
            collection.Clear();

            Assert.Equal(new[] { "+b", "-a", "+c", "-b" }, calls);
        }

        [Fact]
        public void ObjectFactoryAsksTheLocatorOnEachCall()
        {
            var locator = new CountingLocator();
            IObjectFactory factory = new ObjectFactory<List<string>>(locator, new EventAggregator());

            // Two calls give two distinct lists and two locator calls, so the factory caches
            // nothing.
            Assert.NotSame(factory.CreateNewInstance(), factory.CreateNewInstance());
            Assert.Equal(2, locator.Calls);
        }

        [Fact]
        public void LifetimeManagerReturnsTheLastValueSet()
        {
            var manager = new LifetimeManager();

            manager.SetValue("erster");
            // The second SetValue overwrites the first, so only one value is kept.
            manager.SetValue("zweiter");

            Assert.Equal("zweiter", manager.GetValue());
        }
    }
}
