using Xunit;

// The tests share the process-wide IocManager and environment settings, as the Host does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
