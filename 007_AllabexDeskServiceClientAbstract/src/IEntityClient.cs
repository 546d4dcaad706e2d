/*
 * Settable base address, token, authorization scheme and client id shared by every client
 * interface.
 */
using Allabex.DeskService.Common.Enums;

namespace Allabex.DeskService.Client.Abstract;

public interface IEntityClient
{
    string BaseAddress { get; set; }
    string Token { get; set; }
    AuthorizationType Schema { get; set; }
    string ClientId { get; set; }
}
