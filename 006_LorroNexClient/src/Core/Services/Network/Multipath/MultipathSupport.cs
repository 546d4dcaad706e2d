/*
 * Holds the result type returned by MultipathManager.SendAsync and the argument types for
 * MultipathManager's PathChanged and PathFailed events; each is a plain data carrier filled
 * through a factory or a constructor.
 */
namespace LorroNex.Client.Core.Services.Network.Multipath;

public class SendResult
{
    public bool Success { get; set; }
    public string? PathId { get; set; }
    public int BytesSent { get; set; }
    public string? ErrorMessage { get; set; }

    public static SendResult CreateSuccess(string pathId, int bytesSent)
    {
        // A success result carries the chosen path id and the byte count charged to it, and
        // ErrorMessage stays null.
        return new SendResult { Success = true, PathId = pathId, BytesSent = bytesSent };
    }

    public static SendResult CreateFailure(string error)
    {
        // A failure result keeps the message in ErrorMessage and leaves PathId null and BytesSent
        // zero.
        return new SendResult { Success = false, ErrorMessage = error };
    }
}

/// <summary>
/// Event args for path changes
/// </summary>
public class PathChangedEventArgs : EventArgs
{
    public string PathId { get; }
    public string DestinationNodeId { get; }
    /// <summary>
    /// The path's weight after re-evaluation, that is, its base weight multiplied by the quality
    /// multiplier.
    /// </summary>
    public double NewWeight { get; }
    
    public PathChangedEventArgs(string pathId, string destinationNodeId, double newWeight)
    {
        PathId = pathId;
        DestinationNodeId = destinationNodeId;
        NewWeight = newWeight;
    }
}

/// <summary>
/// Event args for path failures
/// </summary>
public class PathFailedEventArgs : EventArgs
{
    public string PathId { get; }
    public string DestinationNodeId { get; }
    public string Reason { get; }
    
    public PathFailedEventArgs(string pathId, string destinationNodeId, string reason)
    {
        PathId = pathId;
        DestinationNodeId = destinationNodeId;
        Reason = reason;
    }
}
