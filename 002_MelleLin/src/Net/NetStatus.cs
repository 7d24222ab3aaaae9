/*
 * Enumerates connection states with fixed values: unknown, disconnected, connected.
 */
namespace MelleLin.Net
{
    public enum NetStatus
    {
        Unknown = 0,
        Disconnected = 1,
        Connected = 2 
    }
}
