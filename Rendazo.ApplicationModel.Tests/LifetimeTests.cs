using Xunit;

namespace Rendazo.ApplicationModel.Tests
{
    public class LifetimeTests
    {
        [Fact]
        public void LifetimeManagerReturnsTheLastValueSet()
        {
            var manager = new LifetimeManager();
            manager.SetValue("first");
            manager.SetValue("second");
            Assert.Equal("second", manager.GetValue());
        }
    }
}
