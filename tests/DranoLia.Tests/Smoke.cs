using Xunit;

namespace DranoLia.Tests;

public class Smoke
{
    [Fact]
    public void Runs() => Assert.True(true);
}
