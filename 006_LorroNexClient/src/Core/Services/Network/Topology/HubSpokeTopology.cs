namespace LorroNex.Client.Core.Services.Network.Topology;
