/*
 * Declares a delegate that turns a source object into another object, with the same shape as
 * SyncPropDeserializer.
 */
namespace Zenlebex.Framework.SyncEntityFramework
{
    public delegate object SyncPropSerializer(object source);
}
