/*
 * Declares the sending side of entity sync. Views attach to a peer under an integer view type.
 * Each Send call carries that view type, an array of target peers and byte-keyed property maps.
 * Every message kind (create, update, RPC, remove) has both a single-entity form and a batched
 * form.
 */
using System.Collections.Generic;

namespace Zenlebex.Framework.SyncEntityFramework
{
    /// <summary>
    /// 网络连接对象，通过它发送本地对象的属性改变消息。
    /// </summary>
    public interface ISyncPeer<TPeer> where TPeer : class
    {
        void AttachView(int viewType, ISyncView<TPeer> view);

        void DetachView(int viewType);

        void SendSyncCreateEntity(int viewType, TPeer[] peers, int entityID, byte type, Dictionary<byte, object> props);

        void SendSyncCreateEntities(int viewType, TPeer[] peers, int[] entityIDArray, byte[] typeArray, Dictionary<byte, object>[] propsArray);

        void SendSyncUpdateEntity(int viewType, TPeer[] peers, int entityID, Dictionary<byte, object> props);

        void SendSyncUpdateEntities(int viewType, TPeer[] peers, int[] entityIDArray, Dictionary<byte, object>[] propsArray);

        void SendSyncEntityRPC(int viewType, TPeer[] peers, int entityID, int funcID, object[] param);

        void SendSyncRemoveEntity(int viewType, TPeer[] peers, int entityID);

        void SendSyncRemoveEntities(int viewType, TPeer[] peers, int[] entityIDArray);
    }
}
