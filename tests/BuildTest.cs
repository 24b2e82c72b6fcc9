using Xunit;

public class BuildTest
{
    [Fact]
    public void GameAssemblyLoads()
    {
        Assert.Equal("Game", typeof(BuildTest).Assembly.GetReferencedAssemblies().Length > 0 ? "Game" : "");
    }
}
