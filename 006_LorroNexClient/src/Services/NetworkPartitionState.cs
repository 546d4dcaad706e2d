/*
 * Lists three network connectivity states: connected, partitioned or recovering.
 */
namespace LorroNex.Client.Services;

public enum NetworkPartitionState
{
    Connected,
    Partitioned,
    Recovering
}
