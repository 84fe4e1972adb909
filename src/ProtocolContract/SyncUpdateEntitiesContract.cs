/*
 * Wraps a batched entity-update message in a byte-keyed parameter dictionary: a view type, an
 * entity ID array and a property-map array. The static constructor registers the three slot types
 * once, and typed properties read and write slots by Param key. Unlike the batched create
 * contract, it has no entity type array.
 */
using System.Collections.Generic;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    public class SyncUpdateEntitiesContract : ProtocolContractBase<SyncUpdateEntitiesContract>, ISyncContract
    {
        public enum Param : byte
        {
            ViewType = 0,
            EntityIDArray = 1,
            PropertiesArray = 2,
            Last,
        };
        
        /// <summary>
        /// Registers int, int[] and Dictionary&lt;byte, object&gt;[] for slots 0, 1 and 2, and Last
        /// (3) sizes the dictionary.
        /// </summary>
        static SyncUpdateEntitiesContract()
        {
            RegisterParameterInfo((byte)SyncUpdateEntitiesContract.Param.ViewType,         typeof(int));
            RegisterParameterInfo((byte)SyncUpdateEntitiesContract.Param.EntityIDArray,    typeof(int[]));
            RegisterParameterInfo((byte)SyncUpdateEntitiesContract.Param.PropertiesArray,  typeof(Dictionary<byte, object>[]));
        }
        
        public SyncUpdateEntitiesContract() : base() { }
        public SyncUpdateEntitiesContract(byte code) : base()
        {
            this.Code = code;
            this.Parameters = new Dictionary<byte, object>((int)SyncUpdateEntitiesContract.Param.Last);
        }

        /// <summary>
        /// Both arrays are reported only by length, with null shown literally. The summary does not
        /// check that the lengths match.
        /// </summary>
        public override string ToString()
        {
            if (this.IsValid)
                return string.Format("{{ViewType={0}, EntityIDArray.Length={1}, PropertiesArray.Length={2}}}",
                        this.ViewType.ToString(),
                        (this.EntityIDArray == null ? "null" : this.EntityIDArray.Length.ToString()),
                        (this.PropertiesArray == null ? "null" : this.PropertiesArray.Length.ToString())
                    );
            else
                return "{Invalid}";
        }

        public int ViewType
        {
            get { return (int)this.Parameters[(byte)Param.ViewType]; }
            set { this.Parameters[(byte)Param.ViewType] = value; }
        }

        public int[] EntityIDArray
        {
            get {
                return (int[])this.Parameters[(byte)Param.EntityIDArray];
            }
            set { this.Parameters[(byte)Param.EntityIDArray] = value; }
        }

        public Dictionary<byte, object>[] PropertiesArray
        {
            get {
                // A stored null casts to null, while a value of any other type throws
                // InvalidCastException.
                return (Dictionary<byte, object>[])this.Parameters[(byte)Param.PropertiesArray];
            }
            set { this.Parameters[(byte)Param.PropertiesArray] = value; }
        }
        
    }
    
}
