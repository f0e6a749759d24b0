using System;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Runtime.InteropServices;


namespace ClientApplication
{
    /// <summary>
    /// A utility class made of static methods to perform common tasks.
    /// </summary>
    public sealed class Util
    {
        private Util()
        {
        }

        /// <summary>
        /// Given a valid serializable object, will run a xml serialization on it and send to the console.
        /// </summary>
        /// <param name="resource">A valid xml serializable object.</param>
        public static void ShowMe(object resource)
        {
            Console.WriteLine();
            // Null input prints only the two blank lines.
            if (resource != null)
            {
                // Writes straight to Console.Out; the writer is neither flushed nor closed here.
                XmlTextWriter writer = new XmlTextWriter(Console.Out);
                writer.Formatting = Formatting.Indented;
                // The serializer is built from the runtime type, so the object needs a public
                // parameterless constructor.
                XmlSerializer ser = new XmlSerializer(resource.GetType());
                ser.Serialize(writer, resource);
            }
            Console.WriteLine();
        }


    }
}
