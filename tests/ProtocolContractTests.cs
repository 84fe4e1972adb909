/*
 * Checks the seven sync contracts on their own, without peers. Each setter must store its value
 * under the key its Param enum gives, ToString must print the fields or {Invalid}, and the code
 * given to the constructor must be kept. A second test walks IsValid through absent, unregistered,
 * mistyped and null values. A third finds the float comparer by its attribute through reflection
 * and calls it as a SyncPropComparer delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using Zenlebex.Framework.SyncEntityFramework.ProtocolContract;

namespace Zenlebex.Framework.SyncEntityFramework.Tests
{
    public class ProtocolContractTests
    {
        /// <summary>
        /// The values stored under keys 0 .. last-1, that is in the order of the Param enum.
        /// </summary>
        private static object[] ByKey(Dictionary<byte, object> parameters, object last)
        {
            // Convert.ToInt32 turns the boxed enum into its number, so
            // SyncUpdateEntityContract.Param.Last (3) reads keys 0, 1 and 2. A missing key throws
            // and fails the test.
            return Enumerable.Range(0, Convert.ToInt32(last)).Select(key => parameters[(byte)key]).ToArray();
        }

        [Fact]
        public void EachContractCarriesItsFieldsUnderItsKeysAndLogsThem()
        {
            var props = new Dictionary<byte, object> { { 0, 1.5f } };
            var propsArray = new[] { props, props };
            var ids = new[] { 7, 8 };
            var param = new object[] { "fire" };
            var session = Guid.NewGuid();

            var create = new SyncCreateEntityContract(11) { ViewType = 1, EntityID = 7, EntityType = 3, Properties = props };
            // EntityType is a byte, so the expected value is (byte)3; a boxed int 3 would not
            // equal it.
            Assert.Equal(new object[] { 1, 7, (byte)3, props }, ByKey(create.Parameters, SyncCreateEntityContract.Param.Last));
            Assert.Equal("{ViewType=1, EntityID=7, EntityType=3, Properties.Count=1}", create.ToString());

            var creates = new SyncCreateEntitiesContract(12) { ViewType = 1, EntityIDArray = ids, EntityTypeArray = new byte[] { 3, 4 }, PropertiesArray = propsArray };
            Assert.Equal(new object[] { 1, ids, new byte[] { 3, 4 }, propsArray }, ByKey(creates.Parameters, SyncCreateEntitiesContract.Param.Last));
            Assert.Equal("{ViewType=1, EntityIDArray.Length=2, EntityTypeArray.Length=2, PropertiesArray.Length=2}", creates.ToString());

            var update = new SyncUpdateEntityContract(13) { ViewType = 1, EntityID = 7, Properties = props };
            Assert.Equal(new object[] { 1, 7, props }, ByKey(update.Parameters, SyncUpdateEntityContract.Param.Last));
            Assert.Equal("{ViewType=1, EntityID=7, Properties.Count=1}", update.ToString());

            var updates = new SyncUpdateEntitiesContract(14) { ViewType = 1, EntityIDArray = ids, PropertiesArray = propsArray };
            Assert.Equal(new object[] { 1, ids, propsArray }, ByKey(updates.Parameters, SyncUpdateEntitiesContract.Param.Last));
            Assert.Equal("{ViewType=1, EntityIDArray.Length=2, PropertiesArray.Length=2}", updates.ToString());

            var rpc = new SyncEntityRPCContract(15) { ViewType = 1, EntityID = 7, FunctionID = 4, FunctionParameters = param, SessionID = session };
            Assert.Equal(new object[] { 1, 7, 4, param, session }, ByKey(rpc.Parameters, SyncEntityRPCContract.Param.Last));
            Assert.Equal("{ViewType=1, EntityID=7, FunctionID=4, FunctionParameters.Length=1}", rpc.ToString());

            var remove = new SyncRemoveEntityContract(16) { ViewType = 1, EntityID = 7 };
            Assert.Equal(new object[] { 1, 7 }, ByKey(remove.Parameters, SyncRemoveEntityContract.Param.Last));
            Assert.Equal("{ViewType=1, EntityID=7}", remove.ToString());

            var removes = new SyncRemoveEntitiesContract(17) { ViewType = 1, EntityIDArray = ids };
            Assert.Equal(new object[] { 1, ids }, ByKey(removes.Parameters, SyncRemoveEntitiesContract.Param.Last));
            Assert.Equal("{ViewType=1, EntityIDArray.Length=2}", removes.ToString());

            // These codes are arbitrary bytes handed to the constructors, not SyncPeer's message
            // codes.
            Assert.Equal(new byte[] { 11, 12, 13, 14, 15, 16, 17 },
                new[] { create.Code, creates.Code, update.Code, updates.Code, rpc.Code, remove.Code, removes.Code });
        }

        [Fact]
        public void IsValidChecksTheRegisteredTypeOfEachKeyPresent()
        {
            // SessionID absent, a null array and a key no contract registers: still valid.
            var rpc = new SyncEntityRPCContract(5) { ViewType = 1, EntityID = 7, FunctionID = 4, FunctionParameters = null };
            // Key 99 has no registered type, so IsValid skips it.
            rpc.Parameters[99] = "extra";
            Assert.True(rpc.IsValid);
            Assert.Equal("{ViewType=1, EntityID=7, FunctionID=4, FunctionParameters.Length=null}", rpc.ToString());

            // A string under SessionID makes the contract invalid, and ToString then prints
            // {Invalid} rather than casting.
            rpc.Parameters[(byte)SyncEntityRPCContract.Param.SessionID] = "not a Guid";
            Assert.False(rpc.IsValid);
            Assert.Equal("{Invalid}", rpc.ToString());

            // SessionID is set back to a Guid so that only the null EntityID below can fail; a
            // stored null fails any key whose registered type is a value type.
            rpc.SessionID = Guid.NewGuid();
            rpc.Parameters[(byte)SyncEntityRPCContract.Param.EntityID] = null;
            Assert.False(rpc.IsValid);

            // With Parameters never set, IsValid is false and ToString prints {Invalid}.
            Assert.False(new SyncRemoveEntityContract().IsValid);
            Assert.Equal("{Invalid}", new SyncRemoveEntityContract().ToString());
        }

        [Fact]
        public void FloatComparerIsMarkedForFloatAndMatchesWithinDelta()
        {
            // Picks the one public method whose PropComparerAttribute names float. Methods without
            // the attribute give null and are skipped by ?., and Single throws unless exactly one
            // method matches.
            var method = typeof(SyncPropComparerCollection).GetMethods()
                .Single(m => m.GetCustomAttribute<PropComparerAttribute>()?.Type == typeof(float));
            // CreateDelegate without a target binds a static method and throws if its signature
            // does not fit SyncPropComparer.
            var compare = (SyncPropComparer)method.CreateDelegate(typeof(SyncPropComparer));

            // 1.00 and 1.04 differ by 0.04, which is within delta 0.05; 1.00 and 1.10 differ by
            // 0.10, which is beyond it.
            Assert.True(compare(1.00f, 1.04f, 0.05f));
            Assert.False(compare(1.00f, 1.10f, 0.05f));
            Assert.False(compare(1.00f, 1.00f, 0.05));
        }
    }
}
