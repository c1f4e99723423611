using Xunit;

// The game's singletons are static, so one process holds one player: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
