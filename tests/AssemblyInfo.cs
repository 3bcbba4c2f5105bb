using Xunit;

// The game keeps static state (singletons, config registry, engine loop): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
