/*
 * Declares a single call that returns STUN-mapped addresses as ICE candidates.
 */
using System.Net.Sockets;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using LorroNex.Client.Models.Config;
using LorroNex.Shared.Models;
using Polly;
using Polly.Retry;

namespace LorroNex.Client.Services;

/// <summary>
/// The method takes no cancellation token.
/// </summary>
public interface IClientStunClient
{
    /// <summary>
    /// 获取 STUN 映射地址
    /// </summary>
    Task<List<IceCandidate>> GetStunMappedAddressesAsync();
}
