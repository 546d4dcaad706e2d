using LorroNex.Client.Services.Validation;

namespace LorroNex.Client.Tests;

public sealed class UnifiedConfigValidatorTests
{
    [Fact]
    public void DefaultRouteIsAValidCidr()
    {
        Assert.True(new UnifiedConfigValidator().ValidateCidr("0.0.0.0/0").IsValid);
    }
}
