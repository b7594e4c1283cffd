using Xunit;

// the unity stand-in keeps its scene in static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]
