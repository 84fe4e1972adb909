/*
 * Holds comparer methods that match the SyncPropComparer signature, each tagged by
 * PropComparerAttribute with the value type it handles.
 */
using System;

namespace Zenlebex.Framework.SyncEntityFramework
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PropComparerAttribute : Attribute
    {
        public Type Type;
    }
    
    public static class SyncPropComparerCollection
    {
        [PropComparer(Type = typeof(float))]
        public static bool FloatAlmostEquals(object value1, object value2, object delta)
        {
            // A delta that is not a boxed float yields null, so the values count as unequal. With
            // 1.0f, 1.05f and delta 0.1f, the difference 0.05 is within the delta, so the method
            // returns true.
            var d = delta as float?;
            if (d == null) return false;
            return Math.Abs((float)value1 - (float)value2) <= (float)d;
        }
    }
}
