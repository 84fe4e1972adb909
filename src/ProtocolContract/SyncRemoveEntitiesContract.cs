/*
 * Wraps a batched entity-remove message in a byte-keyed parameter dictionary, holding only a view
 * type and an array of entity IDs. The static constructor registers both slot types with the base
 * class, and the typed properties read and write those slots by Param key.
 */
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    public class SyncRemoveEntitiesContract : ProtocolContractBase<SyncRemoveEntitiesContract>, ISyncContract
    {
        public enum Param : byte
        {
            ViewType = 0,
            EntityIDArray = 1,
            Last,
        };
        
        static SyncRemoveEntitiesContract()
        {
            RegisterParameterInfo((byte)SyncRemoveEntitiesContract.Param.ViewType,         typeof(int));
            RegisterParameterInfo((byte)SyncRemoveEntitiesContract.Param.EntityIDArray,    typeof(int[]));
        }
        
        public SyncRemoveEntitiesContract() : base() { }
        /// <summary>
        /// Last is 2 here, so the dictionary starts with room for exactly the two slots.
        /// </summary>
        public SyncRemoveEntitiesContract(byte code) : base()
        {
            this.Code = code;
            this.Parameters = new System.Collections.Generic.Dictionary<byte, object>((int)SyncRemoveEntitiesContract.Param.Last);
        }

        public override string ToString()
        {
            if (this.IsValid)
                return string.Format("{{ViewType={0}, EntityIDArray.Length={1}}}",
                        this.ViewType.ToString(),
                        (this.EntityIDArray == null ? "null" : this.EntityIDArray.Length.ToString())
                    );
            else
                return "{Invalid}";
        }

        public int ViewType
        {
            get { return (int)this.Parameters[(byte)Param.ViewType]; }
            set { this.Parameters[(byte)Param.ViewType] = value; }
        }

        /// <summary>
        /// Unlike ViewType, a stored null casts to null here rather than throwing, and ToString
        /// reports it as null.
        /// </summary>
        public int[] EntityIDArray
        {
            get {
                return (int[])this.Parameters[(byte)Param.EntityIDArray];
            }
            set { this.Parameters[(byte)Param.EntityIDArray] = value; }
        }
        
    }
    
}
