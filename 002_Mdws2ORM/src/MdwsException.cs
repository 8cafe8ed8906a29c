using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Mdws2ORM.Core;

namespace Mdws2ORM
{
    /// <summary>
    /// Represents an error that occurs while using the Mdws2ORM component.
    /// </summary>
    [Serializable]
    public class MdwsException : Exception
    {
        /// <summary>
        /// Records, in the order they were added, a description of each RPC made on the way to the
        /// failure; it is shown by ToString.
        /// </summary>
        private List<string> rpcStack = new List<string>();

        public MdwsException() { }

        public MdwsException(string message) : base(message) { }

        public MdwsException(string message, Exception innerException) : base(message, innerException) { }

        public MdwsException(Exception innerException)
            : base("See InnerException", innerException)
        {
        }

        protected MdwsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            rpcStack = (List<string>)info.GetValue("RpcStack", typeof(List<string>));
        }

        /// <summary>
        /// Writes the RPC trail along with the exception, so that it survives serialization.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("RpcStack", rpcStack);
        }

        /// <summary>
        /// Gets the RPC supplementary messages if multiple queries were required to get an entity.
        /// </summary>
        /// <value>
        /// The RPC stack.
        /// </value>
        public IEnumerable<string> RpcStack
        {
            get { return rpcStack; }
        }

        private static string GetTypeName<T>()
        {
            Type type = typeof(T);
            if (type.IsGenericType)
            {
                var sb = new StringBuilder(type.Name);
                sb.Append('[');
                type.GetGenericArguments().ForEach(s =>
                {
                    sb.Append(s.Name);
                    sb.Append(',');
                });
                // Replaces the trailing comma with ']', so List<String> becomes "List`1[String]".
                sb[sb.Length - 1] = ']';
                return sb.ToString();
            }
            else
                return type.Name;
        }

        internal void AddGetRpc<T>(QueryParam queryParam, GetParam getParam, string iens)
        {
            string message =
                string.Format("Get {0} {1}{2}{3}", 
                    GetTypeName<T>(), 
                    queryParam, 
                    getParam,
                    GetIenParam(iens)
                );
            rpcStack.Add(message);
        }

        internal void AddListRpc<T>(QueryParam queryParam, ListParam listParam, string iens)
        {
            string message =
                string.Format("List {0} {1}{2}{3}", 
                    GetTypeName<T>(),
                    queryParam, 
                    listParam,
                    GetIenParam(iens)
                );
            rpcStack.Add(message);
        }

        /// <summary>
        /// Only the reference-equal empty string is left out; a null iens produces "IENS=".
        /// </summary>
        private static string GetIenParam(string iens)
        {
            return (iens == string.Empty) ? string.Empty : "IENS=" + iens;
        }

        /// <summary>
        /// Creates and returns a string representation of the current exception.
        /// </summary>
        /// <returns>
        /// A string representation of the current exception.
        /// </returns>
        public override string ToString()
        {
            // Exceptions with no RPC trail fall back to the default text.
            if (!rpcStack.Any())
                return base.ToString();

            var sb = new StringBuilder("\nRpcStack:\n");
            rpcStack.ForEach(s => sb.AppendLine(s));
            return base.ToString() + sb;
        }
    }
}
