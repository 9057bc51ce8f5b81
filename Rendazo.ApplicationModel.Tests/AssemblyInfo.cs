using Xunit;

// The static Logger and the DbProviderFactories registry are shared by the tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
