/*
 * Turns each of seven entity operations into a contract, fills its typed fields and hands only the
 * contract's code and Parameters to the abstract Send. On the receiving side the transport passes
 * each incoming message to OnSyncMessage. That method picks the contract type by code, wraps the
 * received dictionary in it via Receive and checks it. If a view is attached under the message's
 * ViewType, it calls that view's matching method with the sending peer. The views map is the only
 * state: a message that arrives before AttachView for its ViewType, or after DetachView, is not
 * kept for later.
 */
using System.Collections.Generic;
using Zenlebex.Framework.ProtocolContract;
using Zenlebex.Framework.SyncEntityFramework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework
{
    /// <summary>
    /// Sends each sync message as its contract's code and Parameters through the network
    /// transport, which implements Send and calls OnSyncMessage for each message it receives.
    /// </summary>
    public abstract class SyncPeer<TPeer> : ISyncPeer<TPeer> where TPeer : class
    {
        /// <summary>
        /// Each code pairs a Send method with a case in OnSyncMessage, so both ends must use the
        /// same values. Being const lets them serve as case labels, and two equal values would not
        /// compile there.
        /// </summary>
        public const byte CreateEntityCode = 1;
        public const byte CreateEntitiesCode = 2;
        public const byte UpdateEntityCode = 3;
        public const byte UpdateEntitiesCode = 4;
        public const byte EntityRPCCode = 5;
        public const byte RemoveEntityCode = 6;
        public const byte RemoveEntitiesCode = 7;

        /// <summary>
        /// Keyed by the viewType given to AttachView, not by the view's own ViewType; there is one
        /// view per key.
        /// </summary>
        private readonly Dictionary<int, ISyncView<TPeer>> views = new Dictionary<int, ISyncView<TPeer>>();

        public void AttachView(int viewType, ISyncView<TPeer> view)
        {
            // The indexer replaces any view already attached under viewType, and that earlier view
            // gets no further messages.
            this.views[viewType] = view;
        }

        public void DetachView(int viewType)
        {
            // Removing a key that is not attached does nothing.
            this.views.Remove(viewType);
        }

        public void SendSyncCreateEntity(int viewType, TPeer[] peers, int entityID, byte type, Dictionary<byte, object> props)
        {
            // The (byte code) constructor creates the Parameters dictionary that the setters below
            // write into.
            var contract = new SyncCreateEntityContract(SyncPeer<TPeer>.CreateEntityCode);
            contract.ViewType = viewType;
            contract.EntityID = entityID;
            contract.EntityType = type;
            contract.Properties = props;
            // Only the code and the dictionary itself are passed to Send; the receiver rebuilds a
            // contract of the type the code names.
            this.Send(peers, contract.Code, contract.Parameters);
        }

        public void SendSyncCreateEntities(int viewType, TPeer[] peers, int[] entityIDArray, byte[] typeArray, Dictionary<byte, object>[] propsArray)
        {
            var contract = new SyncCreateEntitiesContract(SyncPeer<TPeer>.CreateEntitiesCode);
            contract.ViewType = viewType;
            contract.EntityIDArray = entityIDArray;
            contract.EntityTypeArray = typeArray;
            contract.PropertiesArray = propsArray;
            this.Send(peers, contract.Code, contract.Parameters);
        }

        public void SendSyncUpdateEntity(int viewType, TPeer[] peers, int entityID, Dictionary<byte, object> props)
        {
            var contract = new SyncUpdateEntityContract(SyncPeer<TPeer>.UpdateEntityCode);
            contract.ViewType = viewType;
            contract.EntityID = entityID;
            contract.Properties = props;
            this.Send(peers, contract.Code, contract.Parameters);
        }

        public void SendSyncUpdateEntities(int viewType, TPeer[] peers, int[] entityIDArray, Dictionary<byte, object>[] propsArray)
        {
            var contract = new SyncUpdateEntitiesContract(SyncPeer<TPeer>.UpdateEntitiesCode);
            contract.ViewType = viewType;
            contract.EntityIDArray = entityIDArray;
            contract.PropertiesArray = propsArray;
            this.Send(peers, contract.Code, contract.Parameters);
        }

        /// <summary>
        /// SessionID, which this contract can also carry, is not set, so its key stays absent;
        /// IsValid lets absent keys pass.
        /// </summary>
        public void SendSyncEntityRPC(int viewType, TPeer[] peers, int entityID, int funcID, object[] param)
        {
            var contract = new SyncEntityRPCContract(SyncPeer<TPeer>.EntityRPCCode);
            contract.ViewType = viewType;
            contract.EntityID = entityID;
            contract.FunctionID = funcID;
            contract.FunctionParameters = param;
            this.Send(peers, contract.Code, contract.Parameters);
        }

        public void SendSyncRemoveEntity(int viewType, TPeer[] peers, int entityID)
        {
            var contract = new SyncRemoveEntityContract(SyncPeer<TPeer>.RemoveEntityCode);
            contract.ViewType = viewType;
            contract.EntityID = entityID;
            this.Send(peers, contract.Code, contract.Parameters);
        }

        public void SendSyncRemoveEntities(int viewType, TPeer[] peers, int[] entityIDArray)
        {
            var contract = new SyncRemoveEntitiesContract(SyncPeer<TPeer>.RemoveEntitiesCode);
            contract.ViewType = viewType;
            contract.EntityIDArray = entityIDArray;
            this.Send(peers, contract.Code, contract.Parameters);
        }

        /// <summary>
        /// The network transport's part: delivers code and parameters to each of peers.
        /// </summary>
        protected abstract void Send(TPeer[] peers, byte code, Dictionary<byte, object> parameters);

        /// <summary>
        /// Called by the transport for each message received from peer. Passes over an unknown
        /// code, an invalid message and a ViewType with no view attached.
        /// </summary>
        public void OnSyncMessage(TPeer peer, byte code, Dictionary<byte, object> parameters)
        {
            ISyncView<TPeer> view;
            // A code with no case, such as 200, falls through the switch and the message is
            // dropped.
            switch (code)
            {
                case SyncPeer<TPeer>.CreateEntityCode:
                {
                    // Each case must name the contract type that is sent with that code, or its
                    // keys would be read under another layout.
                    var contract = this.Receive<SyncCreateEntityContract>(code, parameters, out view);
                    // Fields are read only when view is set, and Receive sets it only for a valid
                    // contract. The accessors cast the stored values and would throw on a wrong
                    // type.
                    if (view != null) view.PeerCreateEntity(peer, contract.EntityID, contract.EntityType, contract.Properties);
                    break;
                }
                case SyncPeer<TPeer>.CreateEntitiesCode:
                {
                    var contract = this.Receive<SyncCreateEntitiesContract>(code, parameters, out view);
                    if (view != null) view.PeerCreateEntities(peer, contract.EntityIDArray, contract.EntityTypeArray, contract.PropertiesArray);
                    break;
                }
                case SyncPeer<TPeer>.UpdateEntityCode:
                {
                    var contract = this.Receive<SyncUpdateEntityContract>(code, parameters, out view);
                    if (view != null) view.PeerUpdateEntity(peer, contract.EntityID, contract.Properties);
                    break;
                }
                case SyncPeer<TPeer>.UpdateEntitiesCode:
                {
                    var contract = this.Receive<SyncUpdateEntitiesContract>(code, parameters, out view);
                    if (view != null) view.PeerUpdateEntities(peer, contract.EntityIDArray, contract.PropertiesArray);
                    break;
                }
                case SyncPeer<TPeer>.EntityRPCCode:
                {
                    var contract = this.Receive<SyncEntityRPCContract>(code, parameters, out view);
                    if (view != null) view.PeerEntityRPC(peer, contract.EntityID, contract.FunctionID, contract.FunctionParameters);
                    break;
                }
                case SyncPeer<TPeer>.RemoveEntityCode:
                {
                    var contract = this.Receive<SyncRemoveEntityContract>(code, parameters, out view);
                    if (view != null) view.PeerRemoveEntity(peer, contract.EntityID);
                    break;
                }
                case SyncPeer<TPeer>.RemoveEntitiesCode:
                {
                    var contract = this.Receive<SyncRemoveEntitiesContract>(code, parameters, out view);
                    if (view != null) view.PeerRemoveEntities(peer, contract.EntityIDArray);
                    break;
                }
            }
        }

        /// <summary>
        /// Makes the contract for a received message; view is the one attached for its ViewType,
        /// or null when the message is invalid or no view is attached.
        /// </summary>
        private T Receive<T>(byte code, Dictionary<byte, object> parameters, out ISyncView<TPeer> view)
            where T : ProtocolContractBase<T>, ISyncContract, new()
        {
            // The new() constraint uses the parameterless constructor; the contract's Parameters
            // are then set to the received dictionary.
            var contract = new T();
            contract.Code = code;
            contract.Parameters = parameters;
            view = null;
            // ViewType is read only after IsValid. TryGetValue leaves view null when no view is
            // attached, e.g. for ViewType 3 when views exist only under 1 and 2.
            if (contract.IsValid) this.views.TryGetValue(contract.ViewType, out view);
            return contract;
        }
    }
}
