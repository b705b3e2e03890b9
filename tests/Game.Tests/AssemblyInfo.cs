using Xunit;

// The engine stand-in and the game's singletons are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
