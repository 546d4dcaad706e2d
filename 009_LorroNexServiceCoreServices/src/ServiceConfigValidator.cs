using LorroNex.Client.Models.Config;
using LorroNex.Client.Services.Validation;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// The service's config checks, done by the client library's UnifiedConfigValidator; only the
/// endpoint check is the service's own.
/// </summary>
public class ServiceConfigValidator : IConfigValidator
{
    private readonly UnifiedConfigValidator _validator = new();

    public ValidationResult Validate(ClientConfig config) => Convert(_validator.Validate(config));
    public ValidationResult ValidateIpAddress(string ip) => Convert(_validator.ValidateIpAddress(ip));
    public ValidationResult ValidatePort(int port) => Convert(_validator.ValidatePort(port));
    public ValidationResult ValidateMtu(int mtu) => Convert(_validator.ValidateMtu(mtu));
    public ValidationResult ValidatePrivateKey(string privateKey) => Convert(_validator.ValidatePrivateKey(privateKey));
    public ValidationResult ValidatePublicKey(string publicKey) => Convert(_validator.ValidatePublicKey(publicKey));
    public ValidationResult ValidateCidr(string cidr) => Convert(_validator.ValidateCidr(cidr));
    public ValidationResult ValidateInterfaceName(string interfaceName) => Convert(_validator.ValidateInterfaceName(interfaceName));

    /// <summary>
    /// host:port, with an IPv6 host in brackets.
    /// </summary>
    public ValidationResult ValidateEndpoint(string endpoint)
    {
        var result = new ValidationResult();
        // The last colon is used, so "[fe80::1]:51820" gives host "fe80::1" and port 51820. A null
        // value, a value with no colon, or a leading colon fails here.
        var colon = endpoint?.LastIndexOf(':') ?? -1;
        if (string.IsNullOrWhiteSpace(endpoint) || colon <= 0)
        {
            result.AddError("endpoint", "Endpoint must be host:port");
            return result;
        }

        var host = endpoint[..colon].Trim('[', ']');
        if (string.IsNullOrWhiteSpace(host))
        {
            result.AddError("endpoint", "Endpoint host is empty");
        }

        // "host:" leaves an empty port text, which fails as not a number.
        if (!int.TryParse(endpoint[(colon + 1)..], out var port))
        {
            result.AddError("endpoint", "Endpoint port is not a number");
        }
        else
        {
            result.AddErrors(ValidatePort(port));
        }

        return result;
    }

    /// <summary>
    /// Only each error's field and message are carried over.
    /// </summary>
    private static ValidationResult Convert(LorroNex.Client.Services.Validation.ValidationResult source)
    {
        var result = new ValidationResult();
        foreach (var error in source.Errors)
        {
            result.AddError(error.Field, error.Message);
        }
        return result;
    }
}
