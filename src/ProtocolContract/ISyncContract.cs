/*
 * Lets code read or set the view type of any sync contract in the same way.
 */
namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    public interface ISyncContract
    {
        int ViewType { get; set; }
    }
}
