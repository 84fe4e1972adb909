/*
 * Wraps a single entity-create message in a byte-keyed parameter dictionary: a view type, an
 * entity ID, a byte entity type and a byte-keyed property map. The static constructor registers
 * each slot's type with the base class, and each typed property reads or writes its slot by Param
 * key. It uses the same four-slot layout as SyncCreateEntitiesContract, with scalars in place of
 * arrays.
 */
using System.Collections.Generic;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    public class SyncCreateEntityContract : ProtocolContractBase<SyncCreateEntityContract>, ISyncContract
    {
        public enum Param : byte
        {
            ViewType = 0,
            EntityID = 1,
            EntityType = 2,
            Properties = 3,
            Last,
        };
        
        static SyncCreateEntityContract()
        {
            RegisterParameterInfo((byte)SyncCreateEntityContract.Param.ViewType,         typeof(int));
            RegisterParameterInfo((byte)SyncCreateEntityContract.Param.EntityID,         typeof(int));
            RegisterParameterInfo((byte)SyncCreateEntityContract.Param.EntityType,       typeof(byte));
            RegisterParameterInfo((byte)SyncCreateEntityContract.Param.Properties,       typeof(Dictionary<byte, object>));
        }
        
        public SyncCreateEntityContract() : base() { }
        /// <summary>
        /// Code identifies the message, and the dictionary is sized to Last, which is four slots.
        /// </summary>
        public SyncCreateEntityContract(byte code) : base()
        {
            this.Code = code;
            this.Parameters = new Dictionary<byte, object>((int)SyncCreateEntityContract.Param.Last);
        }

        /// <summary>
        /// Properties is summarized by its entry count only, never by its keys or values.
        /// </summary>
        public override string ToString()
        {
            if (this.IsValid)
                return string.Format("{{ViewType={0}, EntityID={1}, EntityType={2}, Properties.Count={3}}}",
                        this.ViewType.ToString(),
                        this.EntityID.ToString(),
                        this.EntityType.ToString(),
                        (this.Properties == null ? "null" : this.Properties.Count.ToString())
                    );
            else
                return "{Invalid}";
        }

        public int ViewType
        {
            get { return (int)this.Parameters[(byte)Param.ViewType]; }
            set { this.Parameters[(byte)Param.ViewType] = value; }
        }

        public int EntityID
        {
            get { return (int)this.Parameters[(byte)Param.EntityID]; }
            set { this.Parameters[(byte)Param.EntityID] = value; }
        }

        public byte EntityType
        {
            // EntityType is stored as a boxed byte, so the getter's unbox throws if another
            // numeric type, such as an int, was put in this slot directly through Parameters.
            get { return (byte)this.Parameters[(byte)Param.EntityType]; }
            set { this.Parameters[(byte)Param.EntityType] = value; }
        }

        public Dictionary<byte, object> Properties
        {
            get {
                // Like the array properties, this casts directly; a stored null casts to null.
                return (Dictionary<byte, object>)this.Parameters[(byte)Param.Properties];
            }
            set { this.Parameters[(byte)Param.Properties] = value; }
        }
        
    }
    
}
