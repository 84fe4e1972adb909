/*
 * Defines a check for whether two property values match within a delta.
 */
namespace Zenlebex.Framework.SyncEntityFramework
{
    public delegate bool SyncPropComparer(object value1, object value2, object delta);
}
