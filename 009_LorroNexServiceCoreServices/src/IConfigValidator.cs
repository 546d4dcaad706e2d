/*
 * Declares validation checks that each return a ValidationResult: one for a whole ClientConfig and
 * others for single values such as ports, MTU, keys, CIDR ranges and endpoints.
 */
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;

namespace LorroNex.Service.Core.Services;

public interface IConfigValidator
{
    ValidationResult Validate(ClientConfig config);
    ValidationResult ValidateIpAddress(string ip);
    ValidationResult ValidatePort(int port);
    ValidationResult ValidateMtu(int mtu);
    ValidationResult ValidatePrivateKey(string privateKey);
    ValidationResult ValidatePublicKey(string publicKey);
    ValidationResult ValidateCidr(string cidr);
    ValidationResult ValidateEndpoint(string endpoint);
    ValidationResult ValidateInterfaceName(string interfaceName);
}
