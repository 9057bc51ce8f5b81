// Stand-in for CommonServiceLocator 1's IServiceLocator (Microsoft.Practices.ServiceLocation):
// the served version 2 moved to another namespace.
namespace Microsoft.Practices.ServiceLocation
{
    /// <summary>
    /// Resolves instances from the host's container.
    /// </summary>
    public interface IServiceLocator
    {
        TService GetInstance<TService>();
    }
}
