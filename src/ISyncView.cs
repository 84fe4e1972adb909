/*
 * Declares the receiving side of entity sync. A view exposes its ViewType and gets one Peer
 * callback per message kind, each naming the peer it came from. The callbacks mirror the single
 * and batched Send methods of ISyncPeer.
 */
using System.Collections.Generic;

namespace Zenlebex.Framework.SyncEntityFramework
{
    public interface ISyncView<TPeer> where TPeer : class
    {
        int ViewType { get; }

        void PeerCreateEntity(TPeer peer, int entityID, byte type, Dictionary<byte, object> props);

        void PeerCreateEntities(TPeer peer, int[] entityIDArray, byte[] typeArray, Dictionary<byte, object>[] propsArray);

        void PeerUpdateEntity(TPeer peer, int entityID, Dictionary<byte, object> props);

        void PeerUpdateEntities(TPeer peer, int[] entityIDArray, Dictionary<byte, object>[] propsArray);

        void PeerEntityRPC(TPeer peer, int entityID, int funcID, object[] param);

        void PeerRemoveEntity(TPeer peer, int entityID);

        void PeerRemoveEntities(TPeer peer, int[] entityIDArray);
    }
}
