// Stand-in for the network transport, which no package serves: it delivers each message
// in-process, to each recipient's OnSyncMessage, with the sender as the peer. Not part of the
// library; the tests and the example include this file.
using System.Collections.Generic;

namespace Zenlebex.Framework.SyncEntityFramework.Stubs
{
    public class LoopbackSyncPeer : SyncPeer<LoopbackSyncPeer>
    {
        protected override void Send(LoopbackSyncPeer[] peers, byte code, Dictionary<byte, object> parameters)
        {
            foreach (var peer in peers)
            {
                peer.OnSyncMessage(this, code, parameters);
            }
        }
    }
}
