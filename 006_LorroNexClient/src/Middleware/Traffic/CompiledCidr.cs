namespace LorroNex.Client.Middleware.Traffic;

/// <summary>
/// A CIDR block pre-masked by CompiledRule: the network bytes are already ANDed with the mask.
/// An address of the other family (or an empty array) never matches.
/// </summary>
internal sealed class CompiledCidr
{
    private readonly byte[] _network;
    private readonly byte[] _mask;

    public CompiledCidr(byte[] network, byte[] mask, bool isIpv6)
    {
        _network = network;
        _mask = mask;
    }

    public bool Contains(byte[] address)
    {
        if (address.Length != _network.Length)
            return false;

        for (int i = 0; i < _network.Length; i++)
        {
            if ((address[i] & _mask[i]) != _network[i])
                return false;
        }
        return true;
    }
}
