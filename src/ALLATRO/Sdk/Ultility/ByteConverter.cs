/*
 * Turns an object into XML bytes and back with XmlSerializer, so T must be a type XmlSerializer
 * can handle, such as a public type with a parameterless constructor.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace ALLATRO.Sdk.Ultility
{
    public class ByteConverter
    {
        public static byte[] SerializeObject<T>(T serializableObject)
        {
            T data = serializableObject;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(memoryStream, data);
                return memoryStream.ToArray();
            }
        }

        public static T DeserializeObject<T>(byte[] serilizedBytes)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // The reader refuses DTDs and resolves no external resources.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var memoryStream = new MemoryStream(serilizedBytes))
            using (XmlReader reader = XmlReader.Create(memoryStream, settings))
            {
                // XmlSerializer throws InvalidOperationException if the bytes are not valid XML
                // for T.
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
