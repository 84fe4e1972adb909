/*
 * Drives LoopbackSyncPeer end to end with RecordingView, which stores each call it gets, and
 * compares the recorded calls with what was sent. The first test sends one message of each kind
 * and expects each to arrive once, in order, with the sender as peer and the arguments unchanged.
 * The second checks routing: only peers in the recipient array, and only the view attached under a
 * message's ViewType, get a message. An unattached ViewType, a mistyped value, an unknown code and
 * a detached view each lead to no call, and attaching again under a key replaces the earlier view.
 */
using System.Collections.Generic;
using Xunit;
using Zenlebex.Framework.SyncEntityFramework.ProtocolContract;
using Zenlebex.Framework.SyncEntityFramework.Stubs;

namespace Zenlebex.Framework.SyncEntityFramework.Tests
{
    /// <summary>
    /// Records each call it gets as its name followed by its arguments.
    /// </summary>
    public class RecordingView : ISyncView<LoopbackSyncPeer>
    {
        /// <summary>
        /// Holds one entry per call in arrival order: the kind's name, then the peer and the
        /// arguments as received.
        /// </summary>
        public readonly List<object[]> Calls = new List<object[]>();

        public RecordingView(int viewType)
        {
            // Stored only for reading; routing goes by the key given to AttachView.
            this.ViewType = viewType;
        }

        public int ViewType { get; private set; }

        public void PeerCreateEntity(LoopbackSyncPeer peer, int entityID, byte type, Dictionary<byte, object> props)
        {
            this.Calls.Add(new object[] { "CreateEntity", peer, entityID, type, props });
        }

        public void PeerCreateEntities(LoopbackSyncPeer peer, int[] entityIDArray, byte[] typeArray, Dictionary<byte, object>[] propsArray)
        {
            this.Calls.Add(new object[] { "CreateEntities", peer, entityIDArray, typeArray, propsArray });
        }

        public void PeerUpdateEntity(LoopbackSyncPeer peer, int entityID, Dictionary<byte, object> props)
        {
            this.Calls.Add(new object[] { "UpdateEntity", peer, entityID, props });
        }

        public void PeerUpdateEntities(LoopbackSyncPeer peer, int[] entityIDArray, Dictionary<byte, object>[] propsArray)
        {
            this.Calls.Add(new object[] { "UpdateEntities", peer, entityIDArray, propsArray });
        }

        public void PeerEntityRPC(LoopbackSyncPeer peer, int entityID, int funcID, object[] param)
        {
            this.Calls.Add(new object[] { "EntityRPC", peer, entityID, funcID, param });
        }

        public void PeerRemoveEntity(LoopbackSyncPeer peer, int entityID)
        {
            this.Calls.Add(new object[] { "RemoveEntity", peer, entityID });
        }

        public void PeerRemoveEntities(LoopbackSyncPeer peer, int[] entityIDArray)
        {
            this.Calls.Add(new object[] { "RemoveEntities", peer, entityIDArray });
        }
    }

    public class SyncPeerTests
    {
        [Fact]
        public void EachKindReachesTheViewOfItsViewTypeAsSent()
        {
            var sender = new LoopbackSyncPeer();
            var receiver = new LoopbackSyncPeer();
            var view = new RecordingView(4);
            // Attached under 4, the viewType that every send below uses.
            receiver.AttachView(4, view);
            var to = new[] { receiver };
            var props = new Dictionary<byte, object> { { 0, 1.5f } };
            var propsArray = new[] { props, new Dictionary<byte, object> { { 1, "b" } } };
            var ids = new[] { 7, 8 };
            var param = new object[] { "fire", 3 };

            sender.SendSyncCreateEntity(4, to, 7, 2, props);
            sender.SendSyncCreateEntities(4, to, ids, new byte[] { 2, 3 }, propsArray);
            sender.SendSyncUpdateEntity(4, to, 7, props);
            sender.SendSyncUpdateEntities(4, to, ids, propsArray);
            sender.SendSyncEntityRPC(4, to, 7, 9, param);
            sender.SendSyncRemoveEntity(4, to, 7);
            sender.SendSyncRemoveEntities(4, to, ids);

            // The peer in each record is sender, because LoopbackSyncPeer.Send passes itself to
            // each recipient's OnSyncMessage.
            Assert.Equal(new[]
            {
                new object[] { "CreateEntity", sender, 7, (byte)2, props },
                new object[] { "CreateEntities", sender, ids, new byte[] { 2, 3 }, propsArray },
                new object[] { "UpdateEntity", sender, 7, props },
                new object[] { "UpdateEntities", sender, ids, propsArray },
                new object[] { "EntityRPC", sender, 7, 9, param },
                new object[] { "RemoveEntity", sender, 7 },
                new object[] { "RemoveEntities", sender, ids },
            }, view.Calls);
        }

        [Fact]
        public void MessagesReachOnlyTheNamedPeersAndTheViewAttachedForTheirViewType()
        {
            var sender = new LoopbackSyncPeer();
            var receiver = new LoopbackSyncPeer();
            var bystander = new LoopbackSyncPeer();
            var first = new RecordingView(1);
            var second = new RecordingView(2);
            // Attached on bystander, which is never in the recipient array, so this view must stay
            // empty even though its ViewType is 1.
            var unnamed = new RecordingView(1);
            receiver.AttachView(1, first);
            receiver.AttachView(2, second);
            bystander.AttachView(1, unnamed);
            var to = new[] { receiver };

            sender.SendSyncRemoveEntity(1, to, 10);
            sender.SendSyncRemoveEntity(2, to, 20);
            // No view is attached under 3, so entity 30 reaches nobody.
            sender.SendSyncRemoveEntity(3, to, 30);
            // Called as a transport would call it. EntityID "11" is a string, so the contract is
            // invalid and no view is called.
            receiver.OnSyncMessage(sender, SyncPeer<LoopbackSyncPeer>.RemoveEntityCode, new Dictionary<byte, object> { { (byte)SyncRemoveEntityContract.Param.ViewType, 1 }, { (byte)SyncRemoveEntityContract.Param.EntityID, "11" } });
            // Code 200 matches no case in OnSyncMessage.
            receiver.OnSyncMessage(sender, 200, new Dictionary<byte, object> { { (byte)SyncRemoveEntityContract.Param.ViewType, 1 }, { (byte)SyncRemoveEntityContract.Param.EntityID, 12 } });
            receiver.DetachView(2);
            // View 2 is detached, so entity 21 is dropped and second keeps only entity 20.
            sender.SendSyncRemoveEntity(2, to, 21);
            var replacement = new RecordingView(1);
            // Replaces first under key 1, so entity 13 goes to replacement and first keeps only
            // entity 10.
            receiver.AttachView(1, replacement);
            sender.SendSyncRemoveEntity(1, to, 13);

            Assert.Equal(new[] { new object[] { "RemoveEntity", sender, 10 } }, first.Calls);
            Assert.Equal(new[] { new object[] { "RemoveEntity", sender, 20 } }, second.Calls);
            Assert.Equal(new[] { new object[] { "RemoveEntity", sender, 13 } }, replacement.Calls);
            Assert.Empty(unnamed.Calls);
        }
    }
}
