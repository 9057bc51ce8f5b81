// Stand-in for Enterprise Library 5's PolicyInjection
// (Microsoft.Practices.EnterpriseLibrary.PolicyInjection), which no registry here serves.
namespace Microsoft.Practices.EnterpriseLibrary.PolicyInjection
{
    /// <summary>
    /// No policies are configured here, so a wrapped object's calls go straight to it.
    /// </summary>
    public static class PolicyInjection
    {
        public static TInterface Wrap<TInterface>(object instance)
        {
            return (TInterface)instance;
        }
    }
}
