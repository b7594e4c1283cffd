using Xunit;

// the unity stand-in keeps its scene and input in static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]
