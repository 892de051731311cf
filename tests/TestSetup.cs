using Xunit;

// The game keeps its managers and models in static singletons, as Unity scripts do: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
