/*
 * Wraps an entity RPC message: the view and entity it targets, an integer function ID, an object
 * array of arguments and a Guid session ID. The static constructor registers each slot's type and,
 * unlike the other sync contracts here, also passes the enum member's name to the base class.
 * Typed properties read and write slots in Parameters by Param key. Getters unbox value types, so
 * an unset or mistyped slot fails on read.
 */
using System;
using Zenlebex.Framework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.ProtocolContract
{
    public class SyncEntityRPCContract : ProtocolContractBase<SyncEntityRPCContract>, ISyncContract
    {
        public enum Param : byte
        {
            ViewType = 0,
            EntityID = 1,
            FunctionID = 2,
            FunctionParameters = 3,
            /// <summary>
            /// SessionID is slot 4, which makes Last 5; that value sizes the dictionary in the code
            /// constructor.
            /// </summary>
            SessionID = 4,
            Last,
        };
        
        static SyncEntityRPCContract()
        {
            RegisterParameterInfo((byte)SyncEntityRPCContract.Param.ViewType,                  typeof(int),        SyncEntityRPCContract.Param.ViewType.ToString());
            RegisterParameterInfo((byte)SyncEntityRPCContract.Param.EntityID,                  typeof(int),        SyncEntityRPCContract.Param.EntityID.ToString());
            RegisterParameterInfo((byte)SyncEntityRPCContract.Param.FunctionID,                typeof(int),        SyncEntityRPCContract.Param.FunctionID.ToString());
            RegisterParameterInfo((byte)SyncEntityRPCContract.Param.FunctionParameters,        typeof(object[]),   SyncEntityRPCContract.Param.FunctionParameters.ToString());
            RegisterParameterInfo((byte)SyncEntityRPCContract.Param.SessionID,                 typeof(Guid),      SyncEntityRPCContract.Param.SessionID.ToString());
        }
        
        public SyncEntityRPCContract() : base() { }
        public SyncEntityRPCContract(byte code) : base()
        {
            this.Code = code;
            this.Parameters = new System.Collections.Generic.Dictionary<byte, object>((int)SyncEntityRPCContract.Param.Last);
        }

        /// <summary>
        /// SessionID is left out of the summary, and FunctionParameters shows only its length, or
        /// null.
        /// </summary>
        public override string ToString()
        {
            if (this.IsValid)
                return string.Format("{{ViewType={0}, EntityID={1}, FunctionID={2}, FunctionParameters.Length={3}}}",
                        this.ViewType.ToString(),
                        this.EntityID.ToString(),
                        this.FunctionID.ToString(),
                        (this.FunctionParameters == null ? "null" : this.FunctionParameters.Length.ToString())
                    );
            else
                return "{Invalid}";
        }

        /// <summary>
        /// An unset SessionID throws KeyNotFoundException from the dictionary indexer, and a stored
        /// null throws on the Guid unbox.
        /// </summary>
        public Guid SessionID
        {
            get { return (Guid)this.Parameters[(byte)Param.SessionID]; }
            set { this.Parameters[(byte)Param.SessionID] = value; }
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

        public int FunctionID
        {
            get { return (int)this.Parameters[(byte)Param.FunctionID]; }
            set { this.Parameters[(byte)Param.FunctionID] = value; }
        }

        /// <summary>
        /// The array reference is stored as given, so later changes to its elements are visible
        /// through this slot.
        /// </summary>
        public object[] FunctionParameters
        {
            get {
                return (object[])this.Parameters[(byte)Param.FunctionParameters];
            }
            set { this.Parameters[(byte)Param.FunctionParameters] = value; }
        }
        
    }
    
}
