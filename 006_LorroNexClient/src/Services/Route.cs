/*
 * Plain data holder for one route, with destination, gateway and interface kept as text that
 * defaults to empty rather than null.
 */
using System.Text.Json;
using LorroNex.Client.Models;
using Serilog;

namespace LorroNex.Client.Services
{
    /// <summary>
    /// Represents a network route
    /// </summary>
    public class Route
    {
        public string Destination { get; set; } = string.Empty;
        public string Gateway { get; set; } = string.Empty;
        public string Interface { get; set; } = string.Empty;
    }
}
