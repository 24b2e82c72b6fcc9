using Xunit;

public class BuildTest
{
    [Fact]
    public void GameAssemblyBuilds()
    {
        Assert.NotNull(typeof(IClear).Assembly);
    }
}
