/*
 * Wraps a single entity-remove message (the view type and one entity ID) in a byte-keyed parameter
 * dictionary, whose slot types the static constructor registers with the base class. Both typed
 * properties unbox int values, so each must be set before it is read or formatted.
 */
using System.Collections.Generic;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    public class SyncRemoveEntityContract : ProtocolContractBase<SyncRemoveEntityContract>, ISyncContract
    {
        public enum Param : byte
        {
            ViewType = 0,
            EntityID = 1,
            Last,
        };
        
        static SyncRemoveEntityContract()
        {
            RegisterParameterInfo((byte)SyncRemoveEntityContract.Param.ViewType,         typeof(int));
            RegisterParameterInfo((byte)SyncRemoveEntityContract.Param.EntityID,         typeof(int));
        }
        
        public SyncRemoveEntityContract() : base() { }
        /// <summary>
        /// Setting Code here and sizing the dictionary to Last (2) readies the contract for
        /// ViewType and EntityID to be filled in.
        /// </summary>
        public SyncRemoveEntityContract(byte code) : base()
        {
            this.Code = code;
            this.Parameters = new Dictionary<byte, object>((int)SyncRemoveEntityContract.Param.Last);
        }

        /// <summary>
        /// With no array or map slots, the summary prints both values in full.
        /// </summary>
        public override string ToString()
        {
            if (this.IsValid)
                return string.Format("{{ViewType={0}, EntityID={1}}}",
                        this.ViewType.ToString(),
                        this.EntityID.ToString()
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
        
    }
    
}
