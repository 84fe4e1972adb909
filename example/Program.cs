/*
 * Sends one message of each of the seven entity-sync kinds from one peer to another and prints
 * each as it reaches the receiving side. Main attaches a PrintingView to the receiver under the
 * view's ViewType, then calls the sender's SendSync methods with that same ViewType and with the
 * receiver as the only recipient. LoopbackSyncPeer.Send hands each message straight to the
 * receiver's OnSyncMessage. That method looks the view up by ViewType and calls the matching Peer
 * method, so the printed lines follow the order of the sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlebex.Framework.SyncEntityFramework.Stubs;

namespace Zenlebex.Framework.SyncEntityFramework.Example
{
    /// <summary>
    /// Prints each call that the receiving peer routes to it, with its values.
    /// </summary>
    public class PrintingView : ISyncView<LoopbackSyncPeer>
    {
        /// <summary>
        /// Main uses this value both as the attach key and as the viewType of every send. The
        /// receiver passes over any message whose ViewType has no attached view.
        /// </summary>
        public int ViewType { get { return 1; } }

        public void PeerCreateEntity(LoopbackSyncPeer peer, int entityID, byte type, Dictionary<byte, object> props)
        {
            Console.WriteLine(string.Format("PeerCreateEntity: entityID={0}, type={1}, props={2}", entityID, type, Show(props)));
        }

        public void PeerCreateEntities(LoopbackSyncPeer peer, int[] entityIDArray, byte[] typeArray, Dictionary<byte, object>[] propsArray)
        {
            // With Main's second send this prints entityIDArray=[11, 12], typeArray=[2, 3],
            // propsArray=[{0=2.5}, {0=3.5}]. The float text follows the current culture.
            Console.WriteLine(string.Format("PeerCreateEntities: entityIDArray=[{0}], typeArray=[{1}], propsArray=[{2}]",
                string.Join(", ", entityIDArray), string.Join(", ", typeArray), string.Join(", ", propsArray.Select(Show))));
        }

        public void PeerUpdateEntity(LoopbackSyncPeer peer, int entityID, Dictionary<byte, object> props)
        {
            Console.WriteLine(string.Format("PeerUpdateEntity: entityID={0}, props={1}", entityID, Show(props)));
        }

        public void PeerUpdateEntities(LoopbackSyncPeer peer, int[] entityIDArray, Dictionary<byte, object>[] propsArray)
        {
            Console.WriteLine(string.Format("PeerUpdateEntities: entityIDArray=[{0}], propsArray=[{1}]",
                string.Join(", ", entityIDArray), string.Join(", ", propsArray.Select(Show))));
        }

        public void PeerEntityRPC(LoopbackSyncPeer peer, int entityID, int funcID, object[] param)
        {
            // param is joined as objects, so the RPC from Main prints param=[fire, 3].
            Console.WriteLine(string.Format("PeerEntityRPC: entityID={0}, funcID={1}, param=[{2}]", entityID, funcID, string.Join(", ", param)));
        }

        public void PeerRemoveEntity(LoopbackSyncPeer peer, int entityID)
        {
            Console.WriteLine(string.Format("PeerRemoveEntity: entityID={0}", entityID));
        }

        public void PeerRemoveEntities(LoopbackSyncPeer peer, int[] entityIDArray)
        {
            Console.WriteLine(string.Format("PeerRemoveEntities: entityIDArray=[{0}]", string.Join(", ", entityIDArray)));
        }

        private static string Show(Dictionary<byte, object> props)
        {
            // Formats the pairs as key=value in the dictionary's enumeration order, e.g. {0=1.5,
            // 1=tank} for the first create in Main.
            return "{" + string.Join(", ", props.Select(p => string.Format("{0}={1}", p.Key, p.Value))) + "}";
        }
    }

    public static class Program
    {
        public static void Main()
        {
            var sender = new LoopbackSyncPeer();
            var receiver = new LoopbackSyncPeer();
            var view = new PrintingView();
            receiver.AttachView(view.ViewType, view);
            // Only peers in this array get the messages; the sender itself is not in it.
            var to = new[] { receiver };

            sender.SendSyncCreateEntity(view.ViewType, to, 10, 2, new Dictionary<byte, object> { { 0, 1.5f }, { 1, "tank" } });
            sender.SendSyncCreateEntities(view.ViewType, to, new[] { 11, 12 }, new byte[] { 2, 3 },
                new[] { new Dictionary<byte, object> { { 0, 2.5f } }, new Dictionary<byte, object> { { 0, 3.5f } } });
            sender.SendSyncUpdateEntity(view.ViewType, to, 10, new Dictionary<byte, object> { { 0, 1.75f } });
            sender.SendSyncUpdateEntities(view.ViewType, to, new[] { 11, 12 },
                new[] { new Dictionary<byte, object> { { 0, 2.75f } }, new Dictionary<byte, object> { { 0, 3.75f } } });
            sender.SendSyncEntityRPC(view.ViewType, to, 10, 4, new object[] { "fire", 3 });
            sender.SendSyncRemoveEntity(view.ViewType, to, 10);
            sender.SendSyncRemoveEntities(view.ViewType, to, new[] { 11, 12 });
        }
    }
}
