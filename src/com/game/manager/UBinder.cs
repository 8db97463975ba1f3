/*
 * UBinder resolves serialized type names during deserialization by looking them up only in the
 * executing assembly and ignoring the given assembly name; unknown names yield null.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace com.game.manager
{
    public class UBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            return executingAssembly.GetType(typeName);
        }
    }
}
