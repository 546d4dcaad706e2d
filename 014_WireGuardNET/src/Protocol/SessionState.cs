/*
 * Names four session states: idle, initiating, responding and established.
 */
namespace WireGuard.NET.Protocol;

public enum SessionState
{
    Idle,
    Initiating,
    Responding,
    Established
}
