namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Settings for <see cref="BirthdayPortPredictor"/>.
/// </summary>
public class BirthdayProbeOptions
{
    public bool Enabled { get; set; }

    /// <summary>Local UDP sockets opened, each asking the STUN server for its mapping.</summary>
    public int SocketCount { get; set; } = 64;

    /// <summary>STUN requests sent per second (token bucket).</summary>
    public int ProbesPerSecond { get; set; } = 200;

    /// <summary>How long to wait for the binding responses after the last request.</summary>
    public TimeSpan ResponseTimeout { get; set; } = TimeSpan.FromSeconds(2);

    /// <summary>Ports extrapolated past the highest observed mapping when the NAT allocates sequentially.</summary>
    public int PredictedPortCount { get; set; } = 32;
}
