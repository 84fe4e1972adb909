using System;
using System.Collections.Generic;

namespace Zenlebex.Framework.ProtocolContract
{
    /// <summary>
    /// Base of every protocol contract: a message code and its values under byte keys in
    /// Parameters. Each contract registers the type of each of its keys in its static constructor.
    /// </summary>
    public abstract class ProtocolContractBase<T> where T : ProtocolContractBase<T>
    {
        /// <summary>
        /// Registered value type of each key; a static field of a generic class, so each contract
        /// has its own table.
        /// </summary>
        private static readonly Dictionary<byte, Type> parameterTypes = new Dictionary<byte, Type>();

        public byte Code { get; set; }

        /// <summary>
        /// Set by the (byte code) constructor of a contract, or by the receiver of a message.
        /// </summary>
        public Dictionary<byte, object> Parameters { get; set; }

        protected static void RegisterParameterInfo(byte key, Type type)
        {
            parameterTypes[key] = type;
        }

        /// <summary>
        /// name is the key's name as the contract gives it; the check uses only the type.
        /// </summary>
        protected static void RegisterParameterInfo(byte key, Type type, string name)
        {
            RegisterParameterInfo(key, type);
        }

        /// <summary>
        /// False when Parameters is null or a registered key holds a value that is not of its
        /// type; a stored null fits only a reference type. Absent and unregistered keys pass.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (this.Parameters == null) return false;
                foreach (var info in parameterTypes)
                {
                    object value;
                    if (!this.Parameters.TryGetValue(info.Key, out value)) continue;
                    if (value == null ? info.Value.IsValueType : !info.Value.IsInstanceOfType(value)) return false;
                }
                return true;
            }
        }
    }
}
