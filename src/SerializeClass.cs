/*
 * Turns an object into a Base64 string with BinaryFormatter and back again. The object's type must
 * be marked serializable. DeserializeObject expects text produced by SerializeObject and casts the
 * result to T, so a type mismatch throws. Each method closes its MemoryStream in a finally block,
 * even when formatting throws.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SerializeClass
{
    public static string SerializeObject<T>(T objectToSerialize)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        try
        {
            formatter.Serialize(stream, objectToSerialize);
            stream.Position = 0;
            return System.Convert.ToBase64String(stream.ToArray());
        }
        finally
        {
            stream.Close();
        }
    }

    public static T DeserializeObject<T>(string str)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(str));
        try
        {
            return (T)formatter.Deserialize(stream);
        }
        finally
        {
            stream.Close();
        }
    }
}
