/*
 * Carries one entity's changed properties as three values under byte keys: the view type, the
 * entity ID and a property dictionary. The static constructor registers each key's type so that
 * IsValid can check received values. The typed properties read and write the Parameters dictionary
 * by casting.
 */
using System.Collections.Generic;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    /// <summary>
    /// Single-entity update: the unbatched form of SyncUpdateEntitiesContract.
    /// </summary>
    public class SyncUpdateEntityContract : ProtocolContractBase<SyncUpdateEntityContract>, ISyncContract
    {
        public enum Param : byte
        {
            ViewType = 0,
            EntityID = 1,
            Properties = 2,
            /// <summary>
            /// One past the highest key. It is used as the initial capacity of Parameters and as
            /// the count of keys.
            /// </summary>
            Last,
        };

        static SyncUpdateEntityContract()
        {
            RegisterParameterInfo((byte)SyncUpdateEntityContract.Param.ViewType,         typeof(int));
            RegisterParameterInfo((byte)SyncUpdateEntityContract.Param.EntityID,         typeof(int));
            RegisterParameterInfo((byte)SyncUpdateEntityContract.Param.Properties,       typeof(Dictionary<byte, object>));
        }

        public SyncUpdateEntityContract() : base() { }
        public SyncUpdateEntityContract(byte code) : base()
        {
            this.Code = code;
            // The parameterless constructor leaves Parameters unset, so only this constructor
            // yields a contract whose setters can be filled in.
            this.Parameters = new Dictionary<byte, object>((int)SyncUpdateEntityContract.Param.Last);
        }

        public override string ToString()
        {
            // A null Properties still passes IsValid, since its key's type is a reference type,
            // and it prints as null.
            if (this.IsValid)
                return string.Format("{{ViewType={0}, EntityID={1}, Properties.Count={2}}}",
                        this.ViewType.ToString(),
                        this.EntityID.ToString(),
                        (this.Properties == null ? "null" : this.Properties.Count.ToString())
                    );
            else
                return "{Invalid}";
        }

        public int ViewType
        {
            // Unboxes the stored value, so reading before the key is set throws
            // KeyNotFoundException.
            get { return (int)this.Parameters[(byte)Param.ViewType]; }
            set { this.Parameters[(byte)Param.ViewType] = value; }
        }

        public int EntityID
        {
            get { return (int)this.Parameters[(byte)Param.EntityID]; }
            set { this.Parameters[(byte)Param.EntityID] = value; }
        }

        public Dictionary<byte, object> Properties
        {
            get { return (Dictionary<byte, object>)this.Parameters[(byte)Param.Properties]; }
            set { this.Parameters[(byte)Param.Properties] = value; }
        }
    }
}
