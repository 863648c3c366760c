using Xunit;

// The engine stand-in is one process-wide world, as Unity is: tests that drive it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
