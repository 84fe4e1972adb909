/*
 * Declares a delegate that maps a source object to a converted object.
 */
namespace Zenlebex.Framework.SyncEntityFramework
{
    public delegate object SyncPropDeserializer(object source);
}
