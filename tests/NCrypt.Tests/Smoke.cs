using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class Smoke { [Fact] public void One() { Assert.True(true); } }
