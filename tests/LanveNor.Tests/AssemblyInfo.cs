using Xunit;

// The program keeps its state in static classes (settings, engine, caches): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
