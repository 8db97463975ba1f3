using Xunit;

// The engine stand-in's clock, objects and the game's singletons are process-wide, as in Unity:
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
