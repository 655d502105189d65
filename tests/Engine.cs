using Xunit;

/// <summary>The engine's state is static: tests that run it go one at a time.</summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}
