// The game's singletons are static: one process holds one player, so tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
