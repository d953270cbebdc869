using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace WelbeVel.Data.Common
{
    sealed class VersionDeserializationBinder : SerializationBinder
    {
        public VersionDeserializationBinder()
        {
        }

        /// <summary>
        /// Each type name is looked up in the executing assembly only. Data from an earlier build
        /// still loads if its type names are unchanged.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // An empty assembly or type name skips the lookup and throws.
            if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
            {
                Type typeToDeserialize = null;
                assemblyName = Assembly.GetExecutingAssembly().FullName;

                // The following line of code returns the type.
                typeToDeserialize = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

                if (typeToDeserialize != null)
                    return typeToDeserialize;
            }

            // Only the game's own types are read back: any other type in the file is refused
            // rather than left to the formatter, which would load whatever the file names.
            throw new SerializationException("Type not allowed in a save file: " + typeName);
        }
    }

}
