using Xunit;

// The engine stand-in is one static scene: tests run one at a time, each on a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
