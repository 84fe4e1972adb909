/*
 * Wraps a batched entity-create message in a byte-keyed parameter dictionary, with typed
 * properties reading and writing fixed slots named by the Param enum. The static constructor
 * registers each slot's expected type with the base class once per closed type, before first use.
 * Senders build the contract with the code constructor and set each property. Readers go through
 * the same getters, which cast stored objects back to their registered types.
 */
using System.Collections.Generic;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    public class SyncCreateEntitiesContract : ProtocolContractBase<SyncCreateEntitiesContract>, ISyncContract
    {
        /// <summary>
        /// Param values are the dictionary keys. Last is one past the highest slot (4 here) and
        /// serves only as the initial capacity.
        /// </summary>
        public enum Param : byte
        {
            ViewType = 0,
            EntityIDArray = 1,
            EntityTypeArray = 2,
            PropertiesArray = 3,
            Last,
        };
        
        static SyncCreateEntitiesContract()
        {
            RegisterParameterInfo((byte)SyncCreateEntitiesContract.Param.ViewType,         typeof(int));
            RegisterParameterInfo((byte)SyncCreateEntitiesContract.Param.EntityIDArray,    typeof(int[]));
            RegisterParameterInfo((byte)SyncCreateEntitiesContract.Param.EntityTypeArray,  typeof(byte[]));
            // The three arrays are parallel: index i in each describes the same entity, so they
            // must have equal length.
            RegisterParameterInfo((byte)SyncCreateEntitiesContract.Param.PropertiesArray,  typeof(Dictionary<byte, object>[]));
        }
        
        public SyncCreateEntitiesContract() : base() { }
        /// <summary>
        /// Only this constructor sets Code and creates a fresh Parameters dictionary here; the
        /// parameterless one leaves both to the base class.
        /// </summary>
        public SyncCreateEntitiesContract(byte code) : base()
        {
            this.Code = code;
            this.Parameters = new Dictionary<byte, object>((int)SyncCreateEntitiesContract.Param.Last);
        }
        
        /// <summary>
        /// IsValid comes from the base class. When it holds, each array is summarized by its
        /// length, and a null array is shown as the word null.
        /// </summary>
        public override string ToString()
        {
            if (this.IsValid)
                return string.Format("{{ViewType={0}, EntityIDArray.Length={1}, EntityTypeArray.Length={2}, PropertiesArray.Length={3}}}",
                        this.ViewType.ToString(),
                        (this.EntityIDArray == null ? "null" : this.EntityIDArray.Length.ToString()),
                        (this.EntityTypeArray == null ? "null" : this.EntityTypeArray.Length.ToString()),
                        (this.PropertiesArray == null ? "null" : this.PropertiesArray.Length.ToString())
                    );
            else
                return "{Invalid}";
        }

        public int ViewType
        {
            // Dictionary indexing throws KeyNotFoundException if ViewType was never set, and
            // unboxing a null or non-int value throws as well.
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

        public byte[] EntityTypeArray
        {
            get {
                return (byte[])this.Parameters[(byte)Param.EntityTypeArray];
            }
            set { this.Parameters[(byte)Param.EntityTypeArray] = value; }
        }

        public Dictionary<byte, object>[] PropertiesArray
        {
            get {
                return (Dictionary<byte, object>[])this.Parameters[(byte)Param.PropertiesArray];
            }
            set { this.Parameters[(byte)Param.PropertiesArray] = value; }
        }
        
    }
    
}
