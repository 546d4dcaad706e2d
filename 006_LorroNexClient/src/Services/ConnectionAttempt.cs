/*
 * Records one try at reaching a node: when it started and ended, whether it succeeded, which
 * strategy worked or what error occurred, and each strategy tried.
 */
using System;
using System.Collections.Generic;

namespace LorroNex.Client.Services;

public class ConnectionAttempt
{
    public string AttemptId { get; set; } = string.Empty;
    public string NodeId { get; set; } = string.Empty;
    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
    public bool Success { get; set; }
    public string? SuccessfulStrategy { get; set; }
    public string? ErrorMessage { get; set; }
    public List<string> AttemptedStrategies { get; set; } = new();
}
