// The engine stand-in keeps its objects in static state, so tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
